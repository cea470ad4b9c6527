/*
 * Moves the paddle sideways from the Horizontal input axis and keeps it between two x limits. It
 * freezes when the game is over or the description panel is open. Unlike the ball, it ignores
 * canPlay, so it can move during the panel's closing delay.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Paddle : MonoBehaviour
{
    public float speed = 7f;
    private float input;
    public GameManager gm;
    public DescriptionControl DM;
    public Transform startingPosition;

    public float rightScreenEdge;
    public float leftScreenEdge;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (gm.gameOver == true)
        {
            return;
        }

        if (DM.menuOpen == true)
        {
            return;
        }

        input = Input.GetAxis("Horizontal");

        // Moves speed units per second at full input: input 1, speed 7, a 0.02 s frame gives 0.14
        // units.
        transform.Translate(Vector2.right * input * Time.deltaTime * speed);

        // Clamping after the move means the paddle never ends a frame past either edge.
        if (transform.position.x < leftScreenEdge)
        {
            transform.position = new Vector2(leftScreenEdge, transform.position.y);
        }

        if (transform.position.x > rightScreenEdge)
        {
            transform.position = new Vector2(rightScreenEdge, transform.position.y);
        }

    }

    public void resetPaddleToCenter()
    {
        // Copies the full position of startingPosition, including y.
        gameObject.transform.position = startingPosition.transform.position;
    }
}
