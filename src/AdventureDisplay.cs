/*
 * Shows one AdventureArray step on screen and moves between steps. BeginAdventure copies the
 * step's texts into the UI and TextMesh fields and keeps the step in advArray. It then raises the
 * step's attached events. ChoiceA and ChoiceB read advArray to find the next step, so every move
 * goes back through BeginAdventure. A step flagged as winner also invokes winnerWinner shortly
 * after it is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AdventureDisplay : MonoBehaviour
{
    
	/// <summary>
	/// Current step; set in the inspector for the first step, then replaced by each BeginAdventure
	/// call.
	/// </summary>
	public AdventureArray advArray;
	public PlayerProgress pp;
    public Text advDescription;
    public TextMesh choiceA;
    public ScriptableObject ChoiceAso;
    public ScriptableObject ChoiceBso;
    public TextMesh choiceB;
    public Text deathMessage;
    public Text advName;
    public bool winningPath;
    public Text winnerDescription;
    public GameEvent PathDotSlot;
    public GameEvent my_gameEvent;
    public UnityEvent winnerWinner;
    

    void Start()
    {
        // Shows the inspector-set first step, so advArray must be assigned before play starts.
        BeginAdventure(advArray);
    }

    public void RaiseEvent()
    {
        my_gameEvent?.Raise(this);
    }



	//populate the adventure array 
    public void BeginAdventure(AdventureArray newAdventure)
    {
        // Every text field must be assigned, because each line writes straight into its target.
        advDescription.text = newAdventure.adventureDescription;
        choiceA.text = newAdventure.ChoiceA;
        choiceB.text = newAdventure.ChoiceB; 
        ChoiceAso = newAdventure.SOA;
        ChoiceBso = newAdventure.SOB; 
        deathMessage.text = newAdventure.deathNote;
        // Storing the step here is what lets ChoiceA and ChoiceB follow on from it.
        advArray = newAdventure;
        advName.text = newAdventure.adventureName;
        winningPath = newAdventure.isWinner;
        // The winner panel shows the same description as the main text.
        winnerDescription.text = newAdventure.adventureDescription;
        my_gameEvent = newAdventure.attachEvent;
        PathDotSlot = newAdventure.pathDot;
        // Each event is raised only if the step sets it.
        my_gameEvent?.Raise(this);
        PathDotSlot?.Raise(this);

        if (winningPath) 
        { 
            StartCoroutine(winnersWait());
        }
    }

    IEnumerator winnersWait()
    {
        // Waits 0.05 s after the step is shown before firing the win state.
        yield return new WaitForSeconds(0.05f);
//Invoke the win state
        winnerWinner.Invoke();
    }
    public void ChoiceA()
    {
        // The `as` cast gives null when SOA is unset or is not an AdventureArray, so that choice
        // does nothing.
        AdventureArray next = advArray.SOA as AdventureArray;
        if(next != null) 
        { 
        BeginAdventure(next);
        }

    }
    public void ChoiceB()
    {
        AdventureArray next = advArray.SOB as AdventureArray;
        if (next != null)
        {
            BeginAdventure(next);
        }
    }
}
