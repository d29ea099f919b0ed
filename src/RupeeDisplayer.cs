/*
 * Each frame writes the inventory's rupee count into the attached Text as "Rupees: n", skipping
 * frames where either reference is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour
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
            text_component.text = "Rupees: " + inventory.GetRupees().ToString();
        }
    }
}
