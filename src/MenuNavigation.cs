using UnityEngine;

/// <summary>
/// Opens and closes the menu, moves between its screens and starts the levels.
/// </summary>
public class MenuNavigation : MonoBehaviour
{
    public GameObject menu;
    public GameObject[] screens;

    public StoryMode storyMode;
    public MinuteMode minuteMode;
    public EndlessMode endlessMode;
    public BonusLevel bonusLevel;

    public void StartGame(string mode)
    {
        GameController.mode = mode;
        menu.SetActive(false);

        // The tutorial is the story run while it is not completed.
        Level level = null;
        if (mode == "story" || mode == "tutorial")
        {
            level = storyMode;
        }
        else if (mode == "minute")
        {
            level = minuteMode;
        }
        else if (mode == "endless")
        {
            level = endlessMode;
        }
        else if (mode == "bonus")
        {
            level = bonusLevel;
        }

        // Every level acts on the shared state, so only the one being played runs.
        storyMode.enabled = level == storyMode;
        minuteMode.enabled = level == minuteMode;
        endlessMode.enabled = level == endlessMode;
        bonusLevel.enabled = level == bonusLevel;
        level.StartLevel();

        GameController.state = "playing";
    }

    /// <summary>
    /// A screen that is already active stays so, so a results screen's OnEnable runs once a level.
    /// </summary>
    public void GoToScreen(string screenName)
    {
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(screens[i].name == screenName);
        }
    }

    public void OpenMenu()
    {
        menu.SetActive(true);
    }
}
