using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static singletons and static events, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh example scene, with a save folder of its own, after its first frame.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected GameObject player;
    protected PlayerInventory inventory;
    protected PlayerMovement movement;
    protected PlayerStats stats;

    protected SceneTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Restart();
    }

    public void Dispose()
    {
        Host.Clear();
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected Vector2 Position => player.transform.position;

    /// <summary>Ends the scene and starts it again, as the next start of the game does.</summary>
    protected void Restart()
    {
        Host.Clear();
        player = Scene.Build();
        Scene.Run(1);
        inventory = player.GetComponent<PlayerInventory>();
        movement = player.GetComponent<PlayerMovement>();
        stats = player.GetComponent<PlayerStats>();
    }

    protected static void Press(KeyCode key)
    {
        Input.pressed.Add(key);
        Scene.Run(1);
    }

    protected static void Click(int button, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.clicked[button] = true;
        Scene.Run(1);
    }

    /// <summary>Delivers a collision with an object of that tag, as the host does.</summary>
    protected static void Collide(GameObject target, string tag)
    {
        target.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject { tag = tag }.transform));
    }

    protected static StringWriter CaptureLog()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        return log;
    }
}
