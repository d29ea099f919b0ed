/*
 * Checks the door slide and enemy contact in the Dungeon scene through positions, sorting order
 * and health.
 */
using UnityEngine;
using Xunit;

public class PhysicsJobTests : Game
{
    [Fact]
    public void WalkingIntoADoorSlidesTheCameraOneRoom()
    {
        Load("Dungeon");
        Put(Player, 46.6f, 5.5f);
        Press(1, KeyCode.RightArrow);
        // From x 46.6 one Right frame puts the player 2 units on, through the door, and drops the
        // sprite to sorting order -1.
        Assert.Equal(48.6f, Player.transform.position.x, 4);
        Assert.Equal(-1, Movement.sprite.sortingOrder);
        Press(30, KeyCode.RightArrow);
        Assert.Equal(48.6f, Player.transform.position.x, 4);
        Host.RunFrames(30);
        // After 30 locked frames and 30 more, the camera rests on the east room and movement is
        // enabled again.
        Assert.Equal(new Vector3(55.5f, 5.5f, -10f), CameraAt);
        Assert.Equal(2, Movement.sprite.sortingOrder);
        Assert.True(ArrowKeyMovement.playerMove);
    }

    [Fact]
    public void TouchingAnEnemyCostsHalfAHeartOncePerIframe()
    {
        Load("Dungeon");
        HasHealth health = Player.GetComponent<HasHealth>();
        GameObject stalfos = Find("Stalfos");
        Put(Player, 46f, 8f);
        Put(stalfos, 46.5f, 8f);
        Host.RunFrame();
        // One frame of overlap costs half a heart, pushes the player left and hides its sprite.
        Assert.Equal(2.5f, health.health);
        Assert.True(Player.transform.position.x < 46f);
        Assert.False(Movement.sprite.enabled);
        Put(Player, 46f, 8f);
        Put(stalfos, 48f, 8f);
        Host.RunFrame();
        Put(stalfos, 46.5f, 8f);
        Host.RunFrame();
        // Moving the Stalfos away and back within the invulnerability window does no more damage.
        Assert.Equal(2.5f, health.health);

        HasHealth.GodMode = true;
        // The 50 frames let the window run out, so only god mode keeps the next touch from
        // hurting.
        Host.RunFrames(50);
        Put(Player, 46f, 8f);
        Put(stalfos, 46.5f, 8f);
        Host.RunFrame();
        Assert.Equal(2.5f, health.health);
    }
}
