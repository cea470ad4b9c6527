using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the Button on this object interactable from a text flag.
/// </summary>
public class stringBoolConverter : MonoBehaviour
{
    public string hasBool;

    // Start is called before the first frame update
    void Start()
    {
        // Only a lowercase "y" enables the button; any other text, including "Y", disables it.
        if (hasBool == "y")
        {
            GetComponent<Button>().interactable = true;
        }

        else
        {
            GetComponent<Button>().interactable = false;
        }
    }


}
