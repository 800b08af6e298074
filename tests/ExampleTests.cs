/*
 * Drives the game through the Play helper's text commands and checks what it prints. In the first
 * test, a first launch stops at the initial screen with no music, and a soul chosen there makes a
 * relaunch over the same data go to the tutorial with music and that soul's colour. The same test
 * then checks that endless mode spawns Danger Walls, that a malformed command answers with the
 * usage text, and that a coin wall shows up once the player is moved onto the red powerup in
 * minute mode. The second test requires every wall spawner to add something on each of twelve
 * calls.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void AFirstLaunchChoosesASoulAndTheNextStartsTheTutorialWithMusic()
    {
        Play.Launch();
        string shown = Play.Run("show");
        Assert.Contains("screens: Initial_Screen", shown);
        Assert.Contains("text Coins: X 0", shown);
        Assert.Contains("mute music 0, sfx 0", shown);
        Assert.True(PlayerPrefs.HasKey("IsTheGameStartedForTheFirstTime"));
        Assert.DoesNotContain("bgMusic", shown);
        // Index 2 is the soul that the relaunch below must find saved as CURRENT_SELECTED_SOUL and
        // shown in the player's colour.
        Play.Run("set Store index 2", "call Store EquipSoul");

        // Passing Play.data relaunches over the folder the first launch wrote to, so the chosen
        // soul carries over.
        Play.Launch(folder: Play.data);
        shown = Play.Run("show");
        Assert.Contains("state playing, mode tutorial", shown);
        Assert.Contains("playing: bgMusic, bgPerc", shown);
        Assert.Contains("\"CURRENT_SELECTED_SOUL\":2", shown);
        Assert.Equal(Play.Get<PlayerAppearanceController>("PlayerAppearanceController").soulColors[2], Play.Get<SpriteRenderer>("Player").color);

        shown = Play.Run("call Menu StartGame endless", "frames 300", "show");
        // The regex also accepts the death animation, because the player is never moved and may
        // already have been hit within the 300 frames.
        Assert.Matches("state (playing|deathAnimation), mode endless", shown);
        Assert.Contains("Danger Wall", string.Join(",", Play.Walls()));
        Assert.StartsWith("commands:", Play.Run("frames x") + Play.Run("move 1"));
        Assert.Matches(@"\nwall Danger Wall \w+ \(", Play.Run("show"));

        Play.Launch(soul: 6);
        Play.Run("call Menu StartGame minute", "move 9 6", "frames 330");
        // Groups 1 and 2 capture the powerup's printed x and y, and the next line feeds them to
        // move so that the player lands on it.
        Match red = Regex.Match(Play.Run("show"), @"\npowerup Powerup_Red \((\S+), (\S+),");
        Play.Run($"move {red.Groups[1]} {red.Groups[2]}", "frames 2");
        Assert.Matches(@"\ncoin wall Coin Wall \w+ \(.*\), coins 5\n", Play.Run("show"));
    }

    [Fact]
    public void EverySpawnerFindsItsPrefabs()
    {
        Play.Launch(soul: 0);
        var spawners = new WallSpawner[]
        {
            new FourWaySpawner(0, 1, "Black Wall"), new FourWaySpawner(0, 1, "Danger Wall"), new TwoWaySpawner(0, 1, "Rotating Wall"),
            new PinkWallSpawner(0, 1, "Pink Wall"), new OrangeWallSpawner(0, 1, "Orange Wall"), new PurpleWallSpawner(0, 1, "Purple Wall"),
            new DoublePurpleWallSpawner(0, 1, "Purple Wall"), new BlizzardWallSpawner(0, 1, "Blizzard Wall"), new RainWallSpawner(0, 1, "Rain Wall"),
            new DiagonalWallSpawner(0, 1, "Diagonal Wall"), new RotatingWallSpawner(0, 1, "Rotating Wall"), new SplitWallSpawner(0, 1, "Split Wall"),
            new ClearWallSpawner(0, 1, "Clear Wall"), new AppearingWallSpawner(0, 1, "Appearing Wall"), new FourWaySpawner(0, 1, "Coin Wall"),
        };
        foreach (WallSpawner spawner in spawners)
        {
            for (int i = 0; i < 12; i++)
            {
                // Each of the twelve calls must strictly raise this total, so a call that spawns
                // nothing fails, with the spawner's type as the message.
                int before = Play.Walls().Length + Play.Count("CoinWall");
                spawner.SpawnWalls();
                Assert.True(Play.Walls().Length + Play.Count("CoinWall") > before, spawner.type);
            }
        }
        var green = new GreenWallSpawner(0, 1, "Green Wall");
        // The green spawner is driven through SpawnSingleWall instead, and twelve calls must leave
        // exactly twelve names starting with Green Wall.
        for (int i = 0; i < 12; i++) green.SpawnSingleWall();
        Assert.Equal(12, Play.Walls().Count(name => name.StartsWith("Green Wall")));
    }
}
