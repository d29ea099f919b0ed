/*
 * Drives an enemy that walks along one of four facings, rerolled every directionChangeInterval by
 * a coroutine, and now and then throws a boomerang along its facing. While the CanMove flag is
 * false, Update animates and moves it. Once Time.time passes a random deadline, it detaches the
 * boomerang and flies it out until it is more than 5 units from its launch point, then homes it
 * back and reparents it. Walking stops and the animator pauses for the whole throw. While the flag
 * is true, walking and throwing are skipped and a timer clears the flag after stunTime seconds.
 */
using UnityEngine;
using System.Collections;

public class GoriyaScript : MonoBehaviour 
{
    public enum Direction { Up, Down, Left, Right }
    
    public GameObject boomerang;
    public float moveSpeed = 1f;
    public float thrustSpeed = 5f;
    public float directionChangeInterval = 1f;
    public float boomerangShootIntervalMin = 3f;
    public float boomerangShootIntervalMax = 7f;

    /// <summary>
    /// Captured in StartBoomerangAttack; the outbound leg ends once the boomerang is more than 5
    /// units from this point.
    /// </summary>
    private Vector3 originalBoomerangPosition;
    private Vector3 boomerangDirection;
    private bool isBoomerangReturning;
    private bool isShooting;
    private float nextBoomerangShootTime;
    private CanMove stun;
    /// <summary>
    /// Seconds the CanMove flag stays true before Update clears it again.
    /// </summary>
    private float stunTime = 2f;
    private float stunTimer;
    private Animator anim;
    private float flipTimer;
    /// <summary>
    /// At 0.1 seconds, a Goriya facing up or down mirrors its sprite about ten times per second.
    /// </summary>
    private float flipTime = 0.1f;
    private SpriteRenderer sprite;
    private bool leftDir;

    Direction enemyFacing;

    void Start()
    {
        leftDir = false;
        sprite = GetComponent<SpriteRenderer>();
        stun = GetComponent<CanMove>();
        // Starting with the flag false lets the Goriya walk from the first frame; the stun branch
        // in Update runs only while the flag is true.
        stun.canMove = false;
        enemyFacing = Direction.Down;
        // The coroutine loops for the object's lifetime; the first facing change comes
        // directionChangeInterval seconds after Start.
        StartCoroutine(ChangeDirection());
        // With the default bounds, the first throw comes between 3 and 7 seconds after Start.
        SetNextBoomerangShootTime();
        anim = GetComponent<Animator>();
    }
    
    void Update()
    {
        // Walking and throwing run only while canMove is false; the else branch is the countdown
        // that ends a stun.
        if (!stun.canMove)
        {
            // ANIMATION FOR MOVEMENT
            if (!isShooting) {
                
                // PERFORM ANIMATION
                anim.speed = 1;
                Direction facing = enemyFacing;
                // Exactly one of the four run booleans is true each frame, so the animator sees a
                // single movement state.
                anim.SetBool("run_up", facing == Direction.Up);
                anim.SetBool("run_down", facing == Direction.Down);
                anim.SetBool("run_left", facing == Direction.Left);
                anim.SetBool("run_right", facing == Direction.Right);

                // FLIP CONDITION handle flipping contradictions
                if (facing == Direction.Up || facing == Direction.Down) 
                {
                    leftDir = false;
                    // flipTimer keeps its value while facing left or right, so after turning to up
                    // or down the first flip can happen on the very next frame.
                    if (flipTime <= flipTimer) 
                    {
                        sprite.flipX = !sprite.flipX;
                        flipTimer = 0f;
                    }
                    flipTimer += Time.deltaTime;
                }
                else if (facing == Direction.Left) 
                {
                    leftDir = true;
                }
                else 
                { 
                    leftDir = false;
                }
                
                // FLIP THE X AXIS 
                if (leftDir) 
                {   
                    sprite.flipX = true;
                }
                else if (facing == Direction.Right) 
                {
                    sprite.flipX = false;
                }

                // ACUTAL MOVEMENT CODE
                transform.position += GetDirectionFromFacing() * moveSpeed * Time.deltaTime;    
            }
        
            // The !isShooting test keeps a throw from starting mid-flight. Because the next time
            // is set at launch, a flight longer than the wait makes the next throw start on the
            // frame after the catch.
            if (Time.time > nextBoomerangShootTime && !isShooting) {
                StartBoomerangAttack();
                SetNextBoomerangShootTime();
            }

            // Tested separately rather than with else, so a throw started this frame already
            // advances on this same frame.
            if (isShooting) {
                // STOP ANIMATION WHEN SHOOTING
                anim.speed = 0;
                HandleBoomerangAttack();
            }
            
        }
        else {
            // STUN CONDITION
            if (stunTimer >= stunTime) {
                stun.canMove = false;
                stunTimer = 0;
            }
            stunTimer += Time.deltaTime;
        }        
    }

    IEnumerator ChangeDirection() {
        while (true) {
            yield return new WaitForSeconds(directionChangeInterval);
            ChooseRandomDirection();
        }
    }

    void ChooseRandomDirection() {
        // The integer overload excludes 4, so the values 0 to 3 map onto Up, Down, Left and Right
        // in declaration order.
        int randomDirection = Random.Range(0, 4);
        enemyFacing = (Direction)randomDirection;
    }

    void SetNextBoomerangShootTime() {
        // The float overload can return either bound, so with the defaults the next throw is 3 to
        // 7 seconds from now.
        nextBoomerangShootTime = Time.time + Random.Range(boomerangShootIntervalMin, boomerangShootIntervalMax);
    }

    void StartBoomerangAttack() {
        originalBoomerangPosition = boomerang.transform.position;
        // Once detached, the boomerang keeps its world position, and later moves of the Goriya no
        // longer carry it.
        boomerang.transform.parent = null; // Detach boomerang from parent
        isBoomerangReturning = false;
        isShooting = true;
        // The flight direction is fixed at launch, so facing changes from the coroutine during the
        // throw do not bend its path.
        boomerangDirection = GetDirectionFromFacing();
    }

    void HandleBoomerangAttack() {
        if (isBoomerangReturning) {
            // On the way back it homes on the Goriya's current position each frame, at the same
            // thrustSpeed.
            boomerang.transform.position = Vector3.MoveTowards(boomerang.transform.position, transform.position, thrustSpeed * Time.deltaTime);
            if (Vector3.Distance(boomerang.transform.position, transform.position) < 0.1f) {
                // Boomerang has returned
                isBoomerangReturning = false;
                isShooting = false;
                // After reparenting, the boomerang follows the Goriya again until the next throw
                // detaches it.
                boomerang.transform.parent = transform; // Reattach to Goriya
            }
        }
        else {
            boomerang.transform.position += boomerangDirection * thrustSpeed * Time.deltaTime;
            // With thrustSpeed 5, the boomerang turns back after a little over one second of
            // travel.
            if (Vector3.Distance(boomerang.transform.position, originalBoomerangPosition) > 5f) {
                isBoomerangReturning = true;
            }
        }
    }

    Vector3 GetDirectionFromFacing() {
        switch (enemyFacing) {
            case Direction.Up: 
                return Vector3.up;
            case Direction.Down: 
                return Vector3.down;
            case Direction.Left: 
                return Vector3.left;
            case Direction.Right: 
                return Vector3.right;
            // Reached only if enemyFacing holds a value outside the four names; the zero vector
            // then produces no motion.
            default: 
                return Vector3.zero;
        }
    }
}
