/*
 * Plays whole modes through to their results: minute mode with its clock, combo, score, red and
 * blue powerups and a shield that takes a hit, endless mode with pickups, a death, the fade and a
 * saved high score, and the bonus level's eight coin walls. Bring puts a pooled prefab on the
 * player's position and waits two frames for the contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JoinTests
{
    static void Bring(string prefab)
    {
        ObjectPool.instance.GetObjectForType(prefab, false, Scene.Find("Player").transform.position);
        Play.Frames(2);
    }

    [Fact]
    public void TheMinuteModeRunsItsClockCombosPowerupsAndShieldToTheResults()
    {
        Play.Launch(soul: 6);
        Play.Run("call Menu StartGame minute", "move 9 6", "frames 90");
        // 90 frames at 1/60 s each is 1.5 s, so the 60-second clock shows 59.
        Assert.Equal("Time: 59", Play.Text("Time"));
        Assert.Contains("Black Wall", string.Join(",", Play.Walls()));

        Play.TakePickup();
        Assert.Equal("COMBO: 1", Play.Text("Combo"));
        Play.Frames(150);
        Assert.Equal("Score: 1", Play.Text("Score"));

        Bring("Powerup_Red");
        GameObject coinWall = GameObject.FindGameObjectsWithTag("CoinWall").First(c => c.name.StartsWith("Coin Wall"));
        coinWall.transform.position = new Vector3(9, 6, 0);
        Play.Frames(2);
        // The coin wall moved onto the player at (9, 6) must have four coins left active, while
        // the combo stays at 1.
        Assert.Equal(4, coinWall.GetComponent<CoinWall>().coins.Count(c => c.activeSelf));
        Assert.Equal("COMBO: 1", Play.Text("Combo"));
        Bring("Powerup_Blue");
        Play.Frames(20);
        // Once the blue powerup is taken, timeScale must be 0.5, checked to two decimals.
        Assert.Equal(0.5f, Time.timeScale, 2);

        Assert.True(Shield.isAlive);
        // A wall at (9, 9), just above the player, must cost the shield rather than end the run:
        // the state goes through continueWait and back to playing, with the wall's explosion
        // showing.
        Wall wall = ObjectPool.instance.GetObjectForType("Black Wall Top", false, new Vector3(9, 9, 0)).GetComponent<Wall>();
        Play.FramesUntil("continueWait");
        Assert.False(Shield.isAlive);
        Play.FramesUntil("playing");
        Assert.True(wall.explosion.activeSelf);

        Play.FramesUntil("menu");
        Assert.True(Play.Active("Minute_Results"));
        Assert.Equal("Final Score: " + MinuteMode.score, Play.Text("Final Score"));
        Assert.Equal(MinuteMode.score, SaveLoad.mySaveFile.MINUTE_HIGHSCORE);
        Assert.True(MinuteMode.score >= 3);
    }

    [Fact]
    public void PickupsScoreInTheEndlessModeAndADeathGoesThroughTheFadeToTheResults()
    {
        Play.Launch(soul: 6);
        // A live shield must be gone after a single frame in the reset state, before the endless
        // run below.
        Play.Run("call Menu StartGame minute", "frames 10");
        Assert.True(Shield.isAlive);
        GameController.state = "reset";
        Play.Frames(1);
        Assert.False(Shield.isAlive);

        Play.Run("call Menu StartGame endless", "move 9 6");
        Play.TakePickup();
        Play.TakePickup();
        Assert.Equal("Score: 2", Play.Text("Score"));

        Play.Run("move 0 0");
        Play.FramesUntil("deathAnimation");
        Assert.Equal("Death", Play.Get<Animator>("Player").lastTrigger);
        Play.FramesUntil("over");
        Assert.True(Play.Active("DeathFade"));
        Play.FramesUntil("menu");
        Assert.True(Play.Active("Endless_Results"));
        Assert.Equal("High Score: 2", Play.Text("Endless High Score"));

        // A relaunch over the same data folder must keep the endless high score of 2 through a
        // later run.
        Play.Launch(soul: 6, folder: Play.data);
        Play.Run("call Menu StartGame endless", "move 0 0");
        Play.FramesUntil("menu");
        Assert.Equal("High Score: 2", Play.Text("Endless High Score"));
    }

    [Fact]
    public void TheBonusLevelEndsAfterItsEightCoinWalls()
    {
        Play.Launch(soul: 0, coins: 10);
        Play.Run("call Menu StartGame bonus");
        Play.FramesUntil("menu");
        Assert.True(Play.Active("Bonus_Results"));
        Assert.Equal(0, BonusLevel.wallsLeft);
        // Eight coin walls of five coins each make 40 riches appeared, and the coins collected are
        // added to the 10 the save started with.
        Assert.Equal("40 Riches Appeared", Play.Text("Riches Appeared"));
        Assert.Equal(BonusLevel.coinsCollected + " Riches Collected", Play.Text("Riches Collected"));
        Assert.True(BonusLevel.coinsCollected >= 8);
        Assert.Equal(10 + BonusLevel.coinsCollected, SaveLoad.mySaveFile.COINS);
        Assert.Equal(0, Play.Count("CoinWall"));
    }
}
