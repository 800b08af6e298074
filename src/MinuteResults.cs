/*
 * Fills the minute-mode results labels on each enable. The highscore prefix string set on each
 * instance decides whether finalScoreText shows this run's final score or the stored high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinuteResults : MonoBehaviour
{
    public Text scoreText;
    public Text maxComboText;
    public Text finalScoreText;
    public string highscore;

    private void OnEnable()
    {
        scoreText.text = "Score: "+ MinuteMode.score;
        maxComboText.text = "+ Highest Combo: " + ComboCounter.maxCombo;

        // Only the instance with the Final Score prefix adds the highest combo to the score, so a
        // best saved just below includes it. Other instances show the stored minute high score.
        if (highscore == "Final Score: ")
        {
            MinuteMode.score += ComboCounter.maxCombo;
            finalScoreText.text = highscore + MinuteMode.score;
        }
        else
        {
            finalScoreText.text = highscore + SaveLoad.mySaveFile.MINUTE_HIGHSCORE;
        }

        if (MinuteMode.score > MinuteMode.highScore)
        {
            MinuteMode.highScore = MinuteMode.score;
            SaveLoad.mySaveFile.MINUTE_HIGHSCORE = MinuteMode.score;
            SaveLoad.Save();
        }

        Time.timeScale = 1;
        SFXController.instance.bgMusic.pitch = 1;
        SFXController.instance.bgPerc.pitch = 1;
        SFXController.instance.pickupMelody[9].pitch = 1;
    }
}
