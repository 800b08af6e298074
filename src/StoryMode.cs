/*
 * Drives the story through GameController.state. Init fills the fourteen stage spawners, and
 * StartLevel shows the story meters and starts stage 0. Each Update then lets the base Level run
 * the current spawner, advances a stage, or ends the level. Only one spawner is active at a time,
 * and it is replaced whenever the stage changes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The story, and the tutorial while it is not completed: one wall pattern a stage. A full meter
/// explodes the walls and moves to the next stage; the last stage completes the tutorial.
/// </summary>
public class StoryMode : Level
{
    public float explosionWait = 2f;

    private List<WallSpawner> stages = new List<WallSpawner>();
    private int stage;

    /// <summary>
    /// Must run before StartLevel, because StartStage indexes stages, which stays empty until this
    /// fills it; calling it again rebuilds the list rather than adding duplicates.
    /// </summary>
    public void Init()
    {
        stages.Clear();
        stages.Add(new FourWaySpawner(0, 1.3f, "Black Wall"));
        stages.Add(new TwoWaySpawner(0, 2.5f, "Rotating Wall"));
        stages.Add(new GreenWallSpawner(0, 3f, "Green Wall"));
        stages.Add(new PinkWallSpawner(0, 2f, "Pink Wall"));
        stages.Add(new OrangeWallSpawner(0, 2f, "Orange Wall"));
        stages.Add(new PurpleWallSpawner(0, 2f, "Purple Wall"));
        stages.Add(new DoublePurpleWallSpawner(0, 2.5f, "Purple Wall"));
        stages.Add(new BlizzardWallSpawner(0, 0.6f, "Blizzard Wall"));
        stages.Add(new RainWallSpawner(0, 0.8f, "Rain Wall"));
        stages.Add(new DiagonalWallSpawner(0, 1.5f, "Diagonal Wall"));
        stages.Add(new RotatingWallSpawner(0, 2f, "Rotating Wall"));
        stages.Add(new SplitWallSpawner(0, 3f, "Split Wall"));
        stages.Add(new ClearWallSpawner(0, 2f, "Clear Wall"));
        stages.Add(new AppearingWallSpawner(0, 1.5f, "Appearing Wall"));
    }

    public override void Update()
    {
        if (GameController.state == "playing")
        {
            base.Update();
        }
        else if (GameController.state == "startpreexplosion")
        {
            // Set by the meter's last pickup.
            PreExplodeWalls();
            // The explosion coroutine is started with explosionWait, and the stage advance below
            // doesn't wait for it.
            StartCoroutine("ExplodeWallsOneByOne", explosionWait);

            stage++;
            // With fourteen stages, finishing stage 13 makes stage 14, which wins the level
            // instead of starting another stage.
            if (stage < stages.Count)
            {
                StartStage();
                // Going back to playing keeps this branch from running again until the meter fills
                // anew.
                GameController.state = "playing";
            }
            else
            {
                WinLevel();
            }
        }
        else if (GameController.state == "over")
        {
            // Runs again on every frame for as long as the state stays over.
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
        storyMeters.SetActive(true);
        minuteMeters.SetActive(false);
        base.StartLevel();

        stage = 0;
        StartStage();
    }

    void StartStage()
    {
        GameController.instance.storyMeters.Reset();
        spawners.Clear();
        // Only the current stage's spawner runs, and the meter is reset before it starts.
        spawners.Add(stages[stage]);
    }

    public override void WinLevel()
    {
        base.WinLevel();
        RemoveObjects();

        // Finishing the last stage marks the tutorial done and saves it before the menu opens.
        SaveLoad.mySaveFile.TUTORIAL_COMPLETED = true;
        SaveLoad.Save();

        GameController.instance.menuNavigation.OpenMenu();
        GameController.state = "menu";
    }

    public override void LoseLevel()
    {
        base.LoseLevel();
        GameController.instance.storyMeters.AnimateReset();
        RemoveObjects();

        GameController.instance.menuNavigation.OpenMenu();
        // Back to menu so the reset branch stops calling LoseLevel each frame.
        GameController.state = "menu";
    }
}
