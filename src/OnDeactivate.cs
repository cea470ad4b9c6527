/*
 * Invokes deactivate each time this component or its object is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnDeactivate : MonoBehaviour
{
    public UnityEvent deactivate;

    public void OnDisable()
    {
        deactivate.Invoke();
    }
}
