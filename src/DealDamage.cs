/*
 * Applies this object's damage, together with a knockback direction, to anything with HasHealth
 * that enters its trigger.
 */
using UnityEngine;

public class DealDamage : MonoBehaviour
{
    public bool enemy = true;
    public float damage = -0.5f;
    public AudioClip enemyHit;
    void OnTriggerEnter(Collider other)
    {
        HasHealth otherHealth = other.gameObject.GetComponent<HasHealth>();
        if (otherHealth != null) {
            AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position);
            // Knockback is the unit vector from this object toward the one hit, pushing it away.
            Vector3 knockback = -(transform.position - other.transform.position).normalized;
            otherHealth.AlterEnemyHealth(damage, knockback);
        }
    }
}
