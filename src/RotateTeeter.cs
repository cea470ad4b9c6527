/*
 * Swings the object back and forth around its starting rotation. It moves between two Euler angle
 * sets, offset by plus and minus the Rotation values.
 */
using UnityEngine;

public class RotateTeeter : MonoBehaviour
{
    [Range(0.0f,360.0f)]
    public float RotationX;
    [Range(0.0f, 360.0f)]
    public float RotationY;
    [Range(0.0f, 360.0f)]
    public float RotationZ = 4f;
    public float speed = .36f;
    public bool inverseRotation;

    private Vector3 pointA;
    private Vector3 pointB;

    // Start is called before the first frame update
    void Start()
    {
       
        // With the default Z of 4, the swing runs from 4 degrees above the start angle to 4 below.
        pointA = transform.eulerAngles + new Vector3(RotationX, RotationY, RotationZ);

       
        pointB = transform.eulerAngles + new Vector3(RotationX * -1, RotationY * -1, RotationZ *-1 );

    }

    // Update is called once per frame
    void Update()
    {
        if (inverseRotation == false)
        {
            // PingPong runs 0 to 1 and back, so one full swing takes 2/speed seconds: about 5.6 s
            // at 0.36.
            float time = Mathf.PingPong(Time.time * speed, 1);
            transform.eulerAngles = Vector3.Lerp(pointA, pointB, time);
        }

        else
        {
            // Same timing with the ends swapped, so this object moves opposite to an uninverted
            // one.
            float time = Mathf.PingPong(Time.time * speed, 1);
            transform.eulerAngles = Vector3.Lerp(pointB, pointA, time);
        }

    }
}
