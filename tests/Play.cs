/*
 * Prepares each test and reads the scene back. Launch clears the engine and seeds randomness. It
 * then points the game at a data folder, resets the game's statics and optionally writes a save
 * file before building the scene. The other helpers step frames, find objects by name and read
 * their state. Tests run one at a time because they all share these statics and the engine.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the example's scene on a data folder, with the game's statics set back, and plays commands.
/// </summary>
static class Play
{
    public static string data;

    /// <summary>
    /// A negative soul writes no save file, as on a first launch. Passing a folder reuses an
    /// earlier launch's data to check what was persisted.
    /// </summary>
    public static void Launch(int soul = -1, bool tutorialDone = true, int coins = 0, string folder = null, int width = 1920, int height = 1080)
    {
        Engine.Clear();
        // A fixed seed makes spawns repeat from run to run.
        Random.InitState(7);
        data = folder ?? Directory.CreateTempSubdirectory().FullName;
        Application.persistentDataPath = data;
        Screen.width = width;
        Screen.height = height;
        // Statics outlive a scene, so each is set back before the scene is built.
        GameController.instance = null;
        Wall.player = null;
        GameController.state = "menu";
        GameController.mode = "story";
        Clock.state = "wait";
        Shield.isAlive = false;
        MinuteMode.score = MinuteMode.scoreToAdd = EndlessMode.highScore = ComboCounter.comboToAdd = 0;
        PowerupGenerator.redPowerupsCollected = PowerupGenerator.bluePowerupsCollected = 0;
        if (soul >= 0)
        {
            var save = new SaveFile { SOUL_SELECTED = true, CURRENT_SELECTED_SOUL = soul, TUTORIAL_COMPLETED = tutorialDone, COINS = coins };
            File.WriteAllText(Path.Combine(data, "save.json"), JsonUtility.ToJson(save));
        }
        Scene.Build();
        // One step after building lets the scene's objects start before the test acts.
        Engine.Step();
    }

    /// <summary>Runs commands, one a line, and gives back what they print.</summary>
    public static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(Program.Run));
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step();
    }

    public static void FramesUntil(string state)
    {
        // Steps at most 9000 frames, then fails the test if the state was never reached.
        for (int i = 0; i < 9000 && GameController.state != state; i++) Engine.Step();
        Assert.Equal(state, GameController.state);
    }

    public static T Get<T>(string name)
    {
        return Scene.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }

    public static bool Active(string name)
    {
        return Scene.Find(name).activeInHierarchy;
    }

    public static int Count(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    /// <summary>Brings the pickup to the player once there is one, and lets the player take it.</summary>
    public static void TakePickup()
    {
        GameObject pickup = null;
        // Waits up to 600 frames for an object tagged Powerup and named Pickup.
        for (int i = 0; i < 600 && pickup == null; i++)
        {
            pickup = GameObject.FindGameObjectsWithTag("Powerup").FirstOrDefault(o => o.name == "Pickup");
            if (pickup == null) Engine.Step();
        }
        pickup.transform.position = Scene.Find("Player").transform.position;
        // Two steps after moving it onto the player give the game time to register the pickup.
        Engine.Step();
        Engine.Step();
    }

    /// <summary>The names of the walls on the field.</summary>
    public static string[] Walls()
    {
        Transform holder = Scene.Find("WallHolder").transform;
        // Lists only active children, in child order, so pooled walls are left out.
        return Enumerable.Range(0, holder.childCount).Select(holder.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }
}
