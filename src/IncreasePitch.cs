/*
 * Each call adds increaseAmount to the audio source's pitch at once, without a fade.
 */
using UnityEngine;

public class IncreasePitch : MonoBehaviour
{
    public AudioSource audioSource;
    public float increaseAmount;

    public void increasePitch()
    {
        audioSource.pitch += increaseAmount;


    }

}
