using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    public float ease_factor = 0.1f;
    private RectTransform rt;
    private bool hidden;
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        ProcessControls();
        Vector2 desired_position = Vector2.zero;
        if(hidden)
        {
            // When hidden, the panel slides 272 px left of its anchor.
            desired_position = new Vector2(-272f, 0f);
        }
        // Moves 10% of the remaining gap each frame at 0.1, so the slide speed depends on frame
        // rate.
        rt.anchoredPosition += (desired_position - rt.anchoredPosition) * ease_factor;
    }

    void ProcessControls()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            hidden = !hidden;
        }
    }
}
