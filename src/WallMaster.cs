/*
 * An enemy that repeats a cycle: rise 2 units, slide 3 units sideways, drop 2 units, then hide for
 * a random few seconds and reappear where it ended. The sideways leg alternates direction each
 * cycle, so it drifts 3 right and then 3 left back to its start. While the shared CanMove flag is
 * true it stays frozen and clears the flag itself after 2 seconds. Touching the Player parents the
 * player to it and blocks ArrowKeyMovement input. When the drop ends, the player is placed at a
 * fixed spot, unparented and the camera reset.
 */
using UnityEngine;

public class WallMaster : MonoBehaviour
{
    public float moveSpeed = 1f;
    public float goUp = 3f;
    public float goneTime = 3f;

    private float stunTime = 2f;
    private float stunTimer;

    private float spawnTime;
    private float spawnCheck;

    private Transform player;

    private Vector3 target;

    private bool active;

    /// <summary>
    /// Exactly one of up or side is true during the matching leg; when both are false Move runs the
    /// drop leg, so down is only bookkeeping.
    /// </summary>
    private bool up;
    private bool side;
    private bool down;

    /// <summary>
    /// Starts true, so the first cycle goes right; Move flips it each time the rise ends.
    /// </summary>
    private bool right;

    private bool playerHit;

    public SpriteRenderer objectSprite;

    private GameObject character; // Reference to the character transform

    public CameraTransition gameCamera; // Reference to the CameraTransition script

    public LayerMask playerLayer;
    private RaycastHit hit;

    public CanMove stun;

    private Vector3 playerPosition;
    private Vector3 cameraPosition;

    void Start()
    {
        stun = GetComponent<CanMove>();
        stun.canMove = false;
        playerHit = false;

        player = GameObject.FindGameObjectWithTag("Player").transform;
        target = transform.position + Vector3.up * 2;
        active = true;
        up = true;
        side = false;
        down = false;
        right = true;

        objectSprite = gameObject.GetComponent<SpriteRenderer>();

        // The fixed spot ResetPlayer moves the player to; z stays at its default 0.
        playerPosition.x = 39.5f;
        playerPosition.y = 2f;
    }

    void Update()
    {
        // Here canMove true means stunned: the else branch counts stunTimer and sets the flag
        // false again after stunTime (2 s).
        if (stun.canMove == false)
        {
            if (active)
            {
                Move();
            }
            else
            {
                SpawnTimer();
            }
        }
        else
        {
            if (stunTimer >= stunTime)
            {
                stun.canMove = false;
                stunTimer = 0.0f;
            }
            stunTimer += Time.deltaTime;
        }
    }

    void Move()
    {
        if (up)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
            if (target == transform.position)
            {
                up = false;
                side = true;

                if (right)
                {
                    right = false;
                    target = transform.position + Vector3.right * 3;
                }
                else
                {
                    target = transform.position + Vector3.left * 3;
                    right = true;
                }
            }
        }
        else if (side)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
            if (target == transform.position)
            {
                side = false;
                down = true;
                // Built from the old target, not the position. Example: start (0,0), rise to
                // (0,2), slide to (3,2), drop to (3,0).
                target = target + Vector3.down * 2;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
            if (target == transform.position)
            {
                down = false;
                active = false;
                objectSprite.enabled = false;
                // Hidden, it touches nothing: no grab or hurt until it respawns.
                GetComponent<Collider>().enabled = false;
                // Integer overload, so the hidden time is a whole 3 to 7 seconds.
                spawnTime = Random.Range(3, 8);
                // character is assigned only in OnCollisionEnter, so this guard keeps ResetPlayer
                // from running before any grab.
                if (playerHit)
                {
                    ResetPlayer();
                    playerHit = false;
                    ArrowKeyMovement.playerMove = true;
                }
            }
        }
    }

    private void ResetPlayer()
    {
        // Directly reparent the "Player" GameObject to teleport the entire character
        character.transform.position = playerPosition;

        character.transform.parent = null;
        // Undoes the trigger state set on grab so the player collides normally again; its children
        // (sword, arrow, boomerang) were triggers before the grab and stay triggers.
        character.gameObject.GetComponent<BoxCollider>().isTrigger = false;
        // Every child collider is set back to a trigger, matching how the grab left them.
        foreach (Transform child in character.gameObject.transform)
        {
            Collider childCollider = child.GetComponent<Collider>();
            if (childCollider != null)
            {
                childCollider.isTrigger = true;
            }
        }
        
        gameCamera.ResetCamera();
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            character = other.gameObject;

            // Disable control of user for the character
            playerHit = true;
            // Static flag, so it stops input for every ArrowKeyMovement, not only this player.
            ArrowKeyMovement.playerMove = false;

            // Directly reparent the "Player" GameObject to teleport the entire character
            other.gameObject.transform.position = transform.position;
            // Parenting makes the player follow each MoveTowards step until ResetPlayer unparents
            // it.
            other.gameObject.transform.parent = transform;
            other.gameObject.GetComponent<BoxCollider>().isTrigger = true;
            foreach (Transform child in other.gameObject.transform)
            {
                Collider childCollider = child.GetComponent<Collider>();
                if (childCollider != null)
                {
                    childCollider.isTrigger = true;
                }
            }
        }
    }

    private void SpawnTimer()
    {
        // spawnCheck only grows while hidden and is reset on respawn; the new rise target is taken
        // from where the drop ended.
        if (spawnCheck >= spawnTime)
        {
            active = true;
            objectSprite.enabled = true;
            GetComponent<Collider>().enabled = true;
            up = true;
            spawnCheck = 0f;
            target = transform.position + Vector3.up * 2;
        }
        spawnCheck += Time.deltaTime;
    }
}
