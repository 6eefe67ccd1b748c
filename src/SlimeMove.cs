/*
 * Moves a slime toward the player in a repeating cycle of a fast dash lasting jumpTime and a slow
 * drift lasting stopTime. Start begins the cycle, and gonJump and noJump then schedule each other
 * with Invoke. Each frame, Move sets the velocity along the aimed direction snapped to eight
 * directions, flips the sprite by horizontal velocity and sets the Dash animator flag.
 */
using UnityEngine;

// Finds the player
public class SlimeMove : MonoBehaviour
{
    public float moveSpeed = 5f;

    public float stopTime = 0.8f;

    public float jumpTime = 0.2f;

    public int damage = 5;

    private Rigidbody2D rb;

    private GameObject player;

    public bool jumping;

    private bool setDir;

    private bool dashing;

    private Vector2 direction;


    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        gonJump();
    }



    // Update is called once per frame
    void Update()
    {
        Move();
    }

    private void Move()
    {
        if (!dashing)
        {
            if (jumping)
            {
                if (!setDir)
                {
                    // Aims once per cycle, because gonJump clears setDir only when a dash starts.
                    direction = (toV2(player.transform.position) - toV2(this.transform.position)).normalized;
                    setDir = true;
                }
                rb.velocity = To8Dir(direction) * moveSpeed;
                // A zero x velocity leaves the flip as it was.
                if (rb.velocity.x > 0)
                {
                    rb.GetComponent<SpriteRenderer>().flipX = true;
                }
                else if (rb.velocity.x < 0)
                {
                    rb.GetComponent<SpriteRenderer>().flipX = false;
                }
                animator.SetBool("Dash", true);
            }
            else
            {
                // setDir is still true from the dash, so the drift keeps the dash's aim.
                if (!setDir)
                {
                    direction = (toV2(player.transform.position) - toV2(this.transform.position)).normalized;
                    setDir = true;
                }
                // Runs at a quarter of the dash speed, so with moveSpeed 5 each axis moves at 1.25
                // times its snapped component.
                rb.velocity = To8Dir(direction) * moveSpeed / 4;
                if (rb.velocity.x > 0)
                {
                    rb.GetComponent<SpriteRenderer>().flipX = true;
                }
                else if (rb.velocity.x < 0)
                {
                    rb.GetComponent<SpriteRenderer>().flipX = false;
                }
                animator.SetBool("Dash", false);
            }
        }
    }

    private Vector2 toV2(Vector3 input)
    {
        return new Vector2(input.x, input.y);
    }

    private void gonJump()
    {
        jumping = true;
        // The method is named by string, so renaming noJump breaks the cycle silently.
        Invoke("noJump", jumpTime);
        setDir = false;
    }

    private void noJump()
    {
        jumping = false;
        Invoke("gonJump", stopTime);
    }

    private void StopDash()
    {
        dashing = false;
    }

    private Vector2 To8Dir(Vector2 input)
    {
        // Rounds each axis to the nearest half, so (0.8, 0.6) becomes (1, 0.5), which is not
        // renormalized.
        return new Vector2(Mathf.Round(input.x * 2) / 2, Mathf.Round(input.y * 2) / 2);
    }
}
