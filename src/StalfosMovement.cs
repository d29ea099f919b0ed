using UnityEngine;

public class StalfosMovement : MonoBehaviour
{
    // Speed at which the object will move
    public float moveSpeed = 3f;

    public LayerMask wallLayer; // Assign this in the Inspector or through code

    public CanMove stun;

    // Possible directions the object can move
    private Vector3[] possibleDirections = { Vector3.up, Vector3.down, Vector3.left, Vector3.right };

    // Current direction and target position
    private Vector3 currentDirection;
    private Vector3 targetPosition;
    private bool isMoving = false;

    private float stunTime = 2f;
    private float stunTimer;

    // Time interval before changing direction
    private float directionChangeDelay = 1f;
    private float timeElapsed;

    public float stalfosFlipTimer;
    public float stalfosFlip = .1f;

    public HasHealth stalfosHealth;
    private SpriteRenderer sprite;


    // Start is called before the first frame update
    void Start()
    {
        stun = GetComponent<CanMove>();
        ChooseDirection();
        stalfosHealth = GetComponent<HasHealth>();
        sprite = GetComponent<SpriteRenderer>();
        // CanMove.canMove is used inverted here: false means free to wander, true means stunned,
        // so this starts the Stalfos unstunned.
        stun.canMove = false;
    }

    void FixedUpdate()
    {
        // Wandering and direction changes run only while not stunned; a stun freezes the current
        // target until it wears off.
        if (stun.canMove == false)
        {
            if (isMoving)
            {
                MoveInCurrentDirection();
            }

            // Picks a new direction every second even if the last target was not reached, so each
            // leg lasts at most about one second.
            timeElapsed += Time.deltaTime;

            if (timeElapsed > directionChangeDelay)
            {
                ChooseDirection();
                timeElapsed = 0f;
            }
        }
    }

    void Update()
    {
        if (stun.canMove == false)
        {
            // Flips the sprite every 0.1 seconds as a walk animation; it stops while stunned.
            if (stalfosFlipTimer >= stalfosFlip)
            {
                stalfosFlipTimer = 0.0f;
                sprite.flipX = !sprite.flipX;
            }
            stalfosFlipTimer += Time.deltaTime;
        }
        else
        {
            // Stun lasts stunTime seconds (2), after which canMove goes back to false and the
            // timer restarts from zero.
            if (stunTimer >= stunTime)
            {
                stun.canMove = false;
                stunTimer = 0.0f;
            }
            stunTimer += Time.deltaTime;
        }
    }

    void MoveInCurrentDirection()
    {
        // Move towards the target position
        if (transform.position == targetPosition || Physics.Raycast(transform.position, currentDirection, 1.25f, wallLayer))
        {
            // Stops at the target or when a wall lies within 1.25 units ahead; movement resumes
            // only on the next ChooseDirection.
            Debug.Log("move cur false");
            isMoving = false;
            return;
        }
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
    }

    void ChooseDirection()
    {
        // Choose a random direction
        float distanceToMove = 1.0f;
        // Target is 1 to 3 units along one axis, e.g. left by 2.4 from (5, 5) gives (2.6, 5).
        currentDirection = possibleDirections[Random.Range(0, possibleDirections.Length)];

        // Calculate the new target position based on the chosen direction
        targetPosition = transform.position + currentDirection * Random.Range(1f, 3f) * distanceToMove;

        // Enable movement
        isMoving = true;
    }
}
