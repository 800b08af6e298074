/*
 * On each enable, writes the bonus level's static spawned and collected coin counts into the two
 * results labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusResults : MonoBehaviour {

    public Text spawnedText;
    public Text collectedText;

    private void OnEnable()
    {
        spawnedText.text = BonusLevel.coinsSpawned + " Riches Appeared";
        collectedText.text = BonusLevel.coinsCollected + " Riches Collected";
    }
}
