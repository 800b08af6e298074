/*
 * Bonus level mode: a four-way spawner sends coin walls while wallsLeft is above zero. Once it
 * reaches zero, the level waits for the tagged coin walls to clear and then ends. On the over
 * state it opens the bonus results screen. The static coin counters are reset at each start and
 * read by that screen.
 */
using UnityEngine;

public class BonusLevel : Level
{
    /// <summary>
    /// Static and shared across instances. StartLevel resets it from startingWallAmount, and
    /// base.Update runs only while it is above zero.
    /// </summary>
    public static int wallsLeft = 8;

    public static int coinsSpawned;
    public static int coinsCollected;

    int startingWallAmount = 8;

    void Start()
    {
        spawners.Add(new FourWaySpawner(0, 0.5f, "Coin Wall"));
    }

    public override void Update()
    {
        if (GameController.state == "playing")
        {
            if (wallsLeft > 0)
            {
                base.Update();
            }
            else
            {
                // With no walls left to spawn, the game ends only after every object tagged
                // CoinWall has left the scene.
                if(GameObject.FindGameObjectsWithTag("CoinWall").Length == 0)
                {
                    GameController.state = "over";
                }
            }
        }
        else if (GameController.state == "over")
        {
            // LoseLevel switches the state to menu, so this branch runs for one frame only.
            LoseLevel();
        }
    }

    public override void StartLevel()
    {
        storyMeters.SetActive(false);
        minuteMeters.SetActive(false);

        base.StartLevel();
        wallsLeft = startingWallAmount;

        coinsSpawned = 0;
        coinsCollected = 0;
    }

    /// <summary>
    /// Empty override, so bonus levels end only through the over state and LoseLevel.
    /// </summary>
    public override void WinLevel()
    {

    }

    public override void LoseLevel()
    {
        base.LoseLevel();
        GameController.instance.menuNavigation.OpenMenu();
        GameController.instance.menuNavigation.GoToScreen("Bonus_Results");
        GameController.state = "menu";
    }
}
