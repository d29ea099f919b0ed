/*
 * Slides a block after sustained contact and then opens an assigned door. Once a collision has
 * lasted moveTime seconds without an exit, Update records the start position and begins moving
 * along the first contact's normal. Move runs for about one second, after which DoorOpen gives the
 * door its open sprite and a trigger collider.
 */
using UnityEngine;

public class MoveWall : MonoBehaviour
{
    private float moveTime = 0.75f;
    private bool colliding;
    private float collidingTime;
    private Vector3 direction;
    private float moveSpeed = 1f;
    private bool move;
    private Vector3 originalPlace; // set when start moving
    private float translateTime;
    private bool openDoor;
    public Sprite doorSprite;
    public GameObject door;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (colliding)
        {
            // Counts only while contact lasts; OnCollisionExit clears the count, so contact must
            // hold unbroken for the full 0.75 seconds.
            collidingTime += Time.deltaTime;
            if (collidingTime >= moveTime)
            {
                move = true;
                colliding = false;
                originalPlace = transform.position;
            }
        }
        if (move)
        {
            Move();
        }
        if (openDoor)
        {
            DoorOpen();
        }
    }

    private void Move()
    {
        // endPos is rebuilt from the current position, so each frame covers moveSpeed times
        // deltaTime of the direction, about one direction length over the one-second run.
        Vector3 endPos = transform.position + direction;
        transform.position = Vector3.Lerp(transform.position, endPos, moveSpeed * Time.deltaTime);
        if(translateTime >= 1.0f) {
            move = false;
            translateTime = 0f;
            openDoor = true;
        }
        translateTime += Time.deltaTime;
    }

    void OnCollisionEnter(Collision other)
    {
        colliding = true;
        collidingTime = 0;
        // Only the first contact point's normal is kept as the slide direction.
        ContactPoint contact = other.contacts[0];
        direction = contact.normal;
    }

    void OnCollisionExit(Collision other)
    {
        colliding = false;
        collidingTime = 0;
    }

    private void DoorOpen() 
    {
        // Cleared first, so the sprite and collider change happen once per completed slide.
        openDoor = false;
        door.GetComponent<SpriteRenderer>().sprite = doorSprite;
        door.GetComponent<BoxCollider>().isTrigger = true;
    }
}
