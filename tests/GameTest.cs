using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine with no saved keys, then opens the game as the host does.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    protected static T Script<T>() where T : Component { return Object.FindObjectsOfType<T>(true).First(); }

    protected static GameObject Active(string name) { return GameObject.Find(name); }

    /// <summary>The names of the open panels, in scene order.</summary>
    protected static string Panels()
    {
        return string.Join(" ", Engine.ActiveObjects().Where(g => g.name.StartsWith("panel_")).Select(g => g.name));
    }

    protected static void Escape()
    {
        Engine.Press(KeyCode.Escape);
        Program.Step();
    }

    protected static string Drive(string tag)
    {
        var result = Program.Drive(tag);
        Assert.Contains("drove to", result);
        return result;
    }

    protected static string Scene { get { return SceneManager.GetSceneAt(0).name; } }

    protected static void Click(string button, params object[] args)
    {
        var parts = button.Split('.');
        Assert.StartsWith("clicked", Program.Click(parts[0], parts[1], args));
    }

    /// <summary>Opens the menu, then the level with the vehicle chosen, and dismisses the objective.</summary>
    protected static void Play(int level, int vehicle = 1)
    {
        Program.Start();
        GameManager.instance.vehicleSelected = vehicle;
        Click("LevelSelection.Func_LoadLevel", level);
        Click("GameStates.func_ContinueGame");
    }

    /// <summary>What the game printed while the action ran.</summary>
    protected static string Printed(Action action)
    {
        var before = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(before); }
        return printed.ToString();
    }
}
