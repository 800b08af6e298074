/// <summary>
/// The saved progress, written as JSON by SaveLoad.
/// </summary>
[System.Serializable]
public class SaveFile
{
    public int COINS;
    public bool SOUL_SELECTED;
    public int CURRENT_SELECTED_SOUL;
    public bool TUTORIAL_COMPLETED;
    public int MINUTE_HIGHSCORE;
}
