/*
 * Drives the player. Each physics step reads one arrow or WASD direction, records it as the
 * facing, and either steps through a door while the main camera slides to the next room or adds
 * movement snapped to a 0.2-unit grid. Pressing X in Update starts a sword swing that
 * HandleSwordAttack times each physics step. At health 3 or more, the sword detaches and keeps
 * flying in the facing direction after the swing, until rangedSwordHit is false. The isAttacking
 * and isAttackingRanged flags gate input and sword cleanup between these methods.
 */
using UnityEngine;

public class PlayerCustomController : MonoBehaviour
{
    /// <summary>
    /// Holds movement too small to apply yet; it is added to the position only once any axis
    /// reaches 0.2.
    /// </summary>
    private Vector3 accumulatedMovement = Vector3.zero;
    private Rigidbody rb;
    [SerializeField] public float movement_speed = 4;
    public GameObject sword;

    /// <summary>
    /// Static, so every instance shares it. Movement is read from ArrowKeyMovement.playerMove, the
    /// flag the room slide locks, and Start resets that one to true on each load.
    /// </summary>
    public static bool playerMove = true;

    public float thrustSpeed = 4f;
    public float thrustDistance = 1f;
    [SerializeField] private float arrowDistance = 7f;

    private Vector3 targetSwordPosition;
    private Vector3 targetSwordPositionRanged;
    private Vector3 originalSwordPosition;
    private Vector3 originalBowPosition;
    private float attackTimer;
    private Vector3 originalBoomerangPosition;
    private Vector3 targetBoomerangPosition;
    private Vector3 boomerangDirection;
    public bool isBoomerangReturning;
    private float currentSwordDistance;
    private float currentArrowDistance;
    
    private bool isAttacking;
    private bool isAttackingRanged;
    private bool isShooting;
    private Animator anim;

    public bool swordEquip = true;
    public bool rangedSwordHit = true;
    public bool isArrowHit = true;

    /// <summary>
    /// Length in seconds of the window in which the swing collider stays enabled.
    /// </summary>
    private float attackTime = 0.25f;


    public enum Direction { Up, Down, Left, Right }
    public enum Weapon { Bomb, Bow, Boomerang }

    public Animation attack_right;

    public float raycastDistance = 1f;

    public HasHealth hp;

    public LayerMask obstacleMask;
    public LayerMask doorMask;
    public LayerMask lockedDoorMask;
    public Inventory inventory;
    public GameObject door;
   

    private Vector3 swordAttackDirection;
    public AudioClip swordAttack;
    public AudioClip swordRanged;
    public SpriteRenderer sprite;

    private Weapon currentWeapon;
    private Direction playerFacing;

    void Start()
    {
        // Resets the static flag shared with ArrowKeyMovement, so a flag locked during a room
        // slide does not carry over into a new load.
        ArrowKeyMovement.playerMove = true;
        Screen.SetResolution(1024, 960, false);
        targetSwordPosition = sword.transform.position;
        originalSwordPosition = sword.transform.position; // done initliaze
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        playerFacing = Direction.Down;

        // The collider stays off until a swing, so the idle sword deals no hits.
        sword.GetComponent<BoxCollider>().enabled = false; //turn off at the beginning

    }

    void FixedUpdate()
    {
        // Movement is blocked while swinging, but HandleSwordAttack runs every step regardless, so
        // a flying sword keeps moving even while playerMove is false.
        if (ArrowKeyMovement.playerMove && !isAttacking)
        {
            HandleInput();
        }
        HandleSwordAttack();
        
       
    }

    private void Update()
    {
        // A new swing needs both the melee swing and any flying sword to be finished, so only one
        // sword is ever out.
        if (ArrowKeyMovement.playerMove && Input.GetKeyDown(KeyCode.X) && !isAttacking && !isAttackingRanged && !isShooting) //key for attcak is "X"
        {
            Debug.Log("ATTACK");
            StartSwordAttack();
        }
        
    }

    void HandleInput()
    {
        // The else-if chain allows one direction per step with priority Left, Right, Down, Up, so
        // holding two keys never moves diagonally.
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            SetMovement(Direction.Left);
        else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            SetMovement(Direction.Right);
        else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            SetMovement(Direction.Down);
        else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
            SetMovement(Direction.Up);
    }

