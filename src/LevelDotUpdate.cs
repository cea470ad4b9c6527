/*
 * On enable, writes one debug log line for each entry in levelDots.
 */
using UnityEngine;

public class LevelDotUpdate : MonoBehaviour
{

    public GameObject[] levelDots;
    public void OnEnable()
    {
        for (int i = 0; i < levelDots.Length; i++)
        {
            Debug.Log("whats up");
        }
    }

   
}
