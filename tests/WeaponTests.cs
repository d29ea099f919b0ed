/*
 * Uses the Dungeon player's sword, boomerang, bow and bomb through key presses, with Dummy enemies
 * as targets, and walks onto the bow pickup. The tests check flight distances, returns to the
 * player, damage, inventory costs and the Space weapon cycle.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Game
{
    [Fact]
    public void SwordFliesAtFullHealthAndOnlySwingsBelowIt()
    {
        Load("Dungeon");
        GameObject sword = Movement.sword;
        Press(1, KeyCode.RightArrow);
        Press(1, KeyCode.X);
        Host.RunFrames(20);
        // At full health the sword leaves the player and flies right, past x 41, within 20 frames,
        // then is hidden and parented back by frame 60.
        Assert.Null(sword.transform.parent);
        Assert.True(sword.transform.position.x > 41f);
        Host.RunFrames(40);
        Assert.False(sword.activeSelf);
        Assert.Equal(Player.transform, sword.transform.parent);

        // Below full health X only swings: the dummy next to the player loses 0.5, and the sword
        // is hidden at the player's position within 13 frames.
        Movement.hp.health = 2;
        HasHealth enemy = Dummy(40.9f, 2f);
        Press(1, KeyCode.X);
        Assert.True(sword.activeSelf);
        Host.RunFrames(13);
        Assert.Equal(1.5f, enemy.health);
        Assert.False(sword.activeSelf);
        Assert.Equal(Player.transform.position, sword.transform.position);
    }

    [Fact]
    public void SpaceCyclesWeaponsAndOffersTheBowOnlyOncePicked()
    {
        Load("Dungeon");
        Press(1, KeyCode.Space);
        Assert.Equal("BOMB", Movement.text.text);
        Press(1, KeyCode.Space);
        Assert.Equal("BOOMERANG", Movement.text.text);
        Press(1, KeyCode.Space);
        Press(1, KeyCode.Space);
        // Without the bow, Space cycles boomerang, bomb, boomerang, so two more presses land on
        // the boomerang again.
        Assert.Equal("BOOMERANG", Movement.text.text);
        Movement.bowPicked = true;
        Press(1, KeyCode.Space);
        Press(1, KeyCode.Space);
        // With the bow picked, the cycle gains a third entry, and the label is trimmed before
        // comparing.
        Assert.Equal("BOW", Movement.text.text.Trim());
        Press(1, KeyCode.Space);
        Assert.Equal("BOOMERANG", Movement.text.text);
    }

    [Fact]
    public void BoomerangGoesFiveOutComesBackAndDestroysKeeseOrStuns()
    {
        Load("Dungeon");
        GameObject boomerang = Movement.boomerang;
        Press(1, KeyCode.RightArrow);
        Press(1, KeyCode.Z);
        float farthest = 0f;
        for (int i = 0; i < 80; i++)
        {
            Host.RunFrame();
            farthest = System.Math.Max(farthest, boomerang.transform.position.x - 39.5f);
        }
        // The farthest point is measured from the player's start x 39.5, so the boomerang travels
        // 5 to 5.2 units before it returns and is hidden under the player.
        Assert.InRange(farthest, 5f, 5.2f);
        Assert.False(boomerang.activeSelf);
        Assert.Equal(Player.transform, boomerang.transform.parent);

        GameObject keese = FindAll("Keese")[0];
        Put(keese, 41.5f, 2f);
        Press(1, KeyCode.Z);
        Host.RunFrames(15);
        // A Keese hit by the boomerang is destroyed.
        Assert.True(keese == null);
        Host.RunFrames(30);
        CanMove stun = Dummy(41.5f, 2f).GetComponent<CanMove>();
        Press(1, KeyCode.Z);
        Host.RunFrames(15);
        // The same hit on the Dummy sets canMove, which is its stun.
        Assert.True(stun.canMove);
    }

    [Fact]
    public void BowSpendsARupeePerArrowAndShootsNoneAtZero()
    {
        Load("Dungeon");
        GameObject arrow = ShootArrowRight();
        // The shot cost one rupee, from the 5 shown on the HUD to 4.
        Assert.Equal(4, Movement.inventory.GetRupees());
        Host.RunFrames(20);
        Assert.True(arrow.transform.position.x > 41f);
        Host.RunFrames(60);
        Assert.False(arrow.activeSelf);
        Assert.Equal(Player.transform, arrow.transform.parent);

        Movement.inventory.rupees = 0;
        Press(1, KeyCode.Z);
        // With no rupees, Z fires no arrow and the count stays at 0.
        Assert.False(arrow.activeSelf);
        Assert.Equal(0, Movement.inventory.GetRupees());
    }

    [Fact]
    public void BombHurtsEnemiesAndPlayerInRangeAfterTwoSecondsAndNeedsOne()
    {
        Load("Dungeon");
        Press(1, KeyCode.Space);
        HasHealth enemy = Dummy(40.5f, 2f);
        Press(1, KeyCode.Z);
        // Space selected the bomb, and placing one takes the stock from 3 to 2.
        Assert.Equal(2, Movement.inventory.GetBombs());
        Assert.Single(FindAll("Bomb"));
        Host.RunFrames(99);
        Assert.Equal(2f, enemy.health);
        Host.RunFrames(2);
        // At 99 frames nothing is hurt; by 101 the blast has cost the dummy and the player one
        // point each, and the bomb is gone.
        Assert.Equal(1f, enemy.health);
        Assert.Equal(2f, Movement.hp.health);
        Assert.Empty(FindAll("Bomb"));

        Movement.inventory.bombs = 0;
        Press(1, KeyCode.Z);
        // With no bombs, Z places none and the count stays at 0.
        Assert.Empty(FindAll("Bomb"));
        Assert.Equal(0, Movement.inventory.GetBombs());
    }

    [Fact]
    public void WalkingOntoTheBowPickupTakesIt()
    {
        Load("Dungeon");
        // Forty frames walking left from the start reach the pickup, which sets bowPicked and
        // removes BowPickup.
        Press(40, KeyCode.LeftArrow);
        Assert.True(Movement.bowPicked);
        Assert.Null(Find("BowPickup"));
    }
}
