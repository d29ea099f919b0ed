using UnityEngine;
using System.Collections;

public class Spell : MonoBehaviour
{
    public float pushDistance = 2f;
    public Color iceColor = new Color(0.5f, 0.5f, 1f); // Light blue
    public string newLayerName = "Ice";
    public Inventory inventory;

    public float detectionDistance = 2f; // Distance in front of the player to detect
    public Vector3 detectionSize = new Vector3(1f, 1f, 1f); // Size of the detection box
    public LayerMask obstacleLayers; // Layers that will stop the movement

    private ArrowKeyMovement arrowKeyMovement;

    public GameObject windPrefab;
    public GameObject icePrefab;
	
	void Start()
	{
        arrowKeyMovement = GetComponent<ArrowKeyMovement>();
    }
	
	void Update()
	{
        // Z casts whichever spell the inventory reports as current; wind is checked first.
        if (inventory.isWindSpell() && Input.GetKeyDown(KeyCode.Z))
        {
            CastWindSpell();

        }
        else if (inventory.isIceSpell() && Input.GetKeyDown(KeyCode.Z))
        {
            CastIceSpell();
        }

        // Space swaps the current spell only when both are owned, by re-adding the other one
        // through the inventory.
        if (inventory.hasIceSpell && inventory.hasWindSpell && Input.GetKeyDown(KeyCode.Space))
        {
            if (inventory.isWindSpell())
            {
                inventory.AddIceSpell();
            }
            else if (inventory.isIceSpell())
            {
                inventory.AddWindSpell();
            }
        }
	}

