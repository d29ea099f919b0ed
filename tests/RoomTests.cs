/*
 * Drives the Dungeon's doors, kill room, push block, teleporter and a door exit by placing the
 * player and reading collider triggers, layers and camera positions.
 */
using UnityEngine;
using Xunit;

public class RoomTests : Game
{
    static bool Open(string door)
    {
        // A door counts as open when its BoxCollider is a trigger, so the player can walk through
        // it.
        return Find(door).GetComponent<BoxCollider>().isTrigger;
    }

    [Fact]
    public void LockedDoorOpensForAKeyOrGodMode()
    {
        Load("Dungeon");
        Inventory inventory = Movement.inventory;
        inventory.keys = 0;
        Put(Player, 39.5f, 10.2f);
        Host.RunFrame();
        Assert.False(Open("Door Left"));
        // Stepping back to y 8 moves the player off the door, so the next approach is a new
        // contact.
        Put(Player, 39.5f, 8f);
        Host.RunFrame();
        inventory.keys = 1;
        Put(Player, 39.5f, 10.2f);
        Host.RunFrame();
        Assert.True(Open("Door Left") && Open("Door Right"));
        // One key opens both doors and is spent.
        Assert.Equal(0, inventory.GetKeys());

        Load("Dungeon");
        HasHealth.GodMode = true;
        Movement.inventory.keys = 0;
        Put(Player, 39.5f, 10.2f);
        Host.RunFrame();
        Assert.True(Open("Door Left") && Open("Door Right"));
        // God mode opens the doors with no keys, and the count still goes down, to -1.
        Assert.Equal(-1, Movement.inventory.GetKeys());
    }

    [Fact]
    public void KillRoomSealsIfLeftBeforeTheBatsDieAndOpensOnceAllSixAreGone()
    {
        Load("Dungeon");
        KillDoor kill = Find("Kill Door").GetComponent<KillDoor>();
        // Two placements one frame apart move the player into the kill room, which seals its door.
        Put(Player, 65f, 5.5f);
        Host.RunFrame();
        Put(Player, 67f, 5.5f);
        Host.RunFrame();
        Assert.False(kill.GetComponent<BoxCollider>().isTrigger);
        // While sealed, the door switches to the Cracked Door layer and the left door shows the
        // cracked sprite.
        Assert.Equal(LayerMask.NameToLayer("Cracked Door"), kill.gameObject.layer);
        Assert.Same(kill.crackedDoor, kill.leftDoor.GetComponent<SpriteRenderer>().sprite);
        foreach (GameObject bat in new[] { kill.bat1, kill.bat2, kill.bat3, kill.bat4, kill.bat5 })
        {
            Object.Destroy(bat);
        }
        Host.RunFrames(2);
        // Five bats gone is not enough; the door stays solid until the sixth is destroyed.
        Assert.False(kill.leftDoor.GetComponent<BoxCollider>().isTrigger);
        Object.Destroy(kill.bat6);
        Host.RunFrames(2);
        Assert.True(kill.leftDoor.GetComponent<BoxCollider>().isTrigger && kill.rightDoor.GetComponent<BoxCollider>().isTrigger);

        Load("Dungeon");
        kill = Find("Kill Door").GetComponent<KillDoor>();
        // Six Keese starting at index 1 are destroyed before entering, so the room finds no bats
        // and does not seal.
        foreach (GameObject bat in FindAll("Keese").GetRange(1, 6))
        {
            Object.Destroy(bat);
        }
        Put(Player, 65f, 5.5f);
        Host.RunFrames(2);
        Put(Player, 67f, 5.5f);
        Host.RunFrame();
        Assert.True(kill.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void PushBlockSlidesAfterSteadyContactThenOpensItsDoor()
    {
        Load("Dungeon");
        Transform block = Find("Push Block").transform;
        Put(Player, 24.3f, 5.5f);
        Host.RunFrames(30);
        // After 30 frames of contact the block has not moved yet.
        Assert.Equal(23.5f, block.position.x);
        Host.RunFrames(100);
        // After 100 more frames the block has slid about one unit left, stays on its row and opens
        // Block Door.
        Assert.InRange(block.position.x, 22.3f, 22.7f);
        Assert.Equal(5.5f, block.position.y);
        Assert.True(Open("Block Door"));
    }

    [Fact]
    public void TeleporterMovesThePlayerAndTheCamera()
    {
        Load("Dungeon");
        Put(Player, 19.5f, 2.5f);
        Host.RunFrame();
        Assert.Equal(new Vector3(86.5f, 2f, 0f), Player.transform.position);
        // Stepping on the teleporter moves the player to (86.5, 2) and the camera to that room in
        // a single frame.
        Assert.Equal(new Vector3(87.5f, 5.5f, -10f), CameraAt);
    }

    [Fact]
    public void DoorExitSlidesTheCameraByItsOffset()
    {
        Load("Dungeon");
        Put(Player, 27.5f, 9f);
        Host.RunFrames(60);
        Assert.Equal(new Vector3(39.5f, 16.5f, -10f), CameraAt);
    }
}
