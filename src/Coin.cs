using UnityEngine;

/// <summary>
/// A coin of a coin wall: touched by the player it goes into the purse.
/// </summary>
public class Coin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        gameObject.SetActive(false);
        GameController.instance.SetSpentCoins(-1);

        if (GameController.mode == "bonus")
        {
            BonusLevel.coinsCollected++;
        }
        else if (GameController.mode == "minute")
        {
            ComboCounter.comboToAdd++;
        }
    }
}
