/*
 * Moves an enemy in a straight line at a fixed speed. A coroutine replaces the heading every
 * directionChange seconds with a random normalized vector. Each frame, Move2 casts a short ray
 * along the heading and reverses it when the ray hits wallLayer. Start also sets the linked
 * HasHealth's maxHealth to 1.
 */
using System.Collections;
using UnityEngine;

public class KeeseScript : MonoBehaviour
{
    public HasHealth keeseHealth;
    private float speed = 3f;
    private float decelerate = 1f;
    private float directionChange = 2f; // for how long each path should go
    private Rigidbody rb;
    private float buildSpeed;
    public LayerMask wallLayer;
    private float stallCount;
    private float distanceToCheck = 0.1f;
    private Coroutine directionCoroutine;
    /// <summary>
    /// Starts as the zero vector, so the enemy stays put until the coroutine's first pick, two
    /// seconds in.
    /// </summary>
    private Vector3 movement;

    // Start is called before the first frame update
    void Start()
    {
        keeseHealth = GetComponent<HasHealth>();
        rb = GetComponent<Rigidbody>();
        keeseHealth.maxHealth = 1;
        StartChangeDirection();
    }

    // Update is called once per frame
    void Update()
    {
        
        Move2();
    }

    private void StartChangeDirection()
    {
        directionCoroutine = StartCoroutine(ChangeDirection());
    }

    private IEnumerator ChangeDirection()
    {
        while(true)
        {
          yield return new WaitForSeconds(directionChange);
          float xdir = Random.Range(-1f, 1f);
          float ydir = Random.Range(-1f, 1f);
          // Each component lies between -1 and 1; normalizing makes the speed the same in every
          // direction.
          movement = new Vector3(xdir, ydir, 0f).normalized;
        }
    }

    public bool checkWall(GameObject obj, LayerMask wallLayer, Vector3 movement)
    {
        // The ray is distanceToCheck long, 0.1 units, from the object's position along the
        // heading.
        return Physics.Raycast(obj.transform.position, movement, distanceToCheck, wallLayer);
    }
    
    private void Move2()
    {
        if (checkWall(gameObject, wallLayer, movement))
        {
            // The reversed heading holds until the next pick from the coroutine.
            movement = -movement;
        }
        // Translate without a Space argument moves in the object's local space.
        transform.Translate(movement * speed * Time.deltaTime);
    }

    private void Move()
    {
        Vector2 randomDirection = Random.insideUnitCircle.normalized;
        rb.AddForce(randomDirection * speed, ForceMode.Impulse);
        float delayTime = Random.Range(0.5f, 0.75f);
        if (stallCount >= 20)
        {
            Debug.Log("Start method is executing.");
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                Debug.Log("Stalled");
                delayTime = 5;
                stallCount = 0;
            }
        }
        stallCount++;
        Invoke("Move", delayTime);
    }
}
