/*
 * Holds the score a ball adds when it hits this brick.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    public int points;
}