    void SetMovement(Direction dir) 
    {
        Vector3 direction = Vector3.zero; 

        switch (dir)
        {
            case Direction.Up:
                direction = Vector3.up; 
                break;
            case Direction.Down:
                direction = Vector3.down;
                break;
            case Direction.Left:
                direction = Vector3.left;
                break;
            case Direction.Right:
                direction = Vector3.right;
                break;
        }
        
        
        // The door check runs before normal movement, so touching a door always starts a room
        // transition instead of a step.
        if (IsPathDoor(direction) ) 
        {
            Debug.Log("DOOR");
            Camera cam = Camera.main;
            CameraTransition cameraTransition = cam.GetComponent<CameraTransition>();

            // Calculate target position for camera transition
            Vector3 targetPosition;
            // Horizontal doors shift the camera 16 units and vertical doors 11, one room in each
            // axis, while the player is moved 2 units through the doorway.
            if (direction.y == 0)
            {
                targetPosition = cam.transform.position + direction * 16;
            }
            else
            {
                targetPosition = cam.transform.position + direction * 11;
            }
                transform.position = transform.position + 2 * direction;
                sprite.sortingOrder = -1;
                StartCoroutine(cameraTransition.MoveCamera(targetPosition));

        }
        else
        {
            // Apply movement if no hit
            accumulatedMovement += direction * movement_speed * Time.deltaTime;

            // With movement_speed 4 and a 0.02 s step, each step adds 0.08. The third step reaches
            // 0.24 and triggers the move: x 1.0 becomes 1.24, which rounds to Round(6.2)/5 = 1.2.
            if (Mathf.Abs(accumulatedMovement.x) >= 0.2f || Mathf.Abs(accumulatedMovement.y) >= 0.2f || Mathf.Abs(accumulatedMovement.z) >= 0.2f)
            {
                transform.position += accumulatedMovement;
                transform.position = new Vector3(Mathf.Round(transform.position.x * 5f) / 5f, Mathf.Round(transform.position.y * 5f) / 5f, Mathf.Round(transform.position.z * 5f)/5f);
                accumulatedMovement = Vector3.zero;
            }
        }

            // Animation updates can still run in this case
        anim.SetBool("run_up", dir == Direction.Up);
        // Exactly one run flag is true after each call, including when a door was taken.
        anim.SetBool("run_down", dir == Direction.Down);
        anim.SetBool("run_left", dir == Direction.Left);
        anim.SetBool("run_right", dir == Direction.Right);
        playerFacing = dir;
    }
    void StartSwordAttack()
    {
        sword.SetActive(true); //activate sword right away so we can see its down etc 

        // The current position is captured here because the sword is repositioned below.
        originalSwordPosition = sword.transform.position;
        // GetRotationFromFacing also sets the matching attack animation flag, which stays on until
        // the swing ends.
        sword.transform.rotation = Quaternion.Euler(GetRotationFromFacing()); // change words rotation based on direction

        float distanceFromPlayer = 1f;
       

        AudioSource.PlayClipAtPoint(swordAttack, Camera.main.transform.position);

        

        // Health 3 or more makes a ranged swing. The sword is unparented so it can travel in world
        // space, and the facing at press time is stored as its flight direction.
        if (hp.GetHealth() >= 3)
        {
            AudioSource.PlayClipAtPoint(swordRanged, Camera.main.transform.position);
            isAttackingRanged = true;
            sword.transform.parent = null;
            rangedSwordHit = true;
            swordAttackDirection = GetDirectionFromFacing();
            
        }

        isAttacking = true;

        // The sword is placed one unit ahead of the player along the world axis of the facing.
        sword.transform.position += distanceFromPlayer * GetDirectionFromFacing();

        targetSwordPositionRanged = sword.transform.position + distanceFromPlayer * 4 * GetDirectionFromFacing();


    }


