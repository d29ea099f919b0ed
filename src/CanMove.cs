using UnityEngine;

public class CanMove : MonoBehaviour
{
    /// <summary>
    /// Plain flag with no logic here; any behaviour depends on whichever script reads it.
    /// </summary>
    public bool canMove;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
