/*
 * Loads the Dungeon scene and checks each enemy script through positions sampled frame by frame.
 * Several enemies are only checked by staying inside the room east of the start room, and Goriya
 * and Stalfos are also stunned by setting CanMove. Aquamentus is checked for a three-fireball
 * volley with its spread and lifetime, for its pacing range, and for one sound once its health
 * drops. The blade trap, Gel's grid stops, Keese's start delay and the WallMaster's carry back to
 * the start room are covered too. The tests share only the static helpers and the Game base, which
 * resets the engine before each test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : Game
{
    /// <summary>
    /// Returns whether an offset is a whole multiple of 1.5; IEEERemainder maps it into [-0.75,
    /// 0.75], so 3.0 gives 0 and passes, while 2.25 gives -0.75 and fails.
    /// </summary>
    static bool OnGrid(float offset)
    {
        return System.Math.Abs(System.Math.IEEERemainder(offset, 1.5)) < 0.001;
    }

    /// <summary>Runs the frames and checks the object stays inside the room east of the start room.</summary>
    static void StaysInEnemyRoom(GameObject enemy, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.RunFrame();
            // The bounds are checked after every frame, not only at the end, so a single frame
            // outside the room fails the test.
            Assert.InRange(enemy.transform.position.x, 48f, 63f);
            Assert.InRange(enemy.transform.position.y, 0.5f, 10.5f);
        }
    }

    /// <summary>Stuns the enemy through its CanMove and checks it holds still for the 2 s stun.</summary>
    static Vector3 StunHoldsStill(GameObject enemy)
    {
        enemy.GetComponent<CanMove>().canMove = true;
        Vector3 held = enemy.transform.position;
        // Only the start and end positions are compared, so this proves the enemy is back where it
        // was after 95 frames, not that it never moved in between.
        Host.RunFrames(95);
        Assert.Equal(held, enemy.transform.position);
        return held;
    }

    [Fact]
    public void AquamentusPacesAndFiresThreeFireballsThatLastTwoSeconds()
    {
        Load("Dungeon");
        Transform boss = Find("Aquamentus").transform;
        float least = 99f, most = 0f;
        List<GameObject> volley = FindAll("Fireball");
        // Waits up to 260 frames for the first volley; the loop stops on the first frame any
        // Fireball exists.
        for (int i = 0; i < 260 && volley.Count == 0; i++)
        {
            Host.RunFrame();
            volley = FindAll("Fireball");
        }
        Assert.Equal(3, volley.Count);
        Vector3[] from = volley.ConvertAll(f => f.transform.position).ToArray();
        Host.RunFrames(10);
        // Every fireball is compared against the first fireball's spawn x, so all three must have
        // moved left within 10 frames.
        Assert.All(volley, f => Assert.True(f.transform.position.x < from[0].x));
        // Each fireball's vertical drift from the first spawn point is rounded to 3 places before
        // taking its sign, so float noise reads as 0; the expected order is straight, up, down.
        Assert.Equal(new[] { 0, 1, -1 }, volley.ConvertAll(f => System.Math.Sign(System.Math.Round(f.transform.position.y - from[0].y, 3))));
        Host.RunFrames(91);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this checks
        // that every fireball is gone 101 frames after it spawned.
        Assert.All(volley, f => Assert.True(f == null));
        for (int i = 0; i < 400; i++)
        {
            Host.RunFrame();
            least = System.Math.Min(least, boss.position.x);
            most = System.Math.Max(most, boss.position.x);
        }
        // Over 400 frames the boss's x must reach about 88 and about 93, so it paces roughly 5
        // units.
        Assert.InRange(least, 87.97f, 88.1f);
        Assert.InRange(most, 92.9f, 93.03f);

        int played = AudioSource.played;
        boss.GetComponent<HasHealth>().health = 1f;
        Host.RunFrames(20);
        // played is a running count, so the test expects exactly one new sound within 20 frames of
        // setting health to 1.
        Assert.Equal(played + 1, AudioSource.played);
    }

    [Fact]
    public void BladeTrapChargesAPlayerInLineAndSlidesHome()
    {
        Load("Dungeon");
        Transform trap = Find("Blade Trap").transform;
        // The player is placed on the trap's row, 4 units to its right, so the trap is in line
        // with it.
        Put(Player, 36.5f, 12.5f);
        Host.RunFrames(5);
        Assert.True(trap.position.x > 33f);
        Host.RunFrames(17);
        Assert.Equal(new Vector3(32.5f, 12.5f, 0f), trap.position);
        // After 22 frames the trap is back at its home x 32.5 and the player has lost half a heart
        // from 3 to 2.5.
        Assert.Equal(2.5f, Movement.hp.health);
        Host.RunFrames(3);
        // The player is still in line, so three frames later the trap has started another charge.
        Assert.True(trap.position.x > 33f);
    }

    [Fact]
    public void GelStepsOnItsGridAndStopsShortOfWalls()
    {
        Load("Dungeon");
        GameObject gel = Find("Gel");
        Vector3 start = new Vector3(59.5f, 3f, 0f), last = start;
        int rests = 0;
        for (int i = 0; i < 600; i++)
        {
            StaysInEnemyRoom(gel, 1);
            Vector3 now = gel.transform.position;
            // A frame counts as a rest when the Gel did not move since the previous frame and is
            // away from its start; every rest must sit on the 1.5-unit grid in both axes.
            if (now == last && now != start)
            {
                rests++;
                Assert.True(OnGrid(now.x - start.x) && OnGrid(now.y - start.y));
            }
            last = now;
        }
        Assert.True(rests > 0);
    }

    [Fact]
    public void GoriyaThrowsItsBoomerangFiveOutAndBackAndIsStunned()
    {
        Load("Dungeon");
        GameObject goriya = Find("Goriya");
        Transform boomerang = goriya.GetComponent<GoriyaScript>().boomerang.transform;
        // Runs up to 360 frames until the boomerang is unparented, which is when it has been
        // thrown.
        for (int i = 0; i < 360 && boomerang.parent != null; i++)
        {
            Host.RunFrame();
        }
        Assert.Null(boomerang.parent);
        Vector3 launch = goriya.transform.position;
        float farthest = 0f;
        // Tracks the largest distance from where the Goriya stood at launch until the boomerang is
        // parented back or 150 frames pass.
        for (int i = 0; i < 150 && boomerang.parent == null; i++)
        {
            Host.RunFrame();
            farthest = System.Math.Max(farthest, Vector3.Distance(boomerang.position, launch));
        }
        Assert.InRange(farthest, 5f, 5.2f);
        Assert.Equal(goriya.transform, boomerang.parent);

        Vector3 held = StunHoldsStill(goriya);
        Host.RunFrames(10);
        // Ten frames after the held check the Goriya has moved again, so the stun ended.
        Assert.NotEqual(held, goriya.transform.position);
    }

    [Fact]
    public void KeeseWaitsThenFliesAndTurnsBackAtWalls()
    {
        Load("Dungeon");
        GameObject keese = FindAll("Keese")[0];
        Vector3 start = keese.transform.position;
        // The Keese must not move at all during its first 90 frames.
        Host.RunFrames(90);
        Assert.Equal(start, keese.transform.position);
        StaysInEnemyRoom(keese, 1000);
        Assert.NotEqual(start, keese.transform.position);
    }

    [Fact]
    public void StalfosWandersInsideTheWallsAndIsStunned()
    {
        Load("Dungeon");
        GameObject stalfos = Find("Stalfos");
        StaysInEnemyRoom(stalfos, 500);
        Vector3 held = StunHoldsStill(stalfos);
        StaysInEnemyRoom(stalfos, 100);
        Assert.NotEqual(held, stalfos.transform.position);
    }

    [Fact]
    public void WallMasterCarriesThePlayerBackToTheStart()
    {
        Load("Dungeon");
        GameObject wallMaster = Find("WallMaster");
        // The camera is moved to the room north of the start room first, so the WallMaster's
        // return can be seen to reset the camera to the start room's view.
        Camera.main.transform.position = new Vector3(39.5f, 16.5f, -10f);
        Put(Player, 44.5f, 13.4f);
        Host.RunFrame();
        // One frame of contact makes the player a child of the WallMaster and turns off the static
        // movement flag.
        Assert.Equal(wallMaster.transform, Player.transform.parent);
        Assert.False(ArrowKeyMovement.playerMove);
        Host.RunFrames(350);
        Assert.Equal(new Vector3(47.5f, 13f, 0f), wallMaster.transform.position);
        Assert.False(wallMaster.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(Player.transform.parent);
        // After 350 frames the player is released at the scene's start position (39.5, 2), and the
        // WallMaster is hidden at (47.5, 13).
        Assert.Equal(new Vector3(39.5f, 2f, 0f), Player.transform.position);
        Assert.Equal(new Vector3(39.5f, 5.5f, -10f), CameraAt);
        Assert.True(ArrowKeyMovement.playerMove);

        // Shooting the bow afterwards checks that the carry left the player's weapons usable: the
        // arrow flies, returns under the player within 80 frames and can be fired again.
        GameObject arrow = ShootArrowRight();
        Host.RunFrames(80);
        Assert.False(arrow.activeSelf);
        Assert.Equal(Player.transform, arrow.transform.parent);
        Press(1, KeyCode.Z);
        Assert.True(arrow.activeSelf);

        Assert.False(wallMaster.GetComponent<SpriteRenderer>().enabled);
        float health = Movement.hp.health;
        // With the WallMaster hidden, standing on its spot neither grabs the player again nor
        // costs health.
        Put(Player, 47.5f, 13f);
        Host.RunFrame();
        Assert.Null(Player.transform.parent);
        Assert.True(ArrowKeyMovement.playerMove);
        Assert.Equal(health, Movement.hp.health);
    }
}
