using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene in a temporary working folder, runs its first frame, and drives the
/// game through the button table and the engine stand-in's frame loop.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
    private readonly string _previous = Environment.CurrentDirectory;
    private readonly TextWriter _error = Console.Error;
    protected readonly StringWriter Log = new StringWriter();
    protected Scene Scene;
    protected MainController Main => Scene.Controller;

    protected GameTest()
    {
        Environment.CurrentDirectory = _folder;
        Console.SetError(Log);
        Restart();
    }

    public void Dispose()
    {
        Console.SetError(_error);
        Environment.CurrentDirectory = _previous;
        Directory.Delete(_folder, true);
    }

    /// <summary> A fresh scene from a fixed seed, as a new start of the game. </summary>
    protected void Restart(int seed = 1)
    {
        PlayerLoop.Reset();
        UnityEngine.Random.InitState(seed);
        Scene = Scene.Build();
        PlayerLoop.Step();
    }

    protected static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
            PlayerLoop.Step();
    }

    protected void Click(params string[] buttons)
    {
        foreach (var button in buttons)
            Assert.True(Scene.Click(button), button + " was not taken");
    }

    protected void NewGame() => Click("new", "new-yes");

    protected static string Sprite(GameObject target) => target.GetComponent<Image>().sprite.name;

    /// <summary>
    /// Spins, stops the reels at once, and while the last drum still bounces sets the visible
    /// symbols (children 1 to 3) to the given rows, one character a drum; CheckWin then reads them.
    /// </summary>
    protected void Spin(string top, string middle, string bottom)
    {
        Click("spin", "spin");
        Frames(1);
        var rows = new[] { top, middle, bottom };
        for (var drum = 0; drum < 5; drum++)
        for (var row = 0; row < 3; row++)
            Main.Drums[drum].transform.GetChild(row + 1).GetComponent<Image>().sprite =
                Main.AllSprites[rows[row][drum] - '0'];
        Frames(12);
    }

    /// <summary> Rows on which no line pays. </summary>
    protected void SpinWithoutWin() => Spin("03030", "14141", "25252");
}