    void HandleSwordAttack()
    {
        // The ranged flight starts only after the melee swing ends, because it needs isAttacking
        // to be false. With defaults it moves 4 × 2.5 = 10 units per second.
        if (isAttackingRanged && !isAttacking) {
            if (rangedSwordHit)
            {
                Debug.Log("rangedswordhit");
                sword.GetComponent<BoxCollider>().enabled = true;
                sword.transform.position += swordAttackDirection * thrustSpeed * 2.5f * Time.deltaTime;
            } else 
            {   
                Debug.Log("rangedSwordhit is false");
                // The flight ends once rangedSwordHit is false: the sword returns to the player,
                // is reparented, and is hidden.
                isAttackingRanged = false; 
                sword.transform.position = transform.position; 
                sword.transform.parent = transform; 
                sword.GetComponent<BoxCollider>().enabled = false; //turn off 
                sword.SetActive(false); 

            }
        }
        
        if (isAttacking)
        {
            attackTimer += Time.deltaTime; // Increase the timer every frame

            // The collider stays on while the timer is at most 0.25. With 0.02 s steps, it is on
            // for 12 steps, and the 13th step (0.26) ends the swing.
            if (attackTime >= attackTimer)
            {

                sword.GetComponent<BoxCollider>().enabled = true; // enable collier for a short period of sime
            }
            else
            {
                attackTimer = 0f; // sit dont need for extended time to do damage needs to be one shot 
                isAttacking = false; // done attacking
                anim.SetBool("attack_right", false);
                anim.SetBool("attack_down", false);
                anim.SetBool("attack_up", false);
                anim.SetBool("attack_left", false);
                // During a ranged swing the sword is left active and detached here, so the flight
                // branch above can take it over.
                if (!isAttackingRanged)
                {
                    sword.transform.position = transform.position; //goes back to place 
                    sword.transform.parent = transform;
                    sword.GetComponent<BoxCollider>().enabled = false; //turn off 
                    sword.SetActive(false); // Deactivate the sword if it is not the second attack
                }
            }
        }
    }

    Vector3 GetDirectionFromFacing()
    {

        // Returns unit vectors on the world axes, so the result does not depend on the player's
        // rotation.
        switch (playerFacing)
        {
            case Direction.Up:  // positions of swords depend on world axis (not direction of player movment)
                
                return Vector3.up;

            case Direction.Down:
                
                return Vector3.down;

            case Direction.Left:
                
                return Vector3.left;

            case Direction.Right:
                
                return Vector3.right;

            default:
                return Vector3.zero;
        }
        
    }

    private float GetDisplacement(Vector3 pointA, Vector3 pointB)
    {
        
        return Vector3.Dot((pointA - pointB).normalized, GetDirectionFromFacing());
    }

    Vector3 GetRotationFromFacing()
    {
        // Z angles step through 0, 90, 180 and 270 for down, right, up and left.
        switch (playerFacing)
        {
            case Direction.Up: 
                anim.SetBool("attack_up", true);
                return new Vector3(0, 0, 180); // changed to 180 so its pointing towards the player's body

            case Direction.Down:
                anim.SetBool("attack_down", true);
                return new Vector3(0, 0, 0);

            case Direction.Left:
                anim.SetBool("attack_left", true);
                return new Vector3(0, 0, 270);

            case Direction.Right:
                anim.SetBool("attack_right", true);
                Debug.Log("attack_right");
                return new Vector3(0, 0, 90);

            default:
                return Vector3.zero;
        }
    }

    bool IsPathDoor(Vector3 direction)
    {
        // Define the raycast distance 
        float raycastDistance = 0.5f;

        // Raycast hit data
        RaycastHit hit;
            // The 0.5-unit local distance hides the raycastDistance field. Only doorMask is
            // tested, so this ray ignores other colliders.
            if (Physics.Raycast(transform.position, direction, out hit, raycastDistance, doorMask))
            {
               return true; 
            }
            return false;
        }

    bool IsPathLockedDoor(Vector3 direction)
    {
        // Define the raycast distance 
        float raycastDistance = 0.01f;

        // Raycast hit data
        RaycastHit hit;
        // Same check as IsPathDoor but against lockedDoorMask with a 0.01-unit ray, so it only
        // reports a locked door almost touching the player's centre.
        if (Physics.Raycast(transform.position, direction, out hit, raycastDistance, lockedDoorMask))
        {
            return true;
        }
        return false;
    }
}
