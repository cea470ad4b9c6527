/*
 * On enable, waits a random time between minTime and maxTime, then invokes RandomEvent. If
 * _repeats is set, it picks a new delay and waits again, looping until disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RandomActivation : MonoBehaviour
{
    public bool _repeats = true;
    public UnityEvent RandomEvent;
    public bool _onEnable = true;
    public float minTime = .2f;
    public float maxTime = 1f;
    
    private float setTime;

    void OnEnable()
    {
        setTime = Random.Range(minTime, maxTime);
        // With _onEnable off, nothing runs until Activate is called directly.
        if (_onEnable) StartCoroutine(ProcessTask());
    }

    IEnumerator ProcessTask()
    {
        
        yield return new WaitForSeconds(setTime);   
        Activate();

    }

    public void Activate()
    {
        RandomEvent.Invoke();
        // Activate always reschedules when _repeats is set, so a direct call also starts a timed
        // loop.
        ResetTimer();
    }


    void ResetTimer()
    {
        if (_repeats == true)
        {
            setTime = Random.Range(minTime, maxTime);
            StartCoroutine(ProcessTask());
        }

        else
        {
            return;
        }
    }
}
