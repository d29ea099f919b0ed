/*
 * Casts the wind and ice spells with Z in CustomLevel and checks their effects on a block, water
 * tiles and a Stalfos. Space swaps between the two spells.
 */
using UnityEngine;
using Xunit;

public class SpellTests : Game
{
    [Fact]
    public void WindPushesTheBlockAheadAndEnemiesInTheCone()
    {
        Load("CustomLevel");
        Transform block = Find("Block").transform;
        Transform stalfos = Find("Stalfos").transform;
        Vector3 before = stalfos.position;
        Press(1, KeyCode.Z);
        Assert.NotNull(Find("Wind"));
        // The Stalfos is pushed about 5 units during the casting frame itself.
        Assert.InRange(Vector3.Distance(before, stalfos.position), 4.8f, 5.2f);
        Host.RunFrames(110);
        Assert.InRange(block.position.y, 3.1f, 3.3f);
        // After 110 frames the block has slid along y to about 3.2 while its x stays 8.3.
        Assert.Equal(8.3f, block.position.x);
    }

    [Fact]
    public void SpaceSwapsToIceWhichFreezesWaterInFrontAndHoldsEnemies()
    {
        Load("CustomLevel");
        Spell spell = Player.GetComponent<Spell>();
        Press(1, KeyCode.Space);
        Assert.True(spell.inventory.isIceSpell());
        Transform stalfos = Find("Stalfos").transform;
        Press(1, KeyCode.Z);
        Assert.NotNull(Find("Ice"));
        foreach (GameObject water in FindAll("Water"))
        {
            bool near = water.transform.position.x < 10f;
            // Only water tiles with x below 10 freeze: they take the ice colour's blue value, lose
            // their collider and move to the Ice layer, while farther tiles keep all three
            // unchanged.
            Assert.Equal(near, water.GetComponent<Renderer>().material.color.b == spell.iceColor.b && !water.GetComponent<BoxCollider>().enabled);
            Assert.Equal(near, water.layer == LayerMask.NameToLayer("Ice"));
        }
        Renderer body = stalfos.GetComponent<Renderer>();
        // A held enemy's material is tinted so its red channel matches Color.blue's.
        Assert.Equal(Color.blue.r, body.material.color.r);
        Vector3 held = stalfos.position;
        Host.RunFrames(140);
        Assert.Equal(held, stalfos.position);
        Host.RunFrames(20);
        // The enemy is still held at 140 frames and back to white by 160.
        Assert.Equal(Color.white.r, body.material.color.r);

        spell.inventory.hasIceSpell = false;
        Press(1, KeyCode.Space);
        Assert.True(spell.inventory.isWindSpell());
        // With hasIceSpell cleared, Space goes back to wind and does not give the ice spell back.
        Assert.False(spell.inventory.hasIceSpell);
    }
}
