using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through its start, as a host does, in a save folder of its own: frames, touches,
/// button clicks and ball contacts. Each test's game must end with no error reported.
/// </summary>
public sealed class TestGame : IDisposable
{
    public string SaveFolder { get; }

    public TestGame(int seed = 1)
    {
        SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveFolder);
        Restart(seed);
    }

    /// <summary>
    /// Starts the program again on the same save folder, as a new run of the host would.
    /// </summary>
    public void Restart(int seed = 1)
    {
        Host.Begin(SaveFolder);
        typeof(GameInstance).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(seed);
        GameStart.BuildScene();
        Wait(0.5f);
    }

    public GameInstance Game { get { return GameInstance.Instance; } }

    public void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    public void Frame()
    {
        Host.Frame(Host.FrameSeconds);
    }

    public static IEnumerable<T> Live<T>() where T : Component
    {
        return Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
    }

    /// <summary>
    /// A button a tap can reach: an open dialog, the last one drawn, covers those beneath it.
    /// </summary>
    public Button Button(string name)
    {
        var dialogs = new[] { "StartShopContents", "ShopContents", "RestoreContents", "ItemGetTutorial", "ExitContents" };
        var top = Host.Objects.LastOrDefault(o => o.activeInHierarchy && dialogs.Contains(o.name));
        return Live<Button>().FirstOrDefault(b => b.name == name && b.interactable && (top == null || Under(b.transform, top.transform)));
    }

    private static bool Under(Transform t, Transform top)
    {
        return t != null && (t == top || Under(t.parent, top));
    }

    public void Click(string name)
    {
        var button = Button(name);
        Assert.True(button != null, "no button " + name + " on screen");
        Host.Click(button);
        Frame();
    }

    public bool Shows(string objectName)
    {
        return Host.Objects.Any(o => o.name == objectName && o.activeInHierarchy);
    }

    public void Touch(float x, float y)
    {
        Host.Press(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f)));
        Frame();
    }

    public void Release()
    {
        Host.Release();
        Frame();
    }

    public void Escape()
    {
        Host.Key(KeyCode.Escape);
        Frame();
    }

    /// <summary>
    /// Title start, then the start shop's start: the first row has dropped and the balls are ready.
    /// </summary>
    public void StartRun()
    {
        Click("Start");
        Click("ShopStart");
        Wait(1f);
    }

    public void Fire(float x, float y)
    {
        Touch(x, y);
        Release();
        Wait(1f);
    }

    public List<Block> Blocks
    {
        get { return Live<Block>().Where(b => b.transform.parent == Game.BlockGroup && b.MeshObject.activeSelf).ToList(); }
    }

    public Block Block(int row, int col)
    {
        return Blocks.FirstOrDefault(b => b.RowIndex == row && b.ColumnIndex == col);
    }

    public List<BallItem> BallItems
    {
        get { return Live<BallItem>().Where(i => i.transform.parent == Game.BlockGroup && i.Collider.enabled).ToList(); }
    }

    /// <summary>
    /// The balls of the hero's ball set (not the shuriken lanes).
    /// </summary>
    public List<Ball> Balls
    {
        get { return Host.Objects.SelectMany(o => o.GetComponents<Ball>()).Where(b => b.transform.parent == Game.BallsController.SingleBallControl.PosObj).ToList(); }
    }

    public List<Ball> Shurikens
    {
        get { return Host.Objects.SelectMany(o => o.GetComponents<Ball>()).Where(b => Game.BallsController.ShurikenControl.shurikenPosObjs.Contains(b.transform.parent)).ToList(); }
    }

    public List<Ball> FlyingBalls
    {
        get { return Balls.Where(b => b.IsFired).ToList(); }
    }

    public Collider2D Wall(string name, int index = 0)
    {
        return GameObject.Find(name).GetComponents<Collider2D>()[index];
    }

    /// <summary>
    /// A contact between a ball and a collider, then a frame.
    /// </summary>
    public bool Hit(Ball ball, Collider2D target)
    {
        bool delivered = Host.Contact(ball.Collider, target);
        Frame();
        return delivered;
    }

    public int Stage { get { return Game.StageManager.GetCurrentStageIndex() + 1; } }

    public void Dispose()
    {
        var errors = Host.Errors.ToList();
        Directory.Delete(SaveFolder, true);
        Assert.Empty(errors);
    }
}
