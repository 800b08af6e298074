using UnityEngine;

/// <summary>
/// The pickup that scores: it fills the story meter, feeds the minute combo and the endless score.
/// </summary>
public class Pickup : Powerup
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Scores only in play: a touch while dying must not move the level on.
        if (!other.CompareTag("Player") || GameController.state != "playing")
        {
            return;
        }

        if (GameController.mode == "story" || GameController.mode == "tutorial")
        {
            // The pickup after the last marker starts the finale.
            StoryMeters meters = GameController.instance.storyMeters;
            if (meters.fillCount < meters.fullMarkers.Length)
            {
                meters.ShowNextMarker();
            }
            meters.IncreaseCount();
        }
        else if (GameController.mode == "minute")
        {
            ComboCounter.comboToAdd++;
        }
        else if (GameController.mode == "endless")
        {
            EndlessMode.score++;
        }
        ObjectPool.instance.PoolObject(gameObject);
    }
}
