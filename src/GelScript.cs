/*
 * Moves the object one grid step at a time in a random up, down, left or right direction. Start
 * picks a first direction. Each Update then slides toward targetPosition while isMoving is set.
 * Whenever the accumulated time passes directionChangeDelay, a new direction and target are
 * chosen. ChooseDirection sets isMoving only when a ray of gridSize length toward the chosen
 * direction hits nothing on wallLayer, so a blocked pick leaves isMoving unchanged.
 */
using UnityEngine;

public class GelScript : MonoBehaviour
{
    // Public Variables
    public float moveSpeed = 3f;
    public float gridSize = 1.5f;
    public LayerMask wallLayer;

    // Private Variables
    private Vector2[] possibleDirections = new Vector2[] { Vector2.up, Vector2.down, Vector2.left, Vector2.right };
    private Vector2 currentDirection;
    private Vector2 targetPosition;
    private bool isMoving = false;
    private float directionChangeDelay = 1f;
    private float timeElapsed = 0f;
    private int playerLayer;
    private int defaultLayer;
    private LayerMask everythingButPlayer;

    void Start()
    {
        ChooseDirection();
        playerLayer = LayerMask.NameToLayer("Player");
        defaultLayer = LayerMask.NameToLayer("Default");
        // Every layer bit is set except those of the Player and Default layers.
        everythingButPlayer = ~(1 << playerLayer | 1 << defaultLayer);
    }

    void Update()
    {
        if (isMoving)
        {
            MoveInCurrentDirection();
        }
        timeElapsed += Time.deltaTime;
        // With the 1 second delay a new target is picked about once per second, even in the middle
        // of a step, because ChooseDirection overwrites targetPosition.
        if (timeElapsed > directionChangeDelay)
        {
            ChooseDirection();
            timeElapsed = 0f;
        }
    }

    // Moves in direction of targetPos until it reaches its destination
    void MoveInCurrentDirection()
    {
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
        // Exact equality can hold because MoveTowards returns the target itself once it lies
        // within one frame's step.
        if ((Vector2)transform.position == targetPosition)
        {
            isMoving = false;
        }
    }
    
    // Chooses a direction and checks for wall collision
    void ChooseDirection()
    {
        currentDirection = possibleDirections[Random.Range(0, possibleDirections.Length)];
        targetPosition = (Vector2)transform.position + currentDirection * gridSize;
        
        if(!Physics.Raycast(transform.position, currentDirection, gridSize, wallLayer)) 
        {
            isMoving = true;
        }
    }
}
