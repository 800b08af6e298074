/*
 * Central singleton that survives scene loads, loads the save on Awake and holds the global state
 * and mode strings that the levels, clock and UI scripts poll each frame. Start restores the
 * selected soul and starts the tutorial or music, or sends a new player to the initial screen.
 * Coins live in the save file; a purchase is saved at once, but the on-screen total counts down
 * over later frames through spentCoins. The static strings name PlayerPrefs keys shared with other
 * scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    /// <summary>
    /// Set by MakeSingleton; any later copy destroys its own object.
    /// </summary>
    public static GameController instance = null;

    //Game States
    public static string state = "menu";
    public static string mode = "story";

    //Storage Key
    public static string COINS = "Coins";
    public static string REDSOUL = "Red";
    public static string BLUESOUL = "Blue";
    public static string GREENSOUL = "Green";
    public static string PINKSOUL = "Pink";
    public static string ORANGESOUL = "Orange";
    public static string GREYSOUL = "Grey";
    public static string PURPLESOUL = "Purple";
    public static string YELLOWSOUL = "Yellow";
    public static string CURRENT_SELECTED_SOUL = "CurrentSoul";
    public static string TUTORIAL_COMPLETE = "TutorialComplete";
    public static string UNLOCKED_ENDLESS = "unlockedEndless";
    public static string UNLOCKED_MINUTE = "unlockedMinute";

    public static string MUTE_MUSIC = "muteMusic";
    public static string MUTE_SFX = "muteSFX";

    /// <summary>
    /// Cycles from 0 to totalProgressions minus 1 through ToggleLevelProgression.
    /// </summary>
    public static int progressions = 0;

    //Text
    public Text progressionsIndex;

    //References
    public GameObject pickupShimmer;

    public MenuNavigation menuNavigation;
    public SpriteRenderer player;
    public PlayerController playerController;
    public PlayerAppearanceController playerAppearance;
    public Text coinsText;

    public StoryMeters storyMeters;

    public Store store;

    /// <summary>
    /// Coins whose deduction is still being shown; a positive value means coins still to remove
    /// from the displayed total.
    /// </summary>
    private int spentCoins = 0;
    private int totalProgressions = 2;

    //System
    private void Awake()
    {
        // Loading the save here lets Start on this and other objects read SaveLoad.mySaveFile.
        MakeSingleton();
        IsTheGameStartedForTheFirstTime();
    }

    private void Start()
    {
        UpdateCoinsText();
        // Story mode is initialised here, after every Awake has run.
        GameObject.FindGameObjectWithTag("StoryMode").GetComponent<StoryMode>().Init();

        // A selected soul marks a returning player: equip it and skip the initial screen.
        if (SaveLoad.mySaveFile.SOUL_SELECTED)
        {
            store.index = SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL;
            store.EquipSoul();
            if (!SaveLoad.mySaveFile.TUTORIAL_COMPLETED)
            {
                menuNavigation.StartGame("tutorial");
            }

            SFXController.instance.bgMusic.Play();
            SFXController.instance.bgPerc.Play();
        }
        else
        {
            menuNavigation.GoToScreen("Initial_Screen");
        }
    }

    private void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void Update()
    {
        // Each frame moves part of spentCoins into the saved total, so the counter animates.
        // Spending 1200 takes 64 per frame down to 944, then 32 per frame down to 48, then 1 per
        // frame.
        if (spentCoins == 0)
        {
            return;
        }

        if (Mathf.Abs(spentCoins) > 1000)
        {
            if (spentCoins > 0)
            {
                IncreaseCoins(-64);
                spentCoins -= 64;
            }
            else
            {
                IncreaseCoins(64);
                spentCoins += 64;
            }
        }
        else if (Mathf.Abs(spentCoins) > 50)
        {
            if (spentCoins > 0)
            {
                IncreaseCoins(-32);
                spentCoins -= 32;
            }
            else
            {
                IncreaseCoins(32);
                spentCoins += 32;
            }
        }
        else if (Mathf.Abs(spentCoins) > 0)
        {
            if (spentCoins > 0)
            {
                IncreaseCoins(-1);
                spentCoins -= 1;
            }
            else
            {
                IncreaseCoins(1);
                spentCoins += 1;
            }

        }
        else
        {
            if (spentCoins > 0)
            {
                IncreaseCoins(-spentCoins);
            }
            else
            {
                IncreaseCoins(spentCoins);
            }
            spentCoins = 0;
        }

        // Stops the shop sound once the counter has caught up.
        if (spentCoins == 0)
        {
            SFXController.instance.shopSFX[1].Stop();
        }
    }

    //First Time
    public void IsTheGameStartedForTheFirstTime()
    {
        SaveLoad.Load();

        // Default sound flags are written only on the first launch, while the marker key is
        // absent.
        if (!PlayerPrefs.HasKey("IsTheGameStartedForTheFirstTime"))
        {
            PlayerPrefs.SetInt(MUTE_MUSIC, 0);
            PlayerPrefs.SetInt(MUTE_SFX, 0);

            PlayerPrefs.SetInt("IsTheGameStartedForTheFirstTime", 0);
        }
    }

    //Coins
    public void IncreaseCoins(int amount)
    {
        SaveLoad.mySaveFile.COINS += amount;

        UpdateCoinsText();
    }

    public void UpdateCoinsText()
    {
        // The short form is used only outside the menu and when ResizeToScreen.aspectRatio is
        // above 0.65. For example, 12345 shows as 12k and 1500 as 1.5k.
        float number = SaveLoad.mySaveFile.COINS;
        string numberText = number.ToString();

        if (state != "menu" && ResizeToScreen.aspectRatio > 0.65f)
        {
            if (number > 9999)
            {
                numberText = (Mathf.Round(number / 1000)).ToString("F0") + "k";
            }
            else if (number > 999)
            {
                numberText = (number / 1000).ToString("F1") + "k";
            }
        }

        coinsText.text = "X " + numberText;
    }

    //Spent Coins
    public int GetSpentCoins()
    {
        return spentCoins;
    }

    public void SetSpentCoins(int numberOfCoins)
    {
        // The save and the online backup are written with the coins already deducted, then the
        // in-memory total is restored so Update can count it down visibly. For example, spending
        // 100 from 500 saves 400, keeps 500 in memory and sets spentCoins to 100.
        SaveLoad.mySaveFile.COINS -= numberOfCoins;
        SaveLoad.Save();
        OnlineBackup.instance.SaveBackupToServer();
        SaveLoad.mySaveFile.COINS += numberOfCoins;
        spentCoins += numberOfCoins;
    }

    //Testing
    public void DeletePlayerPrefs()
    {
        // Wipes PlayerPrefs and the save file, then reruns the startup steps as on a first launch.
        PlayerPrefs.DeleteAll();
        SaveLoad.CreateNewSaveFile();
        SaveLoad.Load();
        IsTheGameStartedForTheFirstTime();
        Start();
    }

    /// <summary>
    /// Wraps at totalProgressions, so with 2 the index goes 0, 1, 0.
    /// </summary>
    public void ToggleLevelProgression()
    {
        progressions++;

        if (progressions == totalProgressions)
        {
            progressions = 0;
        }

        progressionsIndex.text = progressions.ToString();
    }

}
