/*
 * Counts down bombTimer seconds after spawning and then explodes once: it plays a sound, damages
 * every collider tagged enemy or Player within radius, and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class Bomb : MonoBehaviour
{
    public float damage = 1;
    public float radius = 1;
    public float bombTimer = 2f;
    public AudioClip bombExplode;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BombCountdown());
    }
    IEnumerator BombCountdown() {
        yield return new WaitForSeconds(bombTimer);
        Explode();
    }
    void Explode() {
        AudioSource.PlayClipAtPoint(bombExplode, Camera.main.transform.position);
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider g in colliders) {
            if (g.CompareTag("enemy") || g.CompareTag("Player")) {
                // Damage is passed as a negative restore, so damage 1 removes one point of health.
                g.GetComponent <HasHealth>().RestoreHealth(-damage);
            }
        }
        Destroy(gameObject);
    }
}
