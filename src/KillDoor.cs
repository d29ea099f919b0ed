/*
 * Runs a door pair that seals behind the player and reopens once six assigned objects are gone.
 * Leaving this trigger before the room is cleared moves this object to the Cracked Door layer,
 * shows the cracked sprite and makes its collider solid. Each Update checks whether all six
 * references compare equal to null, as Unity reports for destroyed objects. When they do, it swaps
 * in the open sprites, turns both door colliders into triggers and moves this object to the Frame
 * layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KillDoor : MonoBehaviour
{   
    public GameObject leftDoor;
    public GameObject rightDoor;
    public Sprite leftDoorSprite;
    public Sprite rightDoorSprite;
    public GameObject bat1;
    public GameObject bat2;
    public GameObject bat3;
    public GameObject bat4;
    public GameObject bat5;
    public GameObject bat6;

    int layerIndexCracked;
    int layerIndexFrame;
    public Sprite crackedDoor;
    private bool killed;
    // Start is called before the first frame update
    void Start()
    {   
        layerIndexCracked = LayerMask.NameToLayer("Cracked Door");
        layerIndexFrame = LayerMask.NameToLayer("Frame");
    }

    // Update is called once per frame
    void Update()
    {
        // Once all six are gone, this block runs again every frame and reapplies the same open
        // state.
        if (bat1 == null && bat2 == null && bat3 == null && bat4 == null && bat5 == null && bat6 == null)
        {
            leftDoor.GetComponent<SpriteRenderer>().sprite = leftDoorSprite;
            rightDoor.GetComponent<SpriteRenderer>().sprite = rightDoorSprite;
            leftDoor.GetComponent<BoxCollider>().isTrigger = true;
            rightDoor.GetComponent<BoxCollider>().isTrigger = true;
            killed = true;
            gameObject.layer = layerIndexFrame;
        }
    }

    void OnTriggerExit(Collider other) 
    {   
        Debug.Log("Door Triggered");
        // After killed is set, leaving the trigger no longer reseals the door.
        if (!killed) 
        {
            if (other.gameObject.CompareTag("Player")) {
                Debug.Log("player triggered");
                gameObject.layer = layerIndexCracked;
                leftDoor.GetComponent<SpriteRenderer>().sprite = crackedDoor;
                gameObject.GetComponent<BoxCollider>().isTrigger = false;
            }
        }
    }
}
