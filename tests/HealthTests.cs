/*
 * Covers health-driven rules in two classes. One builds a player by hand and checks that key 1
 * toggles god mode and fills the inventory shown by the rupee label. The other loads the Dungeon
 * to check that a player killed by an enemy reloads the scene at full health. It also checks that
 * an enemy takes one hit per invulnerability window, is knocked back as far as the wall, and drops
 * its spawn object where it died.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HealthTests : Game
{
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

        // Three held frames of key 1 turn god mode on and set keys, bombs and rupees to 999, which
        // the label shows.
        Input.Hold(KeyCode.Alpha1);
        Host.RunFrames(3);
        Assert.Equal("Rupees: 999", text.text);
        Assert.True(HasHealth.GodMode);
        Assert.Equal(999, inventory.GetKeys());

        Input.Hold(KeyCode.Alpha1);
        Host.RunFrame();
        Assert.False(HasHealth.GodMode);
        // Turning god mode off leaves the 999 bombs in place.
        Assert.Equal(999, inventory.GetBombs());
    }
}

public class DeathTests : Game
{
    [Fact]
    public void PlayerAtZeroHealthReloadsTheScene()
    {
        Load("Dungeon");
        GameObject first = Player;
        // With half a heart left, the Stalfos placed next to the start position makes one touch
        // fatal.
        first.GetComponent<HasHealth>().health = 0.5f;
        Put(Find("Stalfos"), 40f, 2f);
        Host.RunFrames(2);
        // The old player object is destroyed and the Player lookup finds a fresh one with 3 health
        // at the start, showing the scene was reloaded.
        Assert.True(first == null);
        Assert.Equal(3f, Player.GetComponent<HasHealth>().health);
        Assert.Equal(new Vector3(39.5f, 2f, 0f), Player.transform.position);
    }

    [Fact]
    public void EnemyTakesOneHitPerIframeIsKnockedToTheWallAndDropsOnDeath()
    {
        Load("Dungeon");
        HasHealth enemy = Dummy(44.15f, 5.5f);
        enemy.AlterEnemyHealth(-0.5f, Vector3.right);
        // The second hit lands inside the first hit's invulnerability window, so only 0.5 is lost:
        // 2 to 1.5.
        enemy.AlterEnemyHealth(-0.5f, Vector3.right);
        Assert.Equal(1.5f, enemy.health);
        Host.RunFrames(40);
        // Knockback to the right stops at the wall, near x 47, after 40 frames.
        Assert.InRange(enemy.transform.position.x, 46.9f, 47f);
        enemy.RestoreHealth(5f);
        // RestoreHealth caps at maxHealth, so adding 5 to 1.5 gives 2, not 6.5.
        Assert.Equal(2f, enemy.health);

        HasHealth boss = Find("Aquamentus").GetComponent<HasHealth>();
        float x = boss.transform.position.x;
        boss.AlterEnemyHealth(-0.5f, Vector3.right);
        Host.RunFrames(30);
        // The same hit moves the boss less than 0.7 units in 30 frames.
        Assert.InRange(boss.transform.position.x - x, -0.7f, 0.7f);

        // The extra 20 frames let the dummy's invulnerability window run out, so the next hit
        // counts.
        Host.RunFrames(20);
        // The position is saved before the killing hit, and the drop must appear exactly there.
        Vector3 at = enemy.transform.position;
        enemy.AlterEnemyHealth(-2f, Vector3.left);
        Host.RunFrame();
        Assert.True(enemy == null);
        GameObject drop = GameObject.FindGameObjectWithTag("rupee");
        Assert.Equal(at, drop.transform.position);
    }
}
