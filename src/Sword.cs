using UnityEngine;

public class Sword : MonoBehaviour
{
    public MonoBehaviour player;

    void Start()
    {
    }

    void Update()
    {
       
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("sword collision");
        if (!other.gameObject.CompareTag("rupee")
            && !other.gameObject.CompareTag("bomb")
            && !other.gameObject.CompareTag("key")
            && !other.gameObject.CompareTag("heart"))
        {
            // Any trigger other than a pickup (rupee, bomb, key, heart) ends the ranged sword hit
            // on whichever controller holds the sword.
            if (player is ArrowKeyMovement arrowKeyMovement)
            {
                arrowKeyMovement.rangedSwordHit = false;
            }
            else
            {
                ((PlayerCustomController)player).rangedSwordHit = false;
            }
        }
    }
}
