/*
 * Sixty-second countdown for minute mode, driven by the static state string. It ticks only while
 * state is started and the game is playing, and it sets state to ended when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    public static string state = "wait"; //"started" "ended"

    public Text timeText;
    [HideInInspector]
    public float time = 60f;
    private float writtenTime = 60f;

    public void Update()
    {
        if (state != "started")
        {
            return;
        }

        if (GameController.state != "playing")
        {
            return;
        }

        if (Mathf.Ceil(time) != writtenTime)
        {
            SetTimeText();
        }

        time -= Time.deltaTime;
        if (time <= 0)
        {
            // Redraws once more at expiry, because Update returns early once state has left
            // started.
            SetTimeText();
            state = "ended";
        }
    }

    public void StartLevel()
    {
        state = "wait";
        time = 60f;
        writtenTime = time;
        SetTimeText();
    }

    public void EndLevel()
    {
        state = "wait";
    }

    public void SetTimeText()
    {
        // Ceil keeps the last second visible until time reaches zero, so 0.3 shows as 1.
        timeText.text = "Time: " + Mathf.Ceil(time).ToString();
    }
}