    private IEnumerator MoveBlockSmoothly(Rigidbody rb, Vector3 targetPosition, float duration)
    {
        Vector3 initialPosition = rb.position;
        float elapsedTime = 0f;

        // Lerp reaches 1 only after the loop, so the last line snaps the body exactly onto the
        // target.
        while (elapsedTime < duration)
        {
            Vector3 newPosition = Vector3.Lerp(initialPosition, targetPosition, elapsedTime / duration);
            rb.MovePosition(newPosition);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        rb.MovePosition(targetPosition); // Ensure the final position is exactly the target position
    }

    public void CastWindSpell()
    {
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("moveable");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");

        Vector3 direction = arrowKeyMovement.GetDirectionFromFacing();
        Vector3 playerPos = transform.position;

        Quaternion rotation = Quaternion.LookRotation(direction);
        float rotationAngle = rotation.eulerAngles.y; // Get the y-axis rotation from the look direction

        // Adjust for the fact that the sprite needs to be flipped for up direction
        if (direction == Vector3.up)
        {
            rotationAngle += 180;
        }

        Quaternion windRotation = Quaternion.Euler(0, 0, rotationAngle);

        // Instantiate the wind prefab
        Instantiate(windPrefab, transform.position + direction, windRotation);


        foreach (var block in blocks)
        {
            // Calculate the direction from the player to the block
            Vector3 directionToBlock = (block.transform.position - transform.position).normalized;

            // Check if the block is in the pushing direction
            float blockDistance = Vector3.Distance(transform.position, block.transform.position);
            // Dot above 0.9 keeps blocks within roughly 25 degrees of the facing, and at most 2
            // units away.
            if (Vector3.Dot(direction, directionToBlock) > 0.9f && blockDistance <= 2)
            {
                Rigidbody rb = block.GetComponent<Rigidbody>();
                if (rb != null)
                {

                    // Velocity is the unit facing vector, so over 2 seconds a block travels about
                    // 2 units unless stopped.
                    StartCoroutine(SetBlockVelocity(rb, arrowKeyMovement.GetDirectionFromFacing(), 2.0f));
                }
            }
        }

        // Get the LayerMask values from the layer names
        int frameLayer = LayerMask.NameToLayer("Frame");
        int outerWallLayer = LayerMask.NameToLayer("Outer Wall");
        int innerWallLayer = LayerMask.NameToLayer("Inner Wall");
        int lockedDoorLayer = LayerMask.NameToLayer("Locked Door");

        // Combine the LayerMasks using bitwise OR
        int pushObstacleMask = (1 << frameLayer) | (1 << outerWallLayer) | (1 << lockedDoorLayer) | (1 << innerWallLayer);

        foreach (var enemy in enemies)
        {
            Vector3 directionToEnemy = enemy.transform.position - playerPos;
            
            // Check if the enemy is within the cone in front of the player
            if (Vector3.Dot(direction.normalized, directionToEnemy.normalized) > 0.5f && directionToEnemy.magnitude <= 4f)
            {
                // Raycast to check for any collisions in the push direction
                if (Physics.Raycast(enemy.transform.position, directionToEnemy.normalized, out RaycastHit hit, 5f, pushObstacleMask))
                {
                    // Calculate the target position, stopping 0.1 meters from the hit point
                    float moveDistance = hit.distance - 0.1f;
                    enemy.transform.position = enemy.transform.position + (directionToEnemy.normalized * moveDistance);
                }
                else
                {
                    // No collision detected, push it by the full distance
                    enemy.transform.position = enemy.transform.position + (directionToEnemy.normalized * 5f);
                }
            }
        }
    }

    private IEnumerator SetBlockVelocity(Rigidbody rb, Vector3 direction, float duration)
    {
        // Set the Rigidbody velocity to the desired direction
        rb.velocity = direction;

        // Wait for the specified duration
        yield return new WaitForSeconds(duration);

        // Reset the Rigidbody velocity to stop the block
        rb.velocity = Vector3.zero;
    }

    public void CastIceSpell()
    {
        // The box uses transform.forward, while the wind spell uses facing from ArrowKeyMovement,
        // so the two aim independently.
        Collider[] waterTiles = Physics.OverlapBox(transform.position + transform.forward * detectionDistance, detectionSize / 2, transform.rotation, LayerMask.GetMask("Water"));
        Debug.Log(waterTiles.Length);

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        Vector3 playerPos = transform.position;

        // Instantiate the ice prefab at the player's position
        Instantiate(icePrefab, transform.position, Quaternion.identity);

        //Alters Color of tile 
        foreach (var tiles in waterTiles)
        {
            GameObject iceBlock = tiles.gameObject;
            Renderer renderer = iceBlock.GetComponent<Renderer>();
            
            if (renderer != null)
            {
                renderer.material.color = iceColor;
            }
            
            // Disable the BoxCollider
            BoxCollider boxCollider = iceBlock.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                // Without its BoxCollider the frozen tile no longer blocks the player.
                boxCollider.enabled = false;
            }
            
            //Changes layer of tiles for further logic
            iceBlock.layer = LayerMask.NameToLayer(newLayerName);
        }

        //Calls enemys and applies change for freezing while on cooldown
        foreach (var enemy in enemies)
        {
            // Every enemy within 4 units in any direction is frozen, unlike the wind spell's cone.
            if((enemy.transform.position - playerPos).magnitude <= 4f)
            {
                Renderer renderer = enemy.GetComponent<Renderer>();
            
                if (renderer != null)
                {
                    renderer.material.color = Color.blue;
                }
                // Each cast starts a new freeze coroutine; overlapping freezes each pin the enemy
                // to their own saved position.
                StartCoroutine(FreezeEnemyTransform(enemy, renderer));
            }
            
        }
    }

    private IEnumerator FreezeEnemyTransform(GameObject enemy, Renderer renderer)
    {
        Vector3 originalPosition = enemy.transform.position;
        float freezeDuration = 3.0f; // Duration to freeze the enemy
        float elapsedTime = 0.0f;

        // Freeze the enemy's position for the duration
        while (elapsedTime < freezeDuration)
        {
            // Resets position every frame for 3 seconds, overriding the enemy's own movement
            // without disabling it.
            enemy.transform.position = originalPosition;
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        if (renderer != null)
        {
            // Restores white, not the enemy's previous colour.
            renderer.material.color = Color.white;
        }
    }
	
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position + transform.forward * detectionDistance, detectionSize);
    }
}
