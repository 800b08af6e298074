using UnityEngine;

public class Store : MonoBehaviour
{
    /// <summary>
    /// The soul on show, in the order of GameController's soul keys.
    /// </summary>
    public int index;

    public void EquipSoul()
    {
        SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL = index;
        SaveLoad.mySaveFile.SOUL_SELECTED = true;
        SaveLoad.Save();
        GameController.instance.playerAppearance.ResetPlayerAppearance();
    }
}
