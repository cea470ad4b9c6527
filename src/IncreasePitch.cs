using UnityEngine;

/// <summary>
/// Raises the pitch by increaseAmount at once on each call, without fading.
/// </summary>
public class IncreasePitch : MonoBehaviour
{
    public AudioSource audioSource;
    private float currentPitch;
    public float increaseAmount;

    public void increasePitch()
    {
        currentPitch = audioSource.pitch;
        audioSource.pitch = currentPitch + increaseAmount;


    }

}
