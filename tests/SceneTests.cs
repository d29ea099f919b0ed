/*
 * Loads the two scenes and checks starting positions, walking, the run animation flags, and key 4
 * switching to the custom level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : Game
{
    [Fact]
    public void DungeonLoadsAndItsPlayerWalks()
    {
        Load("Dungeon");
        Assert.Equal("Dungeon", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(39.5f, 2f, 0f), Player.transform.position);
        Press(9, KeyCode.RightArrow, KeyCode.UpArrow);
        // With Right and Up held together, only x changes, from 39.5 to 40.2, and only run_right
        // is set.
        Assert.Equal(new Vector3(40.2f, 2f, 0f), Player.transform.position);
        Animator animator = Player.GetComponent<Animator>();
        Assert.True(animator.GetBool("run_right"));
        Assert.False(animator.GetBool("run_up"));
        Press(3, KeyCode.RightArrow, KeyCode.A);
        // With Right and A held, the player moves left, from 40.2 back to 40.
        Assert.Equal(40f, Player.transform.position.x, 4);
        Press(3, KeyCode.S, KeyCode.W);
        // With S and W held, the player moves down and run_down is set.
        Assert.Equal(1.8f, Player.transform.position.y, 4);
        Assert.True(animator.GetBool("run_down"));
    }

    [Fact]
    public void KeyFourLoadsTheCustomLevelWhosePlayerWalks()
    {
        Load("Dungeon");
        // Key 4 replaces the Dungeon with CustomLevel within two frames, with its own player at
        // (7.5, 7).
        Press(2, KeyCode.Alpha4);
        Assert.Equal("CustomLevel", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(7.5f, 7f, 0f), Player.transform.position);
        Press(9, KeyCode.DownArrow);
        Assert.Equal(6.4f, Player.transform.position.y, 4);
    }
}
