/*
 * Checks numeric game rules frame by frame: which spawner sides are used, how combos pull the next
 * powerup forward and get banked, and how a freeze eases time scale and pitch. It also covers
 * minute results, explosion order and timing, split timing, soul effects on speed and spawn waits,
 * and growing walls. Each test relaunches, starts a mode with the player parked, and places walls
 * through the pool.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    static Wall Place(string prefab, float x, float y)
    {
        // Takes a pooled or new copy of the prefab at (x, y) and returns its Wall.
        return ObjectPool.instance.GetObjectForType(prefab, false, new Vector3(x, y, 0)).GetComponent<Wall>();
    }

    [Fact]
    public void SpawnersSkipClosedSidesAndAlternateAxes()
    {
        Play.Launch(soul: 0);
        // With the player at (0, 5), only side 0 counts as closed.
        Play.Run("move 0 5");
        var spawner = new FourWaySpawner(0, 1, "Black Wall");
        spawner.DetermineClosestEdges();
        Assert.Equal(new[] { true, false, false, false }, spawner.closedSpawners);
        var sides = new List<int>();
        for (int i = 0; i < 20; i++)
        {
            spawner.SpawnWalls();
            sides.Add(spawner.r);
        }
        Assert.DoesNotContain(0, sides);
        Assert.Contains(1, sides);
        // Sides 0 and 1 give r / 2 = 0, and sides 2 and 3 give 1, so consecutive spawns switch
        // pairs. For example, side 1 must be followed by side 2 or 3.
        for (int i = 1; i < sides.Count; i++) Assert.NotEqual(sides[i - 1] / 2, sides[i] / 2);
    }

    [Fact]
    public void CombosFromThreeOnPullTheNextPowerupAndAreBankedAfterTwoSeconds()
    {
        Play.Launch(soul: 0);
        Play.Run("call Menu StartGame minute", "move 9 6", "frames 1");
        float before = PowerupGenerator.nextPowerupTime;
        // A combo of 2 shows nothing. One more makes 3, which pulls the next powerup earlier and
        // shows the counter.
        ComboCounter.comboToAdd = 2;
        Play.Frames(1);
        Assert.False(Play.Active("Combo Visual"));
        ComboCounter.comboToAdd = 1;
        Play.Frames(1);
        // Expected value: the earlier time minus two frames of 1/60 s and the two fixed amounts,
        // to four decimals.
        Assert.Equal(before - 2 / 60f - 0.05f - 0.0045f, PowerupGenerator.nextPowerupTime, 4);
        Assert.True(Play.Active("Combo Visual"));
        Assert.Equal("COMBO: 3", Play.Text("Combo"));

        // Not banked after 116 frames, but banked by 126: the score gains 3 and the highest combo
        // becomes 3.
        Play.Frames(115);
        Assert.Equal(0, MinuteMode.score);
        Play.Frames(10);
        Assert.Equal(3, MinuteMode.score);
        Assert.Equal(3, ComboCounter.maxCombo);
        Assert.False(Play.Active("Combo Visual"));
    }

    [Fact]
    public void AFreezeEasesTimeDownAndBackUp()
    {
        Play.Launch(soul: 0);
        Play.Run("call Menu StartGame minute", "move 9 6");
        PowerupGenerator.bluePowerupsCollected = 1;
        // A collected count of 1 starts a freeze. After 11 frames, time scale is about 0.5 and
        // percussion pitch about 0.75.
        Play.Frames(11);
        Assert.Equal(0.5f, Time.timeScale, 2);
        Assert.Equal(0.75f, Play.Get<AudioSource>("bgPerc").pitch, 2);
        int frames = 0;
        for (; Time.timeScale < 1 && frames < 2000; frames++) Engine.Step();
        // Time scale must return to 1 within 590 to 640 frames, and every pitch is then back to 1.
        Assert.InRange(frames, 590, 640);
        Play.Frames(1);
        Assert.Equal(1, Play.Get<AudioSource>("bgPerc").pitch);
        Assert.Equal(1, Play.Get<AudioSource>("pickupMelody 9").pitch);
    }

    [Fact]
    public void TheMinuteResultsAddTheHighestComboAndKeepTheBestScore()
    {
        Play.Launch(soul: 0);
        // Each case is score, combo and expected best: 10 + 4 = 14 sets the best, then 3 + 1 = 4
        // leaves it at 14.
        foreach (var (score, combo, best) in new[] { (10, 4, 14), (3, 1, 14) })
        {
            Play.Run("call Menu StartGame minute", "frames 1");
            MinuteMode.score = score;
            ComboCounter.maxCombo = combo;
            GameController.state = "reset";
            Play.Frames(1);
            Assert.Equal("Final Score: " + (score + combo), Play.Text("Final Score"));
            Assert.Equal("High Score: " + best, Play.Text("High Score"));
            Assert.Equal(best, SaveLoad.mySaveFile.MINUTE_HIGHSCORE);
        }
    }

    [Fact]
    public void WallsExplodeOneByOneNearestFirstWithACappedWait()
    {
        Play.Launch(soul: 0);
        Play.Run("call Menu StartGame endless", "move 0 0");
        Wall far = Place("Black Wall Top", 0, -6), near = Place("Black Wall Top", 0, 4), offScreen = Place("Black Wall Top", 0, 30);
        Play.Frames(1);
        GameController.state = "menu";
        // Uses a 2 second cap: the off-screen and nearest walls explode at once, and the far wall
        // waits over 23 frames and explodes by the 25th.
        Play.Get<EndlessMode>("EndlessMode").StartCoroutine("ExplodeWallsOneByOne", 2f);
        Assert.True(offScreen.explosion.activeSelf);
        Assert.True(near.explosion.activeSelf);
        Assert.False(far.explosion.activeSelf);
        Play.Frames(23);
        Assert.False(far.explosion.activeSelf);
        Play.Frames(2);
        Assert.True(far.explosion.activeSelf);
    }

    [Fact]
    public void SplitWallsSplitAfterTheirDistanceLaterWithSoulFour()
    {
        foreach (var (soul, frames) in new[] { (0, 150), (4, 222) })
        {
            Play.Launch(soul: soul);
            Play.Run("call Menu StartGame endless", "move 9 6");
            var outer = ObjectPool.instance.GetObjectForType("Split Wall Top", false, new Vector3(0, 45, 0)).GetComponent<SplitWallOuter>();
            // Checks 3 frames either side of the split: 150 frames with soul 0, 222 with soul 4.
            // Afterwards the outer part stops and the halves end beyond ±3.
            Play.Frames(frames - 3);
            Assert.False(outer.walls[0].active);
            Play.Frames(6);
            Assert.True(outer.walls[0].active && outer.walls[1].active);
            float y = outer.transform.position.y;
            Play.Frames(30);
            Assert.Equal(y, outer.transform.position.y);
            Assert.True(outer.walls[0].transform.position.x > 3 && outer.walls[1].transform.position.x < -3);
        }
    }

    [Fact]
    public void SoulFiveMakesWallsFasterAndHalvesTheWaits()
    {
        foreach (var (soul, speed, spawns) in new[] { (0, 4f, 5), (5, 7f, 10) })
        {
            Play.Launch(soul: soul);
            Play.Run("call Menu StartGame endless", "move 9 6");
            Wall wall = Place("Black Wall Left", -18, -6);
            Play.Frames(300);
            // Over 300 frames the wall should travel 5 × speed: from -18 it ends at 2 at speed 4,
            // or at 17 at speed 7. Danger walls should number 5 or 10, with one more allowed.
            Assert.Equal(-18 + 5 * speed, wall.transform.position.x, 1);
            Assert.InRange(Play.Walls().Count(name => name.StartsWith("Danger")), spawns, spawns + 1);
        }
    }

    [Fact]
    public void GrowingWallsSlowWhileGrowingAndSpeedUpWhileShrinking()
    {
        Play.Launch(soul: 0);
        Play.Run("call Menu StartGame endless", "move 9 6");
        Wall wall = Place("Clear Wall Top", 0, 12.5f);
        Play.Frames(30);
        // After 30 frames the wall has x scale 9.5 and speed 3. Thirty-one frames later it has
        // shrunk to about 8 and sped up to about 4.
        Assert.Equal(9.5f, wall.transform.localScale.x, 1);
        Assert.Equal(3f, wall.speed, 1);
        Assert.InRange(wall.transform.GetChild(2).localScale.y, 28, 29);
        Play.Frames(31);
        Assert.InRange(wall.transform.localScale.x, 7.9f, 8.1f);
        Assert.InRange(wall.speed, 3.9f, 4.1f);
    }
}
