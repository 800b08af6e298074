using UnityEngine;

public class PlayerAppearanceController : MonoBehaviour
{
    /// <summary>
    /// Red, Blue, Green, Pink, Orange, Grey, Purple, Yellow: the order of GameController's soul keys.
    /// </summary>
    public Color[] soulColors;

    public void ResetPlayerAppearance()
    {
        GameController.instance.player.color = soulColors[SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL];
    }
}
