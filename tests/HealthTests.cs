using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HealthTests
{
    public HealthTests()
    {
        Host.Reset();
    }

    [Fact]
    public void KeyOneTogglesGodModeAndFillsTheInventory()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<HasHealth>().maxHealth = 3;
        player.AddComponent<CharacterFlash>();
        player.AddComponent<PlayerHealth>();
        Inventory inventory = player.AddComponent<Inventory>();
        GameObject label = new GameObject("Rupees");
        Text text = label.AddComponent<Text>();
        label.AddComponent<RupeeDisplayer>().inventory = inventory;

        Input.Hold(KeyCode.Alpha1);
        Host.RunFrames(3);
        Assert.Equal("Rupees: 999", text.text);
        Assert.True(HasHealth.GodMode);
        Assert.Equal(999, inventory.GetKeys());

        Input.Hold(KeyCode.Alpha1);
        Host.RunFrame();
        Assert.False(HasHealth.GodMode);
        Assert.Equal(999, inventory.GetBombs());
    }
}
