using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// This Movements class allow the player to walk, climb, put on animation when walking on a specific direction,
/// on climbing and also read if the object can be climbed or not
/// </summary>
public class Movements : MonoBehaviour
{
    /// <summary>
    /// Static so the facing survives a scene load; written where the player turns.
    /// </summary>
    private static Direction currentDirection = Direction.RIGHT;
    public enum Direction
    {
        RIGHT,
        LEFT,
        DOWN,
        UP
    }

    //Walk variables
    public static bool canMove = true;
    private Rigidbody2D rb;
    private float walkSpeed = 2f;
    private float jumpForce = 4f;
    private bool isGrounded;

    //Animation variables
    private Animator animator;
    private SpriteRenderer spriteRenderer;

    //Scale variables
    private bool canClimb = false; //Used to detect if the player is inside a scale object
    private bool isClimbing = false;

    //Scene change
    public static string startingSpawn = "";
    public static Vector3 startingPos = Vector3.zero;

    /// <summary>
    /// Set in Start, so setDirection throws if it is called before any Movements instance has
    /// started.
    /// </summary>
    private static Movements currentInstance;

    public static Direction startingDirection = Direction.RIGHT;

    //In this game's context, it's for the forgottenSystem scene
    public bool isTopDownView = false;

    void Start()
    {
        // Must come before the spawn handling below, because setDirection reads the animator and
        // sprite renderer through this static reference.
        currentInstance = this;
        animator = this.GetComponent<Animator>();
        rb = this.GetComponent<Rigidbody2D>();
        spriteRenderer = this.GetComponent<SpriteRenderer>();

        // When the player changes scene from a door or portal, we are making him spawn in the right place
        if (startingSpawn != "")
        {
            // The door trigger sets this name as "Spawn " plus a number, so a scene missing that
            // object makes Find return null and this line throws.
            Vector3 worldSpawn = GameObject.Find(startingSpawn).transform.position;
            this.transform.position = new Vector3(worldSpawn.x, worldSpawn.y, this.transform.position.z);
            setDirection(startingDirection);
            // Cleared after use so a later scene load without a door does not reuse the old spawn.
            startingSpawn = "";
        }

        // Once the player has changed scene, him spawn is what he was when teleporting
        if (startingPos != Vector3.zero)
        {
            // This runs after the spawn block, so if both values are set the stored position wins.
            this.transform.position = startingPos;
            setDirection(startingDirection);
            // Vector3.zero doubles as "no position", so a saved position of exactly the origin is
            // ignored.
            startingPos = Vector3.zero;
        }

        // If the player is in Weird Orifice, he can not fall
        if (isTopDownView)
        {
            // Top-down areas have no falling, and since gravity is never restored here, climbing
            // is not expected in these scenes.
            rb.gravityScale = 0;
        }
    }

    private void FixedUpdate()
    {
        // Grounding is sampled once per physics step, before Move, so the jump check and the
        // airborne animation use the same value.
        isGrounded = IsGrounded();
        if(canMove)
            Move();
    }

    public static Direction GetCurrentDirection()
    {
        return currentDirection;
    }

    public static void setDirection(Direction direction)
    {
        // Only DOWN and UP change the animator, and only LEFT and RIGHT flip the sprite, so each
        // call keeps the other axis as it was.
        currentDirection = direction;
        Animator currentAnimator = currentInstance.animator;
        SpriteRenderer currentSpriteRenderer = currentInstance.spriteRenderer;
        switch (direction)
        {
            case Direction.DOWN:
                currentAnimator.SetBool("isBack", false);
                currentAnimator.SetBool("isFront", true);
                break;
            case Direction.LEFT:
                currentSpriteRenderer.flipX = true;
                break;
            case Direction.RIGHT:
                currentSpriteRenderer.flipX = false;
                break;
            case Direction.UP:
                currentAnimator.SetBool("isBack", true);
                currentAnimator.SetBool("isFront", false);
                break;
        }
    }

    //Way to know if the player is touching the ground. It checks a small circle just below the player with physics.
    private bool IsGrounded()
    {
        float raycastDistance = 0.05f;
        // The circle centre sits 0.32 units below the pivot with a 0.05 radius, so it reaches from
        // y-0.37 to y-0.27 relative to the player.
        Vector2 raycastStartPosition = new Vector2(transform.position.x, transform.position.y - 0.32f); // Le point de départ du raycast juste en dessous du joueur

        // Only colliders on the "Platform" layer count as ground.
        int groundLayerMask = LayerMask.GetMask("Platform");

        // We draw a circle you can't see in Unity but if it collides with the "Platform" layer,
        // it means that the GamObject (the player) is grounded
        return Physics2D.OverlapCircle(raycastStartPosition, raycastDistance, groundLayerMask) != null;

    }

    //Made to manage the movements on the scale and the animation on the scale
    private void Climb()
    {
        if (canClimb)
        {
            // Pressing up or down in a ladder trigger only starts the climb on that step, and
            // movement begins on the next physics step.
            if (!isClimbing && (Input.GetKey(Controls.up) || Input.GetKey(Controls.down)))
            {
                StartClimbing();
                return;
            }
            ClimbMovements();
        }
        else if (isClimbing)
        {
            // Leaving the ladder trigger restores gravity even in the middle of a climb.
            StopClimbing();
        }
    }

    private void StartClimbing()
    {
        // Without zeroing gravity and velocity the player would slide down while climbing.
        rb.gravityScale = 0f;
        rb.velocity = Vector2.zero;
        isClimbing = true;
        animator.SetBool("isClimbing", true);
        animator.SetBool("isBack", true); // Force the climbing left leg animation
        animator.SetBool("isFront", false);
    }

