/*
 * Editor-creatable asset for one adventure step: its text, two labelled next steps SOA and SOB, a
 * death note, two events raised on display, and a win flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New Adventure Path", menuName = "Adventure Path")]
public class AdventureArray : ScriptableObject
{
    public string adventureName;
    [TextArea]
    public string adventureDescription;
    public ScriptableObject SOA;
    public string ChoiceA;
    public ScriptableObject SOB;
    public string ChoiceB;
    [TextArea]
    public string deathNote;
    public GameEvent attachEvent;
    public bool isWinner;
    public GameEvent pathDot;
}
