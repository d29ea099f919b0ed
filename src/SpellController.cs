using UnityEngine;

/// <summary>
/// Empty component; Start and Update hold no code.
/// </summary>
public class SpellController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
