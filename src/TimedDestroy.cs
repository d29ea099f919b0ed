using UnityEngine;

public class TimedDestroy : MonoBehaviour
{
    public float duration = 3f; // Duration after which the particle system will be destroyed

    void Start()
    {
        // Destroy this object after the delay
        Destroy(gameObject, duration);
    }
}
