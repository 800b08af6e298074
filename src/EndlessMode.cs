/*
 * Endless level mode: a four-way spawner sends danger walls while playing, and the score label is
 * redrawn only when the static score changes. On the over state it shows the death fade and moves
 * the camera. On the reset state it ends the level, stores a new high score in PlayerPrefs and
 * opens the endless results screen.
 */
using UnityEngine;

public class EndlessMode : Level
{
    public static int score = 0;
    public static int highScore;

    public int writtenScore;
    public HideCoins scoreHandler;

    string HIGHSCORE_ENDLESS = "highScoreEndless";

    void Start()
    {
        // The first run stores a zero high score; later runs load the saved value into the static
        // field read by the results screen.
        if (!PlayerPrefs.HasKey(HIGHSCORE_ENDLESS))
        {
            PlayerPrefs.SetInt(HIGHSCORE_ENDLESS, 0);
        }
        else
        {
            highScore = PlayerPrefs.GetInt(HIGHSCORE_ENDLESS);
        }

        spawners.Add(new FourWaySpawner(0, 1f, "Danger Wall"));
    }

    public override void Update()
    {
        if (GameController.state == "playing")
        {          
            base.Update();

            if (writtenScore != score)
            {
                writtenScore = score;
                scoreHandler.SetScoreText(score);
            }
        }
        else if (GameController.state == "over")
        {
            deathFade.SetActive(true);
            CameraController.instance.ActivateLerp();
        }
        else if (GameController.state == "reset")
        {
            LoseLevel();
        }
    }

    public override void StartLevel()
    {
        storyMeters.SetActive(false);
        minuteMeters.SetActive(false);

        base.StartLevel();
        score = 0;
        writtenScore = 0;
        scoreHandler.StartLevel();
    }

    public override void LoseLevel()
    {
        base.LoseLevel();
        RemoveObjects();

        if (score > highScore)
        {
            // Kept for the results screen and stored for the next launch.
            highScore = score;
            PlayerPrefs.SetInt(HIGHSCORE_ENDLESS, score);
        }

        GameController.instance.menuNavigation.OpenMenu();
        GameController.instance.menuNavigation.GoToScreen("Endless_Results");

        // Leaving the reset state stops Update from calling LoseLevel again on the next frame.
        GameController.state = "menu";
        scoreHandler.EndLevel();
    }
}
