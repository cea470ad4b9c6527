/*
 * Drives the ball: it rides on the paddle until Jump launches it, then reacts to collisions and to
 * the ResetBounds trigger. Update stops when GameManager.gameOver is set or while
 * DescriptionControl's menuOpen or canPlay flag is true, so the ball only launches after the
 * description panel has fully closed. Each collision recolours the background and plays a hit
 * sound whose pitch climbs. Brick collisions also spawn short-lived effects and report score and
 * brick count to GameManager.
 */
using UnityEngine;
using UnityEngine.Events;

public class Ball : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed = 500f;
    public bool inPlay;
    public Transform paddle;
    public GameManager gm;
    public SpriteRenderer background;
    public AudioSource audioHit;
    public AudioSource audioLaunch;
    public Transform destroyBrickAudio;
    public DescriptionControl DM;
    public Transform destroyBrickParticle;
    /// <summary>
    /// Running pitch for hit sounds; ResetAudioPitch puts it back to 1.
    /// </summary>
    public float pitchAudioHit = 1f;
    public UnityEvent hitEffects;
    public GameObject mainMenu;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gm.gameOver == true)
        {
            return;
        }

        // Jump hides the main menu even while the description panel still blocks play.
        if (mainMenu.gameObject.activeSelf == true && Input.GetButtonDown("Jump") == true)
        {
            mainMenu.gameObject.SetActive(false);

        }

        if (DM.menuOpen == true)
        {
            return;
        }

        // canPlay stays true until 0.3 s after the panel closes, so the ball keeps waiting through
        // that delay.
        if (DM.canPlay == true)
        {
            return;

        }

            // While not launched, the ball is snapped onto the paddle every frame.
            if (inPlay == false)
            {
                this.transform.position = paddle.position;
            }

            if (Input.GetButtonDown("Jump") && inPlay == false)
            {
                mainMenu.gameObject.SetActive(false);
                inPlay = true;
                audioLaunch.Play();
                // A single upward push of speed, 500 by default, starts the ball moving.
                rb.AddForce(Vector2.up * speed);
            }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Zeroing velocity and clearing inPlay makes the next Update snap the ball back to the
        // paddle, and then a life is taken.
        if(other.CompareTag("ResetBounds"))
        {
            StopBallVelocity();

            gm.UpdateLives(-1);

        }

       
    
    }

    public void StopBallVelocity()
    {
        rb.velocity = Vector2.zero;
        inPlay = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Random hue, with saturation fixed at 0.15 and value at 1, so the background stays pale.
        background.material.color = Random.ColorHSV(0f, 1f, .15f, .15f, 1f, 1f); 
        hitEffects.Invoke(); 
        audioHit.Play();
        IncreaseAudioPitch();

        if (other.transform.CompareTag("Brick"))
        {
           
            // Audio and particle copies are removed 2.5 s after being spawned at the brick.
            Destroy(Instantiate(destroyBrickAudio, other.transform.position, other.transform.rotation).gameObject, 2.5f);
            Destroy(Instantiate(destroyBrickParticle, other.transform.position, other.transform.rotation).gameObject, 2.5f);
            // A Brick-tagged object must carry a Brick component, since its points are read
            // directly.
            gm.UpdateScore(other.gameObject.GetComponent<Brick>().points);
            gm.UpdateNumberOfBricks();
            // The brick goes at once, so it is scored and counted only once.
            Destroy(other.gameObject);

        }
       
        //increases the pitch of the ball collisions

    }

    private void IncreaseAudioPitch()
    {
        // Adds 0.02 per hit: after ten hits from 1 the pitch is 1.2.
        audioHit.pitch = pitchAudioHit + 0.02f;
        pitchAudioHit = audioHit.pitch;
    }

    public void ResetAudioPitch()
    {
        audioHit.pitch = 1;
        pitchAudioHit = 1;
    }

}