    private void StopClimbing()
    {
        rb.gravityScale = 1f;
        isClimbing = false;
        animator.SetBool("isClimbing", false);
        animator.SetBool("isBack", false);
        animator.SetBool("isFront", false);
    }

    private void ClimbMovements()
    {
        //Climb the scale
        if (Input.GetKey(Controls.up))
        {
            animator.SetBool("isWalking", true);
            // The position is moved directly, at 0.03 units per physics step, instead of setting a
            // velocity. At the default 50 steps per second that is 1.5 units per second.
            transform.position = new Vector2(transform.position.x, transform.position.y + 0.03f);
        }
        //Go down the scale
        else if (Input.GetKey(Controls.down))
        {
            animator.SetBool("isWalking", true);
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.03f);
        }
        //Idle on the scale 
        else
        {
            animator.SetBool("isWalking", false);
        }
    }

    //Player movements for every case
    private void Move()
    {
        //Top down view game (walk in every direction)
        if (isTopDownView)
        {
            TopDownViewMovements();
            return;
        }
        //Side scrolling game with Mario's logic
        SideScrollingMovements();
    }

    //Allow the player to go into every direction
    private void TopDownViewMovements()
    {
        bool isMoving = false;
        // Velocity is reset every step, so the player stops as soon as the keys are released, with
        // no drift.
        rb.velocity = Vector3.zero;
        //Right and left move
        if (Input.GetKey(Controls.right) || Input.GetKey(Controls.left))
        {
            // Horizontal input takes priority, so diagonal movement is not possible, and if both
            // keys are held the move goes right.
            HorizontalMove(Input.GetKey(Controls.right));
            isMoving = true;
        }
        //Up and down move
        else if (isTopDownView)
        {
            if (Input.GetKey(Controls.up) || Input.GetKey(Controls.down))
            {
                VerticalMove(Input.GetKey(Controls.up));
                isMoving = true;
            }
        }
        if (!isMoving)
        {
            Idle();
        }
    }

    //Allow the player to move back and froward and jumping
    private void SideScrollingMovements()
    {
        bool isMoving = false;
        //Walking right and left
        if (Input.GetKey(Controls.right) || Input.GetKey(Controls.left))
        {
            HorizontalMove(Input.GetKey(Controls.right));
            isMoving = true;
        }
        //Jumping
        if (Input.GetKey(Controls.jump) && isGrounded)
        {
            Jump();
            isMoving = true;
        }
        // Being airborne counts as moving, so Idle does not zero a falling velocity.
        if (!isGrounded)
        {
            JumpingAnimation();
            isMoving = true;
        }
        else
        {
            animator.SetBool("isJumping", false);
        }
        //Climbable
        Climb();
        if (!isMoving)
        {
            Idle();
        }
    }

    //Go up and down
    private void VerticalMove(bool isUp)
    {
        currentDirection = isUp ? Direction.UP : Direction.DOWN;
        animator.SetBool("isWalking", true);
        //Direction to back
        if (isUp)
        {
            animator.SetBool("isBack", true);
            animator.SetBool("isFront", false);
            rb.velocity = new Vector3(rb.velocity.x, walkSpeed);
        }
        //Direction to front
        else
        {
            animator.SetBool("isBack", false);
            animator.SetBool("isFront", true);
            rb.velocity = new Vector3(rb.velocity.x, -walkSpeed);
        }
    }

    //Side-scroll view movements
    //Go right and left, and so change the animation direction
    private void HorizontalMove(bool isRight)
    {
        currentDirection = isRight ? Direction.RIGHT : Direction.LEFT;
        animator.SetBool("isWalking", true);
        animator.SetBool("isBack", false);
        animator.SetBool("isFront", false);
        //Direction to right
        if (isRight)
        {
            rb.velocity = new Vector3(walkSpeed, rb.velocity.y, 0);
        }
        //Direction to left
        else
        {
            rb.velocity = new Vector3(-walkSpeed, rb.velocity.y, 0);
        }
        //Left animation
        spriteRenderer.flipX = !isRight;
    }

    //Jump movements
    private void Jump()
    {
        rb.velocity = new Vector3(rb.velocity.x, jumpForce, 0);
    }

    //Jump animation depending on the vertical velocity
    private void JumpingAnimation()
    {
        animator.SetBool("isWalking", false);
        animator.SetBool("isJumping", true);

        // A velocity of exactly 0 matches both tests, and the second one wins, leaving isMovingUp
        // false.
        if (rb.velocity.y >= 0)
        {
            animator.SetBool("isMovingUp", true);
        }
        if (rb.velocity.y <= 0)
        {
            animator.SetBool("isMovingUp", false);
        }
    }

    //Idle animation with velocity to 0
    private void Idle()
    {
        // This also zeroes vertical velocity, which matters when the player is standing on the
        // ground or on a ladder.
        rb.velocity = new Vector3(0, 0, 0);
        animator.SetBool("isWalking", false);
    }
    private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        //If the player is in the scale trigger, he can climb
        if (collision.gameObject.GetComponent<Scale>() != null)
        {
            canClimb = true;
        }
    }

    private void OnTriggerExit2D(UnityEngine.Collider2D collision)
    {
        //Once the player is out of the trigger, he can not climb anymore
        if (collision.gameObject.GetComponent<Scale>() != null)
        {
            canClimb = false;
        }
    }
}
