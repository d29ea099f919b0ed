/*
 * Builds a scene by hand with a camera, a player wired to PlayerCustomController, a sword child, a
 * door on the "Door" layer and a wall, then drives it with key presses. The test first checks that
 * a full-health sword swing turns into a throw, and that the sword comes back hidden under the
 * player before a second swing can start. It then checks that walking into the door moves the
 * player past it in one frame and freezes input while the camera slides one room.
 */
using UnityEngine;
using Xunit;

public class CustomControllerTests : Game
{
    [Fact]
    public void SwingEndsThenThePlayerWalksAndSlidesThroughADoor()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        CameraTransition slide = camera.AddComponent<CameraTransition>();
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        PlayerCustomController controller = player.AddComponent<PlayerCustomController>();
        controller.sprite = player.AddComponent<SpriteRenderer>();
        // The controller reads health through this HasHealth; with maxHealth 3 and no damage
        // taken, the player is at full health, which the throw below depends on.
        controller.hp = player.AddComponent<HasHealth>();
        controller.hp.maxHealth = 3;
        controller.doorMask = LayerMask.GetMask("Door");
        controller.sword = new GameObject("Sword");
        controller.sword.AddComponent<BoxCollider>().isTrigger = true;
        // The Sword script gets a back reference to the controller, and the sword starts inactive
        // under the player, so the first X press is what shows it.
        controller.sword.AddComponent<Sword>().player = controller;
        controller.sword.transform.parent = player.transform;
        controller.sword.SetActive(false);
        // The camera slide reads the player's controller, so both must be linked before the first
        // frame runs.
        slide.player = controller;
        GameObject door = new GameObject("Door") { layer = LayerMask.NameToLayer("Door") };
        door.AddComponent<BoxCollider>();
        door.transform.position = new Vector3(2f, 0f, 0f);
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>();
        wall.transform.position = new Vector3(0f, -3f, 0f);
        // One frame lets every component start before any key is held.
        Host.RunFrame();

        Press(1, KeyCode.X);
        Assert.True(controller.sword.activeSelf);
        Assert.True(player.GetComponent<Animator>().GetBool("attack_down"));
        // After 13 more frames the sword has left the player's transform, so it is flying rather
        // than swinging, and the attack animation flag is already cleared.
        Host.RunFrames(13);
        Assert.Null(controller.sword.transform.parent);
        Assert.False(player.GetComponent<Animator>().GetBool("attack_down"));
        Host.RunFrames(10);
        Assert.False(controller.sword.activeSelf);
        // By frame 24 after the press the thrown sword has been hidden and parented back, which
        // lets the next X press start a fresh swing.
        Assert.Equal(player.transform, controller.sword.transform.parent);
        Press(1, KeyCode.X);
        Assert.True(controller.sword.activeSelf);
        Host.RunFrames(23);
        // The 23 frames let the second throw finish; three frames of Right then move the player
        // from 0 to x 0.2.
        Press(3, KeyCode.RightArrow);
        Assert.Equal(0.2f, player.transform.position.x, 4);

        player.transform.position = new Vector3(1.1f, 0f, 0f);
        Press(1, KeyCode.RightArrow);
        // From x 1.1 one Right frame jumps the player 2 units, to 3.1, past the door at x 2, and
        // the sprite drops to sorting order -1 for the slide.
        Assert.Equal(3.1f, player.transform.position.x, 4);
        Assert.Equal(-1, controller.sprite.sortingOrder);
        Press(30, KeyCode.RightArrow);
        // Thirty more frames of Right leave x unchanged because movement is locked during the
        // transition.
        Assert.Equal(3.1f, player.transform.position.x, 4);
        Host.RunFrames(30);
        // The camera ends 16 units right of its start, and the sprite's sorting order is back up
        // at 2.
        Assert.Equal(new Vector3(16f, 0f, -10f), camera.transform.position);
        Assert.Equal(2, controller.sprite.sortingOrder);
    }
}
