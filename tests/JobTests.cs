/*
 * Checks single game systems through the Play helper and direct calls: the short form of the coin
 * counter, backups of spending and of the minute high score to a local HTTP server, a wall arming
 * and then killing, the camera shake and zoom on death, the reset of saved preferences and the
 * progression index, and the effects of buttons, synced animations and continue pickups. Each test
 * starts with a fresh launch, a fixed soul and, where it needs them, a coin total or a screen
 * size.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void CoinsShowInShortFormOnlyInPlayOnTallScreens()
    {
        // 2048x1536 is a 4:3 screen, taller than the 1920x1080 default used by the relaunch below,
        // where the count stays in full.
        Play.Launch(soul: 0, coins: 12345, width: 2048, height: 1536);
        Assert.Equal("X 12345", Play.Text("Coins"));
        // Spending -1 raises 12345 to 12346, which must show as X 12k during play on this screen.
        Play.Run("call Menu StartGame bonus", "call GameController SetSpentCoins -1", "frames 1");
        Assert.Equal("X 12k", Play.Text("Coins"));
        // Spending 10850 leaves 12346 - 10850 = 1496, which must show as X 1.5k after 220 frames.
        Play.Run("call GameController SetSpentCoins 10850", "frames 220");
        Assert.Equal("X 1.5k", Play.Text("Coins"));

        Play.Launch(soul: 0, coins: 12345);
        Play.Run("call Menu StartGame bonus", "call GameController SetSpentCoins -1", "frames 1");
        // On the default screen, the same 12346 stays in full during play.
        Assert.Equal("X 12346", Play.Text("Coins"));
    }

    [Fact]
    public void SpendingAndANewMinuteHighScoreAreBackedUp()
    {
        // Binding to port 0 lets the OS pick a free port; the port is read and the listener
        // stopped so that the backup server can take it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        string file = Path.GetTempFileName();
        HttpListener server = BackupServer.Start(port, file);
        // Reads the latest save that the server wrote to the temp file.
        SaveFile Backup() => JsonUtility.FromJson<SaveFile>(File.ReadAllText(file));

        Play.Launch(soul: 0, coins: 50);
        Play.Run($"set GameController serverUrl http://127.0.0.1:{port}/", "call GameController SetSpentCoins 20");
        // 50 coins minus the 20 spent leaves 30 in the backup.
        Assert.Equal(30, Backup().COINS);
        Play.Run("call Menu StartGame minute");
        // The score and the reset state are set directly, and a single frame must then back up the
        // high score of 7.
        MinuteMode.score = 7;
        GameController.state = "reset";
        Play.Frames(1);
        Assert.Equal(7, Backup().MINUTE_HIGHSCORE);
        server.Stop();
    }

    [Fact]
    public void AWallArmsOnScreenKillsOnTouchAndAfterCrossingGoesBackToThePool()
    {
        Play.Launch(soul: 0);
        Play.Run("call Menu StartGame endless", "move 9 6");
        // Taken from the pool at x -18, left of the screen, the wall must reach about x -16 after
        // 30 frames while still unarmed, and be armed and visible after 30 more.
        Wall passing = ObjectPool.instance.GetObjectForType("Black Wall Left", false, new Vector3(-18, -6, 0)).GetComponent<Wall>();
        Play.Frames(30);
        Assert.False(passing.canKill);
        Assert.Equal(-16, passing.transform.position.x, 1);
        Play.Frames(30);
        Assert.True(passing.canKill && passing.isVisible);
        // Steps at most 1200 frames while the wall stays active; once it is off, it must sit under
        // GameController again.
        for (int i = 0; i < 1200 && passing.gameObject.activeSelf; i++) Engine.Step();
        Assert.Equal("GameController", passing.transform.parent.name);

        // This wall starts on the player's row, since the player was moved to (9, 6), so the run
        // reaches the death animation with the collision confirmed and the wall stopped at about x
        // 8.5.
        Wall killer = ObjectPool.instance.GetObjectForType("Black Wall Left", false, new Vector3(-18, 6, 0)).GetComponent<Wall>();
        Play.FramesUntil("deathAnimation");
        Assert.True(killer.collisionConfirmed);
        Assert.Equal(8.5f, killer.transform.position.x, 0);
    }

    [Fact]
    public void TheCameraShakesZoomsToTheDeadPlayerAndResetsAtTheNextLevel()
    {
        Play.Launch(soul: 0);
        Play.Run("call Menu StartGame endless", "frames 1");
        Transform lens = Scene.Find("Camera").transform, camera = Scene.Find("Main Camera").transform;
        // Right after the start, the shake offsets the lens; 70 frames later the offset must be
        // back to zero.
        Assert.NotEqual(0, lens.localPosition.magnitude);
        Play.Frames(70);
        Assert.Equal(0, lens.localPosition.magnitude);

        Play.Run("move 3 2");
        Play.FramesUntil("over");
        Play.Frames(30);
        // After the death and 30 more frames, the lens has zoomed in to size 5 and the camera's x
        // is between 1 and 3, close to the player at (3, 2).
        Assert.Equal(5, lens.GetComponent<Camera>().orthographicSize);
        Assert.InRange(camera.position.x, 1, 3);
        Play.Run("call Menu StartGame endless");
        // A new level restores size 8 and puts the main camera at (0, 0, -10), compared in the
        // two-decimal form of the Vector3 stub's ToString.
        Assert.Equal(8, lens.GetComponent<Camera>().orthographicSize);
        Assert.Equal("(0.00, 0.00, -10.00)", camera.position.ToString());
    }

    [Fact]
    public void DeletePlayerPrefsStartsAgainAndTheProgressionIndexCycles()
    {
        Play.Launch(soul: 3, coins: 40);
        // Muting first lets the test show that DeletePlayerPrefs also puts the mute key back to 0,
        // along with clearing the save.
        Play.Run("call GameController MuteMusic", "call GameController DeletePlayerPrefs");
        Assert.Equal(0, SaveLoad.mySaveFile.COINS);
        Assert.False(SaveLoad.mySaveFile.SOUL_SELECTED);
        Assert.Equal(0, PlayerPrefs.GetInt(GameController.MUTE_MUSIC));
        Assert.True(Play.Active("Initial_Screen"));

        // Two toggles show 1 and then 0, so the index wraps back to 0 after 1.
        Play.Run("call GameController ToggleLevelProgression");
        Assert.Equal("1", Play.Text("Progressions Index"));
        Play.Run("call GameController ToggleLevelProgression");
        Assert.Equal("0", Play.Text("Progressions Index"));
    }

    [Fact]
    public void ButtonsAnimateSyncedAnimationsPlayAndTheContinueJuiceSpawnsPickups()
    {
        Play.Launch(soul: 0);
        Play.Run("call Button OnPointerDown");
        Assert.Equal("Hold", Play.Get<Animator>("Button").lastTrigger);
        Play.Run("call Button OnPointerUp");
        Assert.Equal("Release", Play.Get<Animator>("Button").lastTrigger);

        Play.Run("call Menu StartGame endless", "call StoryContinueJuice SetPickupQuantity 3", "frames 30");
        Assert.Equal("Shimmer", Play.Get<Animator>("SyncedAnimationClient").lastState);
        // Exactly the three continue pickups that were asked for must be active after 30 frames.
        Assert.Equal(3, Engine.objects.Count(o => o.name == "Pickup_Trail_Continue" && o.activeSelf));
    }
}
