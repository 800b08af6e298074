/*
 * On enable, shows the endless mode's last score and its high score from their static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessResults : MonoBehaviour {

    public Text scoreText;
    public Text highScoreText;

    private void OnEnable()
    {
        scoreText.text = "Score: " + EndlessMode.score;
        highScoreText.text = "High Score: " + EndlessMode.highScore;
    }
}
