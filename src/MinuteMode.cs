/*
 * Timed minute mode built on Level. While the clock runs, the base update spawns black walls and
 * the label follows the static score; after the clock ends, the level waits for all walls to
 * clear. Points queued in scoreToAdd are added one per frame, and any remainder at once on the
 * over state. A continue passes through startContinueWait and continueWait, which reset the camera
 * and player, hold briefly, then explode the walls and resume play. The reset state ends the
 * level, saves a new high score and opens the results screen.
 */
using UnityEngine;

public class MinuteMode : Level
{
    /// <summary>
    /// Static so ComboCounter and the results screen can read it and add to it.
    /// </summary>
    public static int score = 0;
    /// <summary>
    /// Points waiting to enter score, drained one per frame while playing so the label counts up.
    /// </summary>
    public static int scoreToAdd = 0;

    public static int highScore;

    [HideInInspector]
    public int writtenScore;
    public HideCoins scoreHandler;
    public Clock clock;
    public ComboCounter comboCounter;
    public PowerupGenerator powerupGenerator;
    public Shield shield;
    public GameObject shieldContinue;
    /// <summary>
    /// Seconds the continue holds before play resumes.
    /// </summary>
    public float continueWait;
    private float continueTime;

    string HIGHSCORE_MINUTE = "highScoreMinute";

    void Start()
    {
        // Loaded from the save file, which LoseLevel and MinuteResults write back to.
        highScore = SaveLoad.mySaveFile.MINUTE_HIGHSCORE;

        spawners.Add(new FourWaySpawner(0, 1.3f, "Black Wall"));
    }

    public override void Update()
    {
        if (GameController.state == "playing")
        {
            if (Clock.state == "started")
            {
                base.Update();

                if (writtenScore != score)
                {
                    writtenScore = score;
                    scoreHandler.SetScoreText(score);
                }
            }
            else if (Clock.state == "ended")
            {
                // Once the clock has ended, the game ends only after no object tagged Wall is left
                // in the scene.
                if (GameObject.FindGameObjectsWithTag("Wall").Length == 0)
                {
                    GameController.state = "over";
                }
            }

            // One point per frame, so a combo of 12 banked by ComboCounter takes 12 frames to
            // show.
            if (scoreToAdd > 0)
            {
                score++;
                scoreToAdd--;
            }
        }
        else if (GameController.state == "deathAnimation")
        {
            // Undoes any freeze slow-down so the death animation and camera move run at normal
            // speed; the percussion is silenced and the main music brought back.
            Time.timeScale = 1;
            SFXController.instance.bgMusic.pitch = 1;
            SFXController.instance.bgPerc.pitch = 1;
            SFXController.instance.pickupMelody[9].pitch = 1;
            CameraController.instance.ActivateLerp();
            SFXController.instance.bgPerc.volume = 0;
            SFXController.instance.bgMusic.volume = 1;
        }
        else if (GameController.state == "over")
        {
            // Flushes the rest of the queue at once so the results see the full score.
            if (scoreToAdd > 0)
            {
                score += scoreToAdd;
                scoreToAdd = 0;
            }

            deathFade.SetActive(true);
        }
        else if (GameController.state == "reset")
        {
            LoseLevel();
        }
        else if (GameController.state == "startContinueWait")
        {
            // Runs for one frame only, because the state moves to continueWait below, so these
            // resets and the teleport trigger happen once.
            CameraController.instance.Reset();

            // A shield that is still up is dropped, and shieldContinue is shown for the wait
            // instead.
            if (Shield.isAlive)
            {
                shield.DeactivateShield();
                shieldContinue.SetActive(true);
            }

            GameController.instance.playerAppearance.ResetPlayerAppearance();
            SFXController.instance.buttonSFX[5].Play();
            GameController.instance.playerController.anim.SetTrigger("Teleport");
            GameController.state = "continueWait";
            continueTime = Time.time + continueWait;
        }
        else if(GameController.state == "continueWait")
        {
            if (Time.time > continueTime)
            {
                shieldContinue.SetActive(false);
                GameController.state = "playing";
                // Play resumes with the walls exploded, two sounds and a Pulse effect at the
                // player's position.
                ExplodeWalls();

                SFXController.instance.wallsSFX[0].Play();
                SFXController.instance.shopSFX[5].Play();
                ObjectPool.instance.GetObjectForType("Pulse", false, GameController.instance.playerController.transform.position);
            }
        }
    }

    public override void StartLevel()
    {
        storyMeters.SetActive(false);
        minuteMeters.SetActive(true);
        base.StartLevel();

        // Minute mode plays the percussion track and silences the main music; the deathAnimation
        // state swaps them back.
        SFXController.instance.bgPerc.volume = 1;
        SFXController.instance.bgMusic.volume = 0;

        score = 0;
        writtenScore = 0;
        scoreHandler.StartLevel();
        // clock.StartLevel sets the clock state to wait, so setting it to started has to come
        // after this call.
        clock.StartLevel();
        // The clock runs from the start of play.
        Clock.state = "started";
        comboCounter.StartLevel();
        powerupGenerator.StartGame();
        // Clears any slow-down left by a freeze in the previous run.
        Time.timeScale = 1;
        SFXController.instance.bgMusic.pitch = 1;
        SFXController.instance.bgPerc.pitch = 1;
        SFXController.instance.pickupMelody[9].pitch = 1;

        // The selected soul changes the start: index 6 begins with the shield up, and index 1 with
        // a red powerup already placed.
        if (SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL == 6)
        {
            shield.ActivateShield();
        }
        else
        {
            shield.DeactivateShield();
        }

        shieldContinue.SetActive(false);

        if (SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL == 1)
        {            
            ObjectPool.instance.GetObjectForType("Powerup_Red", false, Vector3.zero).GetComponent<Powerup>().MovePosition();
        }
    }

    public override void LoseLevel()
    {
        base.LoseLevel();
        comboCounter.EndLevel();
        RemoveObjects();
        // The shield ends with the level, so walls can kill in the next one.
        shield.DeactivateShield();

        // A new best is written to the save file and backed up online at once.
        if (score > highScore)
        {
            highScore = score;
            SaveLoad.mySaveFile.MINUTE_HIGHSCORE = score;
            SaveLoad.Save();
            OnlineBackup.instance.SaveBackupToServer();
        }

        GameController.instance.menuNavigation.OpenMenu();
        GameController.instance.menuNavigation.GoToScreen("Minute_Results");
        // Leaving the reset state stops Update from calling LoseLevel again.
        GameController.state = "menu";
        scoreHandler.EndLevel();
        clock.EndLevel();

        Time.timeScale = 1;
        SFXController.instance.bgMusic.pitch = 1;
        SFXController.instance.bgPerc.pitch = 1;
        SFXController.instance.pickupMelody[9].pitch = 1;
    }
}
