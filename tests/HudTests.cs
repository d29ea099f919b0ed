/*
 * Checks the HUD text in the Dungeon scene and the CustomLevel spell display and panel, all driven
 * by the Space key. The Dungeon labels are read in the order Scenes.hud keeps them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : Game
{
    [Fact]
    public void LabelsShowThePlayersStateAndTheSpellDisplayItsSpell()
    {
        Load("Dungeon");
        // The labels show the starting weapon, 3 health, 5 rupees, 1 key and 3 bombs, then the two
        // equipment lines.
        Assert.Equal(new[] { "BOOMERANG", "Health: 3", "Rupees: 5", "Keys: 1", "Bomb: 3", "Sword Equipped (main)\n", "Bow Equipped (alt)" }, Scenes.hud.Select(t => t.text));

        Load("CustomLevel");
        CurrentSpellDisplay display = Find("Spell Display").GetComponent<CurrentSpellDisplay>();
        Assert.Same(display.windImage, display.rawImage.texture);
        Press(1, KeyCode.Space);
        // Space swaps the spell, and the display shows the ice texture in place of the wind
        // texture.
        Assert.Same(display.iceImage, display.rawImage.texture);
    }

    [Fact]
    public void SpaceSlidesThePanelLeftAndBack()
    {
        Load("CustomLevel");
        RectTransform panel = Find("HUD Panel").GetComponent<RectTransform>();
        Press(1, KeyCode.Space);
        Host.RunFrames(80);
        // Eighty frames after a Space press the panel sits at x -272, compared with no decimal
        // places; a second press slides it back to 0.
        Assert.Equal(-272f, panel.anchoredPosition.x, 0);
        Press(1, KeyCode.Space);
        Host.RunFrames(80);
        Assert.Equal(0f, panel.anchoredPosition.x, 0);
    }
}
