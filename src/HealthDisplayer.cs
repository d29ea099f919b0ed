using UnityEngine;
using UnityEngine.UI;

public class HealthDisplayer : MonoBehaviour
{
    private Text healthUI;
    public HasHealth healthValue;
    // Start is called before the first frame update
    void Start()
    {
        healthUI = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame; healthValue must be assigned in the inspector.
        healthUI.text = "Health: " + healthValue.GetHealth().ToString();
    }
}
