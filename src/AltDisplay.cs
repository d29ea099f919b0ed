/*
 * Shows a fixed bow-equipped label in the attached Text component, and turns the player's bowEquip
 * flag on at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class AltDisplay : MonoBehaviour
{
    public ArrowKeyMovement player;
    private Text text_component;

    void Start()
    {
      text_component = GetComponent<Text>();
      player.bowEquip = true;
      if(player.bowEquip){
        text_component.text = "Bow Equipped (alt)";
      }
    }

    void Update()
    {
      text_component.text = "Bow Equipped (alt)";
    }
}
