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
        Press(9, KeyCode.RightArrow);
        Assert.Equal(40.2f, Player.transform.position.x, 4);
    }

    [Fact]
    public void KeyFourLoadsTheCustomLevelWhosePlayerWalks()
    {
        Load("Dungeon");
        Press(2, KeyCode.Alpha4);
        Assert.Equal("CustomLevel", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(7.5f, 7f, 0f), Player.transform.position);
        Press(9, KeyCode.DownArrow);
        Assert.Equal(6.4f, Player.transform.position.y, 4);
    }
}
