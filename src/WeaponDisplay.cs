/*
 * Shows a fixed "Sword Equipped" label in the Text on this object; Start also sets the player's
 * sword and bow flags to true, and Update rewrites the label each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponDisplay : MonoBehaviour
{
    public ArrowKeyMovement player;

    private Text text_component;
    void Start()
    {
        text_component = GetComponent<Text>();
        player.swordEquip = true;
        player.bowEquip = true;
        if (player.swordEquip == true)
        {
            text_component.text = "Sword Equipped (main)\n";
        }
    }

    void Update()
    {
        text_component.text = "Sword Equipped (main)\n";
    }
}
