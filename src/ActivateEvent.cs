/*
 * Lets other code or UI call activateEvent to invoke the configured Event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ActivateEvent : MonoBehaviour
{
    public UnityEvent Event;
    public void activateEvent()
    {
        Event.Invoke();
    }
}
