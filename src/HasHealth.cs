/*
 * Holds hit points for enemies and the player, with a shared invulnerability window, knockback and
 * death handling. A damage call within iframe seconds of the last accepted one is ignored.
 * Otherwise the delta is applied, Die runs at zero or below, the sprite flash is triggered and a
 * knockback velocity is stored. Update then slides the object along that velocity for
 * knockbackTime seconds unless a short raycast meets wallLayer. Die marks the object dead and, for
 * any object not named Player, drops a random pickup, plays the death clip and destroys the
 * object.
 */
using System.Collections;
using UnityEngine;

public class HasHealth : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag is shared by every instance in the scene.
    /// </summary>
    public static bool GodMode;
    public float health;
    public float maxHealth;
    private float timeLastHit;
    private Transform characterTransform;
    private float knockbackTimer;
    private bool enemyKnocked;
    private Rigidbody rb;
    public float iframe = 1f;
    public CharacterFlash character;
    private bool alive;
    private float knockbackTime = 0.5f;
    private float knockbackSpeed = 10f;
    private float knockbackDuration = 0.2f;
    private float flashDuration = 0.25f;
    public SpriteRenderer spriteRenderer;

    public GameObject[] spawnObjects;
    public AudioClip enemyDeath;
    private Vector3 knockbackVelocity;
    public LayerMask wallLayer;

    private void Start()
    {
        health = maxHealth;
        // Starting at -1 lets a hit at time 0 through the check: 0 - (-1) = 1, which is not below
        // an iframe of 1.
        timeLastHit = -1;
        characterTransform = transform;
        rb = GetComponent<Rigidbody>();
        character = GetComponent<CharacterFlash>();
        alive = true;
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (enemyKnocked)
        {
            EnemyKnockback();
        }
    }

    public bool getAlive()
    {
        return alive;
    }
    public void AlterEnemyHealth(float delta, Vector3 direction)
    {
        // Example: with a hit accepted at 3.0 and iframe 1, a hit at 3.6 is ignored and a hit at
        // 4.0 is applied.
        if (Time.time - timeLastHit < iframe)
        {
            return;
        }

        // A negative delta deals damage; no lower or upper clamp is applied here.
        health += delta;
        timeLastHit = Time.time;
        
        if (health <= 0)
        {
            Die();
        }
        // Objects named Aquamentus or WallMaster still flash and store a velocity, but never enter
        // the knockback slide.
        if (gameObject.name != "Aquamentus" && gameObject.name != "WallMaster")
        {
            enemyKnocked = true;
        }
        // Normalizing fixes the push strength at knockbackSpeed, 10, whatever the length of the
        // direction; a zero direction gives no push.
        knockbackVelocity = direction.normalized * knockbackSpeed;
        character.flashChar();
    }

    // For player
    public void AlterHealth(float delta, Vector2 direction)
    {
        if (Time.time - timeLastHit < iframe)
        {
            return;
        }

        health += delta;
        timeLastHit = Time.time;
        
        if (health <= 0)
        {
            Die();
        }

        enemyKnocked = true;
        // The 2D direction is widened to a Vector3 with z set to 0.
        knockbackVelocity = new Vector3(direction.normalized.x, direction.normalized.y) * knockbackSpeed;
        character.flashChar();
    }

    public void RestoreHealth(float delta)
    {
        // Example: with health 2.5, maxHealth 3 and a delta of 1, health becomes 3 rather than
        // 3.5.
        if (health + delta >= maxHealth)
        {
            health = maxHealth;
        }
        else
        {
            health += delta;
        }

        if (health <= 0)
        {
            Die();
        }
    }

    private void Knockback(Vector2 direction)
    {
        ArrowKeyMovement.playerMove = false;
        rb.velocity = Vector2.zero;
        rb.AddForce(direction * knockbackSpeed, ForceMode.Impulse);
        StartCoroutine(StopKnockBack(knockbackDuration));
        ArrowKeyMovement.playerMove = true;
    }

    private void EnemyKnockback()
    {
        // A wall within 0.1 units along the velocity makes the frame return before moving or
        // advancing the timer, so the knockback stays pending until the path clears.
        if (Physics.Raycast(transform.position, knockbackVelocity, 0.1f, wallLayer))
        {
            return;
        }
        transform.position += knockbackVelocity * Time.deltaTime;
        // The slide lasts about knockbackTime, 0.5 seconds, at speed 10, so it covers roughly 5
        // units.
        if (knockbackTimer >= knockbackTime)
        {
            knockbackTimer = 0;
            enemyKnocked = false;
        }
        knockbackTimer += Time.deltaTime;
    }

    private IEnumerator StopKnockBack(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        ArrowKeyMovement.playerMove = true;
    }

    public float GetHealth()
    {
        return health;
    }

    private void Die()
    {
        alive = false;
        // The player's object stays in the scene with alive set to false; PlayerHealth polls
        // getAlive to react.
        if (name != "Player")
        {
            SpawnRandomObject();
            AudioSource.PlayClipAtPoint(enemyDeath, Camera.main.transform.position);
            Destroy(gameObject);
        }
    }

    private void SpawnRandomObject()
    {
        // The integer Range excludes its upper bound, so the index is valid whenever the array has
        // at least one entry.
        int i = Random.Range(0, spawnObjects.Length);
        Instantiate(spawnObjects[i], transform.position, Quaternion.identity);
    }

}
