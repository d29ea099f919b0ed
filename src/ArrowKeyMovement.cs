/*
 * Drives the top-down player: it reads keys, moves the character in snapped 0.2-unit steps, swings
 * a sword, and fires a bow, boomerang or bomb as the selected secondary weapon. Update handles key
 * presses that start actions and cycle the weapon, while FixedUpdate applies held-direction
 * movement and advances whichever attack is in flight through the Handle methods. Running attacks
 * are tracked by the flags isAttacking, isAttackingRanged and isShooting, and a new sword swing or
 * Z attack starts only while all three are clear. The static playerMove flag is shared with
 * CameraTransition, which holds it false during a room-to-room pan; while it is false, input and
 * projectile motion stop and an airborne boomerang is recalled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using UnityEngine.UI;

public class ArrowKeyMovement : MonoBehaviour {
    private Rigidbody rb;
    public GameObject sword;
    public GameObject bow;
    public GameObject boomerang;
    public bool bowPicked = false;
    private Vector3 targetSwordPosition;
    private Vector3 targetSwordPositionRanged;
    private Vector3 originalSwordPosition;
    private Vector3 originalBowPosition;
    private float attackTimer;
    private Vector3 originalBoomerangPosition;
    private Vector3 targetBoomerangPosition;
    private Vector3 boomerangDirection;
    /// <summary>
    /// Sub-step movement collected across physics steps; it is applied only once some axis reaches
    /// 0.2 units, which keeps the player on a 0.2 grid.
    /// </summary>
    private Vector3 accumulatedMovement = Vector3.zero;
    public float movement_speed = 4.0f;
    public float thrustSpeed = 4.0f;
    public float thrustDistance = 1f;
    /// <summary>
    /// Used as the arrow's speed in units per second, not as a range.
    /// </summary>
    private float arrowDistance = 7f;
    public bool swordEquip = true;
    public bool bowEquip = true;
    public bool isBoomerangReturning = false;
    private float currentSwordDistance = 0;
    private float currentArrowDistance = 0;
    /// <summary>
    /// rangedSwordHit and isArrowHit are public so other components can clear them; while true the
    /// thrown sword or arrow keeps flying, and clearing them makes the next step recall it.
    /// </summary>
    public bool rangedSwordHit = true;
    public bool isArrowHit = true;
    private bool isAttacking;
    private bool isAttackingRanged;
    private bool isShooting;
    private Animator anim;
    public Animation attack_right;
    public HasHealth hp;
    public LayerMask obstacleMask, doorMask, lockedDoorMask;
    /// <summary>
    /// Length in seconds of the melee swing window during which the sword collider is enabled.
    /// </summary>
    private float attackTime = 0.25f;
    public Inventory inventory;
    public GameObject door;
    private Vector3 swordAttackDirection;
    private Vector3 bowAttackDirection;
    public float raycastDistance = 1f;
    public GameObject bomb;
    public AudioClip swordAttack;
    public AudioClip swordRanged;
    public AudioClip ranged;
    public AudioClip placeBomb;
    public SpriteRenderer sprite;
    public Text text;

    void Start() {
        // playerMove is static, so it survives scene loads; setting it here means a new player
        // never starts locked by an earlier camera pan.
        playerMove = true;
        if (text != null) {
            text.text = "BOOMERANG";
        }
        // Forces a 1024x960 windowed display each time the player is created.
        Screen.SetResolution(1024, 960, false);
        targetSwordPosition = sword.transform.position;
        originalSwordPosition = sword.transform.position;
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        playerFacing = Direction.Down;
        // The sword collider stays off except during a swing or a thrown flight.
        sword.GetComponent<BoxCollider>().enabled = false;
        // Starts on the boomerang to match the label set above.
        currentWeapon = Weapon.Boomerang;
    }

    void FixedUpdate() {
        if (playerMove) {
            // Held-direction movement is ignored during a melee swing, so the player stands still
            // for attackTime.
            if (!isAttacking) {
                HandleInput();
            }
            if (isAttacking) {
                anim.speed = 1.0f;
            }
            // Runs every step so both the swing timer and a thrown sword keep advancing.
            HandleSwordAttack();
            if (isShooting) {
                if (currentWeapon == Weapon.Bow) {
                    HandleBowAttack();
                }
                else if (currentWeapon == Weapon.Boomerang) {
                    HandleBoomerangAttack();
                }
            }
        }
    }

    void Update() {
        // Velocity is cleared every frame so collisions never leave residual drift; all player
        // motion goes through transform changes instead.
        rb.velocity = Vector3.zero;
        anim.SetFloat("horizontal_input", Input.GetAxisRaw("Horizontal"));
        anim.SetFloat("vertical_input", Input.GetAxisRaw("Vertical"));
        // With no axis input and no swing the animator is frozen on its current frame instead of
        // switching to another clip.
        if ((Input.GetAxisRaw("Horizontal") == 0) && (Input.GetAxisRaw("Vertical") == 0) && !isAttacking) {
            anim.speed = 0.0f;
        }
        else {
            anim.speed = 1.0f;
        }
        // Checked before playerMove, so this scene switch works even during a camera pan.
        if (Input.GetKeyDown(KeyCode.Alpha4)) {
            SceneManager.LoadScene("CustomLevel");
        }
        if (playerMove) {
            // A new swing needs all three attack flags clear, so it cannot overlap a swing, a
            // thrown sword or a projectile.
            if (Input.GetKeyDown(KeyCode.X) && !isAttacking && !isShooting && !isAttackingRanged) {
                Debug.Log("ATTACK");
                anim.speed = 1.0f;
                anim.SetBool("attack_up", playerFacing == Direction.Up);
                anim.SetBool("attack_down", playerFacing == Direction.Down);
                anim.SetBool("attack_left", playerFacing == Direction.Left);
                anim.SetBool("attack_right", playerFacing == Direction.Right);
                StartSwordAttack();
            }
            // Z fires the selected secondary weapon under the same busy checks as the sword.
            if (Input.GetKeyDown(KeyCode.Z) && !isShooting && !isAttackingRanged && !isAttacking) 
            {
                if (currentWeapon == Weapon.Bow) {
                    StartBowAttack();
                }
                else if (currentWeapon == Weapon.Boomerang)
                {
                    StartBoomerangAttack();
                }
                else if (currentWeapon == Weapon.Bomb) {
                    StartBombAttack();
                }
            }

            // Space cycles Boomerang to Bomb to Bow and back to Boomerang; the bow is skipped
            // until bowPicked is set by touching the BowPickup object.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (currentWeapon == Weapon.Bow)
                {
                    currentWeapon = Weapon.Boomerang;
                    text.text = "BOOMERANG";
                }
                else if (currentWeapon == Weapon.Boomerang)
                {
                    currentWeapon = Weapon.Bomb;
                    text.text = "BOMB";
                }
                else if (currentWeapon == Weapon.Bomb)
                {
                    if (bowPicked)
                    {
                        currentWeapon = Weapon.Bow;
                        text.text = " BOW";
                    }
                    else
                    {
                        currentWeapon = Weapon.Boomerang;
                        text.text = "BOOMERANG";
                    }
                }
            }
        }
        else
        {
            // While movement is locked, an airborne boomerang is snapped back to the player and
            // hidden rather than left hanging mid-flight.
            if (isShooting && currentWeapon == Weapon.Boomerang)
            {
                isBoomerangReturning = false;
                isShooting = false;
                boomerang.transform.position = transform.position;
                boomerang.transform.parent = transform;
                boomerang.SetActive(false);
            }
        }
    }

    void StartBombAttack() {

        // A bomb needs at least one in the inventory; placing it spends one and spawns the bomb
        // prefab at the player's position, where its own timer takes over.
        if (inventory.GetBombs() > 0) {
            AudioSource.PlayClipAtPoint(placeBomb, Camera.main.transform.position);
            Debug.Log("Placed");
            inventory.AddBombs(-1);
            Instantiate(bomb, this.transform.position, Quaternion.identity);
            }
    }

    /// <summary>
    /// Only one direction is taken per step, checked as left, right, down, up, so with two keys
    /// held the earlier one in that order wins.
    /// </summary>
    void HandleInput() {
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            anim.speed = 1.0f;
            SetMovement(Direction.Left);
        }
        else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            anim.speed = 1.0f;
            SetMovement(Direction.Right);
        }
        else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            anim.speed = 1.0f;
            SetMovement(Direction.Down);
        }
        else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            anim.speed = 1.0f;
            SetMovement(Direction.Up);
        }
        else
        {
            anim.speed = 0.0f;
        }
    }

    void SetMovement(Direction dir) {
        Vector3 movementDirection = Vector3.zero;
        switch (dir) {
            case Direction.Up:
                movementDirection = Vector3.up;
                break;
            case Direction.Down:
                movementDirection = Vector3.down;
                break;
            case Direction.Left:
                movementDirection = Vector3.left;
                break;
            case Direction.Right:
                movementDirection = Vector3.right;
                break;
        }
        // A door within half a unit in the move direction triggers a room change instead of a
        // step.
        if (IsPathDoor(movementDirection)) {
            Debug.Log("DOOR");
            Camera mainCam = Camera.main;
            CameraTransition camT = mainCam.GetComponent<CameraTransition>();
            Vector3 targetCamPos;
            // Horizontal moves pan the camera 16 units, vertical moves 11.
            if (movementDirection.y == 0) {
                targetCamPos = mainCam.transform.position + movementDirection * 16;
            }
            else {
                targetCamPos = mainCam.transform.position + movementDirection * 11;
            }
            // The player is pushed 2 units through the doorway and drawn behind other sprites
            // until CameraTransition restores sortingOrder 2 at the end of the pan.
            transform.position = transform.position + 2 * movementDirection;
            sprite.sortingOrder = -1;
            StartCoroutine(camT.MoveCamera(targetCamPos));
        }
        else {
            // Example at a 0.02 s step with movement_speed 4: each call adds 0.08, so the third
            // call reaches 0.24, and from x 1.0 the player moves to 1.24, which rounds to
            // round(6.2)/5 = 1.2.
            accumulatedMovement += movementDirection * movement_speed * Time.deltaTime;
            if (Mathf.Abs(accumulatedMovement.x) >= 0.2f || Mathf.Abs(accumulatedMovement.y) >= 0.2f || Mathf.Abs(accumulatedMovement.z) >= 0.2f) {
                transform.position += accumulatedMovement;
                // Rounding each axis to a multiple of 0.2 drops the overshoot, so the player
                // always rests on the 0.2 grid.
                transform.position = new Vector3(Mathf.Round(transform.position.x * 5) / 5, Mathf.Round(transform.position.y * 5) / 5, Mathf.Round(transform.position.z * 5) / 5);
                accumulatedMovement = Vector3.zero;
            }
        }
        // Facing and run animation are updated even when the step is held back by the accumulator
        // or replaced by a door transition.
        anim.SetBool("run_up", dir == Direction.Up);
        anim.SetBool("run_down", dir == Direction.Down);
        anim.SetBool("run_left", dir == Direction.Left);
        anim.SetBool("run_right", dir == Direction.Right);
        playerFacing = dir;
    }

    void StartSwordAttack() {
        sword.SetActive(true);
        // The current sword position becomes the start point; the sword is then pushed one unit
        // out in the facing direction.
        originalSwordPosition = sword.transform.position;
        sword.transform.rotation = Quaternion.Euler(GetRotationFromFacing());
        float distanceFromPlayer = 1;
        AudioSource.PlayClipAtPoint(swordAttack, Camera.main.transform.position);
        
        // At 3 or more health the swing also throws the sword: it is detached from the player and,
        // once the melee window ends, HandleSwordAttack moves it along swordAttackDirection.
        if (hp.GetHealth() >= 3) {
            AudioSource.PlayClipAtPoint(swordRanged, Camera.main.transform.position);
            isAttackingRanged = true;
            sword.transform.parent = null;
            rangedSwordHit = true;
            swordAttackDirection = GetDirectionFromFacing();
        }
        isAttacking = true;
        sword.transform.position += distanceFromPlayer * GetDirectionFromFacing();
        targetSwordPositionRanged = sword.transform.position + distanceFromPlayer * 4 * GetDirectionFromFacing();
    }

    void StartBoomerangAttack()
    {
        boomerang.SetActive(true);
        AudioSource.PlayClipAtPoint(ranged, Camera.main.transform.position);
        // The launch point is stored so the outbound leg can be measured from it.
        originalBoomerangPosition = boomerang.transform.position;
        boomerang.transform.parent = null;
        isBoomerangReturning = false;
        isShooting = true;
        boomerangDirection = GetDirectionFromFacing();
    }

    void HandleBoomerangAttack()
    {
        // The return leg homes on the player's current position, so the boomerang follows a moving
        // player; within 0.1 units it is caught, reparented and hidden.
        if (isBoomerangReturning)
        {
            Debug.Log("Returngin");
            boomerang.transform.position = Vector3.MoveTowards(boomerang.transform.position, transform.position, thrustSpeed * 2 * Time.deltaTime);
            if (Vector3.Distance(boomerang.transform.position, transform.position) < 0.1f)
            {
                isBoomerangReturning = false;
                isShooting = false;
                boomerang.transform.parent = transform;
                boomerang.SetActive(false);
            }
        }
        else
        {
            // Outbound at thrustSpeed * 2 (8 units/s with the default 4) until more than 5 units
            // from the launch point; any component that sets isBoomerangReturning cuts this leg
            // short.
            boomerang.transform.position += boomerangDirection * thrustSpeed * 2 * Time.deltaTime;
            if (Vector3.Distance(boomerang.transform.position, originalBoomerangPosition) > 5)
            {
                isBoomerangReturning = true;
            }
        }
    }

    void HandleSwordAttack() {
        // The thrown sword flies only after the melee window has ended; it moves at 2.5 x
        // thrustSpeed until rangedSwordHit is cleared, and then it is reset onto the player.
        if (isAttackingRanged && isAttacking == false) {
            if (rangedSwordHit) {
                Debug.Log("rangedswordhit");
                sword.GetComponent<BoxCollider>().enabled = true;
                sword.transform.position += swordAttackDirection * thrustSpeed * 2.5f * Time.deltaTime;
            }
            else {
                Debug.Log("rangedSwordhit is false");
                isAttackingRanged = false;
                sword.transform.position = transform.position;
                sword.transform.parent = transform;
                sword.GetComponent<BoxCollider>().enabled = false;
                sword.SetActive(false);
            }
        }
        if (isAttacking) {
            // Example with attackTime 0.25: the collider stays on while the summed time is at most
            // 0.25; the first step past that ends the swing, clears all four attack animation
            // flags and zeroes the timer.
            attackTimer += Time.deltaTime;
            if (attackTime >= attackTimer) {
                sword.GetComponent<BoxCollider>().enabled = true;
            }
            else {
                attackTimer = 0f;
                isAttacking = false;
                anim.SetBool("attack_right", false);
                anim.SetBool("attack_down", false);
                anim.SetBool("attack_up", false);
                anim.SetBool("attack_left", false);
                // A thrown sword is left alone here so its flight can continue.
                if (!isAttackingRanged) {
                    sword.transform.position = transform.position;
                    sword.transform.parent = transform;
                    sword.GetComponent<BoxCollider>().enabled = false;
                    sword.SetActive(false);
                }
            }
        }
    }

    void StartBowAttack() {
        // Each arrow costs one rupee, and none can be fired with zero rupees.
        if (inventory.GetRupees() > 0 ) {
            bow.SetActive(true);
            AudioSource.PlayClipAtPoint(ranged, Camera.main.transform.position);
            bow.transform.parent = null;
            bowAttackDirection = GetDirectionFromFacing();
            bow.transform.rotation = Quaternion.Euler(GetRotationFromFacing());
            isShooting = true;
            isArrowHit = true;
            inventory.AddRupees(-1);
        }
    }

    void HandleBowAttack(){
        // currentArrowDistance records the distance travelled and is zeroed when the arrow is
        // recalled.
        currentArrowDistance += arrowDistance * Time.deltaTime;
        if (isArrowHit) {
            bow.transform.position += bowAttackDirection * arrowDistance * Time.deltaTime;
        }
        else {
            // Once isArrowHit is cleared, the arrow is returned to the player, reparented and
            // hidden in one step.
            bow.transform.position = transform.position;
            isShooting = false;
            currentArrowDistance = 0;
            bow.transform.parent = transform;
            bow.SetActive(false);
        } 
    }

    /// <summary>
    /// Unit vector for the current facing, used to aim the sword, arrow and boomerang.
    /// </summary>
    public Vector3 GetDirectionFromFacing() {
        switch (playerFacing) {
            case Direction.Up:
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

    /// <summary>
    /// Dot product of the normalized offset with the facing vector: 1 when pointA lies straight
    /// ahead of pointB, 0 when it is to the side, -1 when it is behind.
    /// </summary>
    float GetDisplacement(Vector3 pointA, Vector3 pointB) {
        return Vector3.Dot((pointA - pointB).normalized, GetDirectionFromFacing());
    }
    public enum Weapon {Bomb, Bow, Boomerang}
    /// <summary>
    /// Besides returning the Z rotation that points a weapon along the facing (Down 0, Right 90, Up
    /// 180, Left 270), this also sets the matching attack animation flag.
    /// </summary>
    Vector3 GetRotationFromFacing() {
        switch (playerFacing) {
            case Direction.Up:
                anim.SetBool("attack_up", true);
                return new Vector3(0, 0, 180);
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

    /// <summary>
    /// Only the door layer is tested, over half a unit from the player's position.
    /// </summary>
    bool IsPathDoor(Vector3 direction) {
        float raycastDistance = .5f;
        RaycastHit hit;

        if(Physics.Raycast(transform.position, direction, out hit, raycastDistance, doorMask)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test against lockedDoorMask but with a 0.01 reach, so only a locked door almost at the
    /// player's position counts.
    /// </summary>
    bool IsPathLockedDoor(Vector3 direction) {
        float raycastDistance = .01f;
        RaycastHit hit;

        if(Physics.Raycast(transform.position, direction, out hit, raycastDistance, lockedDoorMask)) {
            return true;
        }
        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // The pickup is matched by object name; touching it adds the bow to the weapon cycle and
        // removes the pickup.
        if (other.gameObject.name == "BowPickup") {
            bowPicked = true;
            Destroy(other.gameObject);
        }
    }

    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }

    private Direction playerFacing;
    /// <summary>
    /// Shared with CameraTransition, which holds it false for the whole pan.
    /// </summary>
    public static bool playerMove = true;
    private Weapon currentWeapon;
}
