/*
 * Exercises single game classes through the scene that Play launches: the object pool, the JSON
 * save file, level start and screen switching in the menu, soul equipping, and the whole story
 * tutorial. Each test first calls Play.Launch to get fresh statics and a fresh data folder. It
 * then drives the game through direct calls or Play.Run commands, steps frames, and checks scene
 * state and the save file on disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissingClassTests
{
    [Fact]
    public void ObjectPoolReusesPooledCopiesAndKeepsEachOnce()
    {
        Play.Launch(soul: 0);
        ObjectPool pool = ObjectPool.instance;
        // Passing false creates a copy when none is pooled. The copy is active, keeps the bare
        // prefab name and sits at the given position.
        GameObject pulse = pool.GetObjectForType("Pulse", false, new Vector3(1, 2, 0));
        Assert.True(pulse.activeSelf);
        Assert.Equal("Pulse", pulse.name);
        Assert.Equal("(1.00, 2.00, 0.00)", pulse.transform.position.ToString());
        // Passing true only hands out pooled copies, so with nothing pooled the result is null.
        Assert.Null(pool.GetObjectForType("Pulse", true, Vector3.zero));

        // Pooling one copy twice must store it once: one retrieval returns it and the next finds
        // the pool empty.
        pool.PoolObject(pulse);
        pool.PoolObject(pulse);
        Assert.False(pulse.activeSelf);
        Assert.Same(pulse, pool.GetObjectForType("Pulse", true, Vector3.zero));
        Assert.Null(pool.GetObjectForType("Pulse", true, Vector3.zero));

        GameObject other = pool.GetObjectForType("Pulse", false, Vector3.zero);
        Assert.NotSame(pulse, other);
        pool.PoolObject(other);
        // Emptying destroys the pooled copies, but they leave the engine's objects only after a
        // step.
        pool.EmptyObjectPool();
        Engine.Step();
        Assert.DoesNotContain(other, Engine.objects);
        Assert.Null(pool.GetObjectForType("Pulse", true, Vector3.zero));
    }

    [Fact]
    public void SaveLoadMakesANewSaveWithoutOneAndReadsBackWhatItSaved()
    {
        // No soul is passed, so Play writes no save file and the game must create one with no soul
        // selected.
        Play.Launch();
        Assert.True(File.Exists(Path.Combine(Play.data, "save.json")));
        Assert.False(SaveLoad.mySaveFile.SOUL_SELECTED);

        SaveLoad.mySaveFile.COINS = 42;
        SaveLoad.mySaveFile.MINUTE_HIGHSCORE = 9;
        SaveLoad.Save();
        // Clearing the static makes the asserts prove that the values came back from disk.
        SaveLoad.mySaveFile = null;
        SaveLoad.Load();
        Assert.Equal(42, SaveLoad.mySaveFile.COINS);
        Assert.Equal(9, SaveLoad.mySaveFile.MINUTE_HIGHSCORE);
    }

    [Fact]
    public void StartGameRunsOnlyTheChosenLevelAndGoToScreenLeavesOneScreen()
    {
        Play.Launch(soul: 0);
        var menu = Play.Get<MenuNavigation>("Menu");
        var levels = new[] { "StoryMode", "MinuteMode", "EndlessMode", "BonusMode" };
        // Forces the menu state before each start. It then checks that only the named level
        // component is enabled.
        void Start(string mode, string level)
        {
            GameController.state = "menu";
            menu.StartGame(mode);
            Assert.Equal("playing", GameController.state);
            Assert.Equal(mode, GameController.mode);
            Assert.False(Play.Active("Menu"));
            Assert.All(levels, l => Assert.Equal(l == level, Play.Get<Level>(l).enabled));
        }

        Start("tutorial", "StoryMode");
        Assert.True(Play.Active("StoryMeters"));
        Start("minute", "MinuteMode");
        Assert.True(Play.Active("MinuteMeters"));
        // The statics are given stale values first, to show that endless resets its score to 0 and
        // bonus sets walls left to 8.
        EndlessMode.score = 5;
        Start("endless", "EndlessMode");
        Assert.Equal(0, EndlessMode.score);
        BonusLevel.wallsLeft = 0;
        Start("bonus", "BonusMode");
        Assert.Equal(8, BonusLevel.wallsLeft);

        menu.OpenMenu();
        menu.GoToScreen("Endless_Results");
        // Going to a screen must leave exactly that one screen active.
        Assert.Equal(new[] { "Endless_Results" }, menu.screens.Where(s => s.activeSelf).Select(s => s.name));
    }

    [Fact]
    public void EquipSoulSavesTheSoulAndColoursThePlayer()
    {
        Play.Launch();
        Play.Run("set Store index 3", "call Store EquipSoul");

        var save = JsonUtility.FromJson<SaveFile>(File.ReadAllText(Path.Combine(Play.data, "save.json")));
        Assert.True(save.SOUL_SELECTED);
        Assert.Equal(3, save.CURRENT_SELECTED_SOUL);
        Assert.Equal(Play.Get<PlayerAppearanceController>("PlayerAppearanceController").soulColors[3], Play.Get<SpriteRenderer>("Player").color);
    }

    [Fact]
    public void AFullMeterMovesTheStoryOnAndTheLastStageCompletesTheTutorial()
    {
        Play.Launch(soul: 0, tutorialDone: false);
        // Parks the player at (9, 0) with the shield alive, so walls cannot end the run.
        Play.Run("move 9 0");
        Shield.isAlive = true;
        Play.Frames(90);
        Assert.Contains("Black Wall", string.Join(",", Play.Walls()));

        // Three pickups light marker 2. A fourth, plus 150 frames, explodes every black wall and
        // brings rotating walls.
        for (int i = 0; i < 3; i++) Play.TakePickup();
        Assert.True(Play.Active("Full Marker 2"));
        Play.TakePickup();
        Play.Frames(150);
        Assert.All(GameObject.FindGameObjectsWithTag("Wall").Where(w => w.name.StartsWith("Black")), w => Assert.True(w.GetComponent<Wall>().explosion.activeSelf));
        Assert.Contains("Rotating Wall", string.Join(",", Play.Walls()));
        Assert.Equal("playing", GameController.state);

        var seen = new HashSet<string>();
        // Takes pickups until the game returns to the menu, capped at 60 rounds, and records the
        // first word of each wall name. Twelve kinds must appear.
        for (int i = 0; i < 60 && GameController.state != "menu"; i++)
        {
            Play.TakePickup();
            Play.Frames(30);
            seen.UnionWith(Play.Walls().Select(name => name.Split(' ')[0]));
        }
        Assert.Equal(12, seen.Count);
        Assert.Equal("menu", GameController.state);
        Assert.True(Play.Active("Main_Screen"));
        Assert.True(JsonUtility.FromJson<SaveFile>(File.ReadAllText(Path.Combine(Play.data, "save.json"))).TUTORIAL_COMPLETED);

        // A second story run with the shield off: the player dies at (0, 0), and a pickup taken
        // during the death animation must not change the state.
        Play.Run("call Menu StartGame story");
        for (int i = 0; i < 3; i++) Play.TakePickup();
        Play.Run("move 0 0");
        Shield.isAlive = false;
        Play.FramesUntil("deathAnimation");
        Play.TakePickup();
        Assert.Equal("deathAnimation", GameController.state);
        Play.FramesUntil("over");
        Play.Frames(30);
        Assert.True(Play.Active("DeathFade"));
        Assert.Equal(5, Play.Get<Camera>("Camera").orthographicSize);
        Play.FramesUntil("menu");
        Assert.True(Play.Active("Menu"));
        Assert.Equal("StoryMeterReset", Play.Get<Animator>("Empty Marker 0").lastTrigger);
    }
}
