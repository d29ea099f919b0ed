/*
 * Each frame writes the inventory's bomb count into the Text on the same object, skipping the
 * update while either reference is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component;

    void Start() {
        text_component = GetComponent<Text>();
    }

    void Update()
    {
        if (inventory != null && text_component != null) {
            text_component.text = "Bomb: " + inventory.GetBombs();
        }
    }
}
