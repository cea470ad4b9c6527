/*
 * Holds one inspector-set boolean flag and has no behaviour of its own.
 */
using UnityEngine;

public class dotBool : MonoBehaviour
{
    public bool avtiveBool;

}
