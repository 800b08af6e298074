/*
 * Covers coins and sound settings. Spending saves the remaining coins at once, while the on-screen
 * counter counts down to that number over frames. Mute settings are read back by later launches on
 * the same folder. SavedCoins reads the count from the save file on disk.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SlipTests
{
    static int SavedCoins()
    {
        return JsonUtility.FromJson<SaveFile>(File.ReadAllText(Path.Combine(Play.data, "save.json"))).COINS;
    }

    [Fact]
    public void SpendingSavesTheRestAndTheCounterCountsDownToIt()
    {
        Play.Launch(soul: 0, coins: 500);
        // From 500, spending 100 saves 400 at once. The text still reads 500, drops to 468 after
        // one frame and reaches 400 within 60 more.
        Play.Run("call GameController SetSpentCoins 100");
        Assert.Equal(400, SavedCoins());
        Assert.Equal("X 500", Play.Text("Coins"));
        Play.Frames(1);
        Assert.Equal("X 468", Play.Text("Coins"));
        Play.Frames(60);
        Assert.Equal("X 400", Play.Text("Coins"));

        // A spend of -1 adds a coin, so 400 becomes 401.
        Play.Run("call GameController SetSpentCoins -1", "frames 1");
        Assert.Equal(401, SavedCoins());
        Assert.Equal("X 401", Play.Text("Coins"));
    }

    [Fact]
    public void SoundSettingsAreKeptAcrossLaunchesAndSoundsPlayByID()
    {
        Play.Launch(soul: 0);
        Play.Run("call GameController MuteMusic", "call GameController MuteAllAudio");
        for (int launch = 0; launch < 3; launch++)
        {
            // Each relaunch on the same folder must read back both mutes.
            Play.Launch(soul: 0, folder: Play.data);
            Assert.Contains("mute music 1, sfx 1", Play.Run("show"));
            Assert.True(Play.Get<AudioSource>("bgMusic").mute);
            Assert.True(Play.Get<AudioSource>("sfx 0").mute);
            Assert.True(Play.Active("Music Off"));
        }
        Play.Run("call GameController MuteMusic");
        // Unmuting music alone leaves the sound effects muted.
        Play.Launch(soul: 0, folder: Play.data);
        Assert.False(Play.Get<AudioSource>("bgMusic").mute);
        Assert.True(Play.Get<AudioSource>("buttonSFX 3").mute);

        Play.Run("call GameController PlayAudioByID 1", "call AudioSourcePlayer PlaySource");
        Assert.True(Play.Get<AudioSource>("sfx 1").isPlaying);
        Assert.True(Play.Get<AudioSource>("AudioSourcePlayer").isPlaying);
        Play.Run("call GameController StopAudioByID 1", "call AudioSourcePlayer StopSource");
        Assert.False(Play.Get<AudioSource>("sfx 1").isPlaying);
        Assert.False(Play.Get<AudioSource>("AudioSourcePlayer").isPlaying);
    }
}
