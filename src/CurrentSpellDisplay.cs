/*
 * Each frame shows the ice or wind picture in the RawImage, checking ice first; with neither spell
 * active, the last texture stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentSpellDisplay : MonoBehaviour
{

    public RawImage rawImage;
    public Texture2D iceImage;
    public Texture2D windImage;
    public Inventory inventory;


    void Update()
    {
        if (inventory.isIceSpell())
        {
            rawImage.texture = iceImage;
        }
        else if (inventory.isWindSpell())
        {
            rawImage.texture = windImage;
        }
    }
}
