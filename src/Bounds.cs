using UnityEngine;

/// <summary>
/// Bounds handling happens in Ball; this component has no behaviour of its own.
/// </summary>
public class Bounds : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {

    }
}
