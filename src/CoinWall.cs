using UnityEngine;

/// <summary>
/// A row of coins moved by a WallMover. Each time it appears its coins come back; in the bonus level
/// it counts as one of the level's walls.
/// </summary>
public class CoinWall : MonoBehaviour
{
    public GameObject[] coins;

    private void OnEnable()
    {
        for (int i = 0; i < coins.Length; i++)
        {
            coins[i].SetActive(true);
        }

        if (GameController.mode == "bonus")
        {
            BonusLevel.wallsLeft--;
            BonusLevel.coinsSpawned += coins.Length;
        }
    }
}
