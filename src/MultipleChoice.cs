/*
 * Editor-creatable asset that stores a single array of strings.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New String Array", menuName = "String Array")]
public class MultipleChoice : ScriptableObject
{
    public string[] List;

}
