/*
 * Invokes fireEvent on every 2D collision with this object, whatever hits it.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventHitTrigger2D : MonoBehaviour
{
    public UnityEvent fireEvent;

    void OnCollisionEnter2D(Collision2D other)
    {
        fireEvent.Invoke();
    }
}
