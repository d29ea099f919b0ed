/*
 * Runs a blade trap that waits in place, lunges at the player along one of its four local axes,
 * and slides back after hitting a wall. Update scans with PlayerPosition while attack is false and
 * moves while it is true, and collided switches that movement from the outbound lunge to the
 * return. A short forward raycast and OnCollisionEnter can both set collided. Reaching
 * originalPosition clears both flags so scanning resumes.
 */
using UnityEngine;
using UnityEngine.UIElements;


public class BladeTrap : MonoBehaviour
{

    public float raycastDistance = 7f;
    private Transform playerTransform;
    public LayerMask playerLayerMask;
    public LayerMask wallLayerMask;
    public float trapSpeed = 15f;
    private bool attack;
    private bool collided;
    private Vector2 direction;
    private Vector3 originalPosition;
    private RaycastHit hit;
    // Start is called before the first frame update
    void Start()
    {
        // Requires an object tagged Player at start; its transform is cached, but detection itself
        // uses only raycasts.
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        // The resting spot recorded here is where every return leg ends.
        originalPosition = transform.position;
        Debug.Log("original" + originalPosition);
    }

    // Update is called once per frame
    void Update()
    {
        if (attack == false)
        {
            PlayerPosition();
        }
        if (attack == true)
        {
            if (collided == false)
            {
                transform.Translate(direction * trapSpeed * Time.deltaTime);
                // A wall within 0.1 units ahead ends the lunge.
                if (Physics.Raycast(transform.position, direction, out hit, 0.1f, wallLayerMask))
                {
                    collided = true;
                }
            }
            else if (collided == true)
            {
                // Exact comparison works because MoveTowards lands precisely on the target once it
                // is within one step.
                if (transform.position == originalPosition) {
                    Debug.Log("original pos");
                    collided = false;
                    attack = false;
                }
                else {
                    Debug.Log("going back");
                    transform.position = Vector3.MoveTowards(transform.position, originalPosition, trapSpeed * Time.deltaTime);
                }
            }
        }
    }
    /// <summary>
    /// Directions are tried up, right, down, left; the first with no wall within 2 units and the
    /// player within raycastDistance (7 by default) is chosen, so a wall right beside the trap
    /// disables that side.
    /// </summary>
    private void PlayerPosition()
    {
        Vector2 tempUp = transform.up; // interchaining with cardinal direction
        Vector2 tempRight = transform.right;
        Vector2 tempDown = -transform.up;
        Vector2 tempLeft = -transform.right;
        if (!Physics.Raycast(transform.position, tempUp, out hit, 2f, wallLayerMask) && Physics.Raycast(transform.position, tempUp, out hit, raycastDistance, playerLayerMask))
        {
            Debug.Log("north");
            direction = tempUp;
            attack = true;
        }
        else if (!Physics.Raycast(transform.position, tempRight, out hit, 2f, wallLayerMask) && Physics.Raycast(transform.position, tempRight, out hit, raycastDistance, playerLayerMask))
        {
            Debug.Log("east");
            direction = tempRight;
            attack = true;
        }
        else if (!Physics.Raycast(transform.position, tempDown, out hit, 2f, wallLayerMask) && Physics.Raycast(transform.position, tempDown, out hit, raycastDistance, playerLayerMask))
        {
            Debug.Log("south");
            direction = tempDown;
            attack = true;
        }
        else if (!Physics.Raycast(transform.position, tempLeft, out hit, 2f, wallLayerMask) && Physics.Raycast(transform.position, tempLeft, out hit, raycastDistance, playerLayerMask))
        {
            Debug.Log("west");
            direction = tempLeft;
            attack = true;
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        ContactPoint contact = other.contacts[0];
        // A contact whose normal points against the travel direction counts as a head-on hit;
        // Unity's Vector2 equality is approximate, so small float error still matches.
        if ((Vector2)(-contact.normal) == direction) {
            collided = true;
            Debug.Log("Collided");
        }
        else {
            // Any other contact while returning ends the attack at the trap's current position,
            // and scanning restarts from there.
            if (collided == true) {
                collided = false;
                attack = false;
            }
        }

    }
}
