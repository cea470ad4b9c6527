/*
 * Raises an audio source's volume gradually by increaseAmount, using a frame-by-frame coroutine
 * started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IncreaseAudio : MonoBehaviour
{
    [TextArea]
    public string description;
    public AudioSource audioSource;
    private float newVolume;
    public float increaseAmount;

    public void increaseVolume()
    {
        // The target is fixed when the call is made: volume 0.5 plus 0.2 gives 0.7.
        newVolume = audioSource.volume + increaseAmount;
        StartCoroutine("increaseAudio");
    }



    public float transitionTime = 30f;


    IEnumerator increaseAudio()
    {


        // Volume stops at 1, so the rise also ends there.
        while (audioSource.volume < newVolume && audioSource.volume < 1f)
        {
            // Rises one full unit per transitionTime seconds, so 0.2 takes 6 s at the default 30.
            audioSource.volume += (Time.deltaTime / transitionTime);
            yield return null;

        }

        // Sets the exact target at the end, removing any overshoot from the last frame step.
        audioSource.volume = newVolume;

    }
}
