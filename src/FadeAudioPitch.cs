/*
 * Lowers the audio source's pitch by one unit every desolveTime seconds, frame by frame, and ends
 * at exactly 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeAudioPitch : MonoBehaviour
{
    public AudioSource soundSource;
    public float desolveTime = 30f;

    public void FadePitch()
    {

        StartCoroutine("fadePitch");
    }

    IEnumerator fadePitch()
    {


        while (soundSource.pitch > 0)
        {
            // With desolveTime 30, a pitch of 1 reaches 0 in about 30 seconds.
            soundSource.pitch -= (Time.deltaTime / desolveTime);
            yield return null;

        }

        soundSource.pitch = 0;

    }
}
