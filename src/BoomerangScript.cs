using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.UI;


public class BoomerangScript : MonoBehaviour
{
    public ArrowKeyMovement player;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("boom script");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other) {
        Debug.Log("boomerang collision");
        // Pickups (rupee, bomb, key, heart) do not turn the boomerang back; anything else does.
        if (!other.gameObject.CompareTag("rupee") && !other.gameObject.CompareTag("bomb") && !other.gameObject.CompareTag("key") && !other.gameObject.CompareTag("heart")) {
            player.isBoomerangReturning = true;
        }
        if (other.name == "Keese" || other.name == "Gel") {
            Debug.Log("destroy keese");
            Destroy(other.gameObject);
        }
        else if (other.gameObject.GetComponent<CanMove>() != null) {
            // Any other object with a CanMove component is stunned; a wall only turns it back.
            other.gameObject.GetComponent<CanMove>().canMove = true;
        }
    }
}
