/*
 * Spends a life for buttonSuccess at 2 or more lives; at 1 or fewer fires buttonfail, also right
 * after spending from 2 to 1.
 */
using UnityEngine;
using UnityEngine.Events;

public class CheatButton : MonoBehaviour
{
    public GameManager gm;
    public UnityEvent buttonSuccess;
    public UnityEvent buttonfail;


    public void pressButton()
    {
        if (gm.lives >= 2)
        {
            buttonSuccess.Invoke();
            gm.UpdateLives(-1);
        }
        if (gm.lives <= 1)
        {
            buttonfail.Invoke();
        }

    }
}
