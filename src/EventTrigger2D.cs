/*
 * Invokes hitTrigger when a Ball-tagged collider enters this trigger, or when activateButton is
 * called.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventTrigger2D : MonoBehaviour
{
    public UnityEvent hitTrigger;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ball"))
        {
            hitTrigger.Invoke();
        }
    }

    public void activateButton()
    {
        hitTrigger.Invoke();
    }
}
