/*
 * Moves the player from Input System messages. OnMove stores the input vector that Walk and
 * ClimbLadder read each frame, and OnJump adds upward velocity. Update also turns the sprite to
 * face its motion. After a fall below y = -7, it records a death in GameState and respawns the
 * player at a fixed point with zero velocity.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float runSpeed = 2000f;
    [SerializeField] private float jumpSpeed = 2000f;
    [SerializeField] private float climbSpeed = 2000f;
    [SerializeField] private float climbTransitionSpeed = 4000f;
    private Vector2 moveInput;

    private Rigidbody2D mainRigidBody;
    private Animator mainAnimator;
    private CapsuleCollider2D mainCapsuleCollider;
    private BoxCollider2D feetCollider;
    private float gravityScaleAtStart;

    void Start()
    {
        mainRigidBody = GetComponent<Rigidbody2D>();
        mainAnimator = GetComponent<Animator>();
        mainCapsuleCollider = GetComponent<CapsuleCollider2D>();
        feetCollider = GetComponent<BoxCollider2D>();
        gravityScaleAtStart = mainRigidBody.gravityScale;
    }

    void Update()
    {
        Walk();
        FlipSprite();
        ClimbLadder();

        if (transform.position.y < -7)
        {
            GameState.instance.AddDeath();
            transform.position = new Vector2(0, -1.4f);
            mainRigidBody.velocity = Vector3.zero;
        }
    }

    void OnMove(InputValue value)
    {
        moveInput = value.Get<Vector2>();
    }

    void OnJump(InputValue value)
    {
        // A jump needs both the body capsule and the feet box on Ground, and the capsule off
        // Climbing, so the player cannot jump while on a ladder.
        if (!mainCapsuleCollider.IsTouchingLayers(LayerMask.GetMask("Ground"))) return;
        if (mainCapsuleCollider.IsTouchingLayers(LayerMask.GetMask("Climbing"))) return;
        if (!feetCollider.IsTouchingLayers(LayerMask.GetMask("Ground"))) return;

        if (value.isPressed)
        {
            mainRigidBody.velocity += new Vector2(0f, jumpSpeed);
        }
    }

    void Walk()
    {
        // Input replaces the horizontal speed each frame, but the vertical velocity is kept so
        // gravity and jumps still act.
        mainRigidBody.velocity = new Vector2(moveInput.x * runSpeed, mainRigidBody.velocity.y);

        var playerHasHorizontalSpeed = Mathf.Abs(mainRigidBody.velocity.x) > Mathf.Epsilon;
        mainAnimator.SetBool("isWalking", playerHasHorizontalSpeed);
    }

    void FlipSprite()
    {

        var playerHasHorizontalSpeed = Mathf.Abs(mainRigidBody.velocity.x) > Mathf.Epsilon;

        // With no horizontal speed the scale is left alone, so the player keeps facing the last
        // direction it moved.
        if (playerHasHorizontalSpeed)
            transform.localScale = new Vector2(Mathf.Sign(mainRigidBody.velocity.x), 1);
    }

    void ClimbLadder()
    {
        // Leaving the ladder restores the gravity scale saved in Start, which is set to zero at
        // the end of this method while climbing.
        if (!feetCollider.IsTouchingLayers(LayerMask.GetMask("Climbing")))
        {
            mainRigidBody.gravityScale = gravityScaleAtStart;
            mainAnimator.SetBool("isClimbing", false);
            mainAnimator.speed = 10f;
            return;
        }

        // The climbing animation plays only while the feet are off the ground, so standing at a
        // ladder's foot keeps the walking state.
        mainAnimator.SetBool("isClimbing", !feetCollider.IsTouchingLayers(LayerMask.GetMask("Ground")));

        // The animator freezes unless there is vertical input, which holds the climb pose still
        // when resting on the ladder.
        mainAnimator.speed = 0f;
        var playerVelocity = mainRigidBody.velocity;
        if (moveInput.y != 0f)
        {
            mainAnimator.speed = 10f;
        }
        // A falling player switches straight to the input-driven speed, so grabbing a ladder
        // mid-fall with no input stops the drop at once.
        if (playerVelocity.y < 0f)
        {
            playerVelocity.y = climbSpeed * moveInput.y;
        }
        // Lerp clamps its factor to 1. With the defaults at 60 fps, 4000 * 0.0167 is about 67, so
        // the speed reaches climbSpeed times the input sign in a single frame.
        playerVelocity.y = Mathf.Lerp(playerVelocity.y, climbSpeed * ((moveInput.y == 0f) ? 0f : Mathf.Sign(moveInput.y)),
            climbTransitionSpeed * Time.deltaTime);
        mainRigidBody.velocity = playerVelocity;

        mainRigidBody.gravityScale = 0f;
    }
}
