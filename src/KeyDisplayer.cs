/*
 * Each frame writes the inventory's key count into the attached Text as "Keys: n", skipping frames
 * where either reference is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component;

    private void Start()
    {
        text_component = GetComponent<Text>();
    }

    private void Update()
    {
        if (inventory != null && text_component != null)
        {
            text_component.text = "Keys: " + inventory.GetKeys().ToString();
        }
    }
}
