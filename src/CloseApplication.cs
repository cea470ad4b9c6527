/*
 * Quits the built application; in the editor Application.Quit does nothing.
 */
using UnityEngine;

public class CloseApplication : MonoBehaviour
{
   public void quit()
    {
        Application.Quit();
    }
}
