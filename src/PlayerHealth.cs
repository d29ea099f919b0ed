/*
 * Links the player's HasHealth and Inventory to game flow. When health reports death, it plays the
 * death clip and reloads the active scene. The 1 key toggles the static GodMode flag and, when
 * turning it on, adds 999 bombs, rupees and keys. Touching an enemy-tagged object deals half a
 * point of damage along the contact normal, unless GodMode is on or movement is locked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour 
{
    public HasHealth healthComponent;
    public Inventory inventory;
    public AudioClip link_hit_clip;
    public AudioClip deathClip;

    void Start()
    {
        healthComponent = GetComponent<HasHealth>();
        // Reset here so a scene reload after death starts with GodMode off.
        HasHealth.GodMode = false;
        inventory = GetComponent<Inventory>();
    }

    void Update()
    {
        if (!healthComponent.getAlive())
        {
            AudioSource.PlayClipAtPoint(deathClip, Camera.main.transform.position);
            // Reloading rebuilds the scene from scratch, which resets health and inventory
            // objects.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name); 
        }

        if (!HasHealth.GodMode && Input.GetKeyDown(KeyCode.Alpha1))
        {
            inventory.AddBombs(999);
            inventory.AddRupees(999);
            inventory.AddKey(999);
            HasHealth.GodMode = true;
        }
        else if (HasHealth.GodMode && Input.GetKeyDown(KeyCode.Alpha1))
        {
            HasHealth.GodMode = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!HasHealth.GodMode && ArrowKeyMovement.playerMove && collision.gameObject.CompareTag("enemy"))
        {
            ContactPoint contact = collision.contacts[0];
            // Converting the normal to Vector2 drops its z component before it becomes the
            // knockback direction.
            Vector2 direction = contact.normal;
            healthComponent.AlterHealth(-0.5f, direction);
            AudioSource.PlayClipAtPoint(link_hit_clip, Camera.main.transform.position);
        }
    }
}
