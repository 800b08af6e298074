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
        if (mode == "story" || mode == "tutorial")
        {
            storyMode.StartLevel();
        }
        else if (mode == "minute")
        {
            minuteMode.StartLevel();
        }
        else if (mode == "endless")
        {
            endlessMode.StartLevel();
        }
        else if (mode == "bonus")
        {
            bonusLevel.StartLevel();
        }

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
