/*
 * Moves the boss back and forth between two world x boundaries and plays a sound as its health
 * drops to 2 and to 1, comparing each physics step with the health seen one step earlier. A
 * looping coroutine waits a random delay, then spawns one fireball per prefab. Each fireball gets
 * its own coroutine, which moves it for two seconds and then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AquamentusScript : MonoBehaviour
{
    public float minTimeBetweenShots = 1f;
    public float maxTimeBetweenShots = 5f;
    public float shootForce = 10f;
    public float movementSpeed = 1f;
    public GameObject[] childObjects; // Reference to the fireball prefab
    public float leftBoundary = -5f;
    public float rightBoundary = 5f;
    private bool movingRight = true;

    

    /// <summary>
    /// Entry i is the direction for childObjects[i], so the firing loop needs childObjects to hold
    /// no more than three prefabs.
    /// </summary>
    Vector3[] shootDirections = new Vector3[]
    {
        Vector3.left,
        new Vector3(-1,1,0),
        new Vector3(-1,-1,0)
    };

    public AudioClip bossClip;
    public HasHealth bossHealth;
    /// <summary>
    /// Starts at 0, so if health is already 2 or 1 on the first step, the sound plays once then.
    /// </summary>
    private float lastBossHealth;
    void Start()
    {
        
        StartCoroutine(ShootSimultaneously());
    }

    void FixedUpdate()
    {
        HandleMovement();

        // Sound plays once when health comes to 2 and once when it comes to 1, not on every step.
        if(bossHealth.health == 2 && lastBossHealth != 2)
        {
            AudioSource.PlayClipAtPoint(bossClip, Camera.main.transform.position);

        }
        if(bossHealth.health == 1 && lastBossHealth != 1)
        {
            AudioSource.PlayClipAtPoint(bossClip, Camera.main.transform.position);
        }
        lastBossHealth = bossHealth.health;
    }

    void HandleMovement()
    {
        float movementDirection = movingRight ? movementSpeed : -movementSpeed;
        // Translate moves along the local x axis, but the boundaries are checked on world x. The
        // direction flips only after a boundary is crossed, so the boss can overshoot it by one
        // step.
        transform.Translate(movementDirection * Time.deltaTime, 0, 0);

        if (transform.position.x >= rightBoundary)
        {
            movingRight = false;
        }
        else if (transform.position.x <= leftBoundary)
        {
            movingRight = true;
        }

    }

    IEnumerator ShootSimultaneously()
    {
        while (true)
        {
            float timeBetweenShots = Random.Range(minTimeBetweenShots, maxTimeBetweenShots);
            yield return new WaitForSeconds(timeBetweenShots);

            // Instantiate fireballs in each direction simultaneously
            for (int i = 0; i < childObjects.Length; i++)
            {
                GameObject fireball = Instantiate(childObjects[i], transform.position, new Quaternion(0f, 0f, 0f, 0f));

                Vector3 shootDirection = transform.TransformDirection(shootDirections[i]);

                fireball.transform.rotation = Quaternion.identity;

                fireball.transform.localScale = new Vector3(5f, 5f, 5f);

                StartCoroutine(MoveFireball(fireball, shootDirection));
            }
        }

       
    }

    IEnumerator MoveFireball(GameObject fireball, Vector3 direction)
    {
        float timer = 0f;
        while (timer < 2f) // fireballs disappear after a set time
        {
            // The diagonal directions are not normalized, so with shootForce 10 those fireballs
            // travel about 14.1 units per second against 10 for the straight one.
            fireball.transform.position += direction * shootForce * Time.deltaTime;
            fireball.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
            timer += Time.deltaTime;
            yield return null;
        }

        Destroy(fireball); // Destroy the fireball after a certain time
    }
}
