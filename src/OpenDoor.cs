/*
 * Opens a locked door pair when the player collides with this object while holding a key or while
 * GodMode is on. On opening, it spends one key, gives both doors open sprites and trigger
 * colliders, and plays a clip at the camera's position.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    public Inventory inventory;
    public GameObject leftDoor;
    public GameObject rightDoor;
    public Sprite leftDoorSprite;
    public Sprite rightDoorSprite;
    public AudioClip doorClip;

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player") && (inventory.GetKeys() > 0 || HasHealth.GodMode)) 
        {
            // The key is spent in GodMode as well, through AddKey with -1.
            inventory.AddKey(-1);
            leftDoor.GetComponent<SpriteRenderer>().sprite = leftDoorSprite;
            rightDoor.GetComponent<SpriteRenderer>().sprite = rightDoorSprite;
            leftDoor.GetComponent<BoxCollider>().isTrigger = true;
            rightDoor.GetComponent<BoxCollider>().isTrigger = true;
            AudioSource.PlayClipAtPoint(doorClip, Camera.main.transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
