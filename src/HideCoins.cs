/*
 * Swaps the coin counter for a score display during a scored level and back at its end; StartLevel
 * also resets the score label to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideCoins : MonoBehaviour
{
    public GameObject coins;
    public GameObject score;
    public Text scoreText;

    public void StartLevel()
    {
        coins.SetActive(false);
        score.SetActive(true);
        SetScoreText(0);
    }

    public void EndLevel()
    {
        score.SetActive(false);
        coins.SetActive(true);
    }

    public void SetScoreText(int value)
    {
        scoreText.text = "Score: " + value.ToString();
    }
}
