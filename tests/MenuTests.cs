using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Job01_GameOpensOnMainMenuWithOneGameManager()
    {
        Program.Start();
        var first = GameManager.instance;
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, first.sound);
        Click("LevelSelection.Func_LoadLevel", 1);
        Click("GameStates.Func_MainMenu");
        Assert.Equal("MainMenu", Scene);
        Assert.Same(first, GameManager.instance);
        Assert.Single(Object.FindObjectsOfType<GameManager>(true));
    }
}
