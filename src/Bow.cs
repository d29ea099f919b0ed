using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.UI;

public class Bow : MonoBehaviour
{
    public ArrowKeyMovement player;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other) {
        Debug.Log("bow collision");
        // The arrow stops on anything except pickups, and ArrowKeyMovement then returns it.
        if (!other.gameObject.CompareTag("rupee") && !other.gameObject.CompareTag("bomb") && !other.gameObject.CompareTag("key") && !other.gameObject.CompareTag("heart")) {
            player.isArrowHit = false;
        }
    }
}
