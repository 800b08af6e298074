/*
 * Tracks the minute-mode combo. Hits arrive through the static comboToAdd, and Update folds them
 * into currentCombo, restarting a two-second window. If the window passes with no new hit, the
 * combo is queued into MinuteMode.scoreToAdd and reset. EndLevel adds any open combo straight to
 * the score. Combos above 2 also bring the next powerup sooner.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboCounter : MonoBehaviour
{
    public static int comboToAdd = 0;
    [HideInInspector]
    public int currentCombo = 0;
    public static int maxCombo;

    public GameObject comboMeter;
    public Image comboVisual;
    public Text comboText;

    float maxComboTime = 2f;
    float comboTimer = 0f;

    public void StartLevel()
    {
        comboToAdd = 0;
        currentCombo = 0;
        comboTimer = 0f;
        maxCombo = 0;
    }

    public void EndLevel()
    {
        comboVisual.gameObject.SetActive(false);
        MinuteMode.score += currentCombo;
        currentCombo = 0;
    }

    public void Update()
    {
        if (GameController.state != "playing")
        {
            return;
        }

        if (comboToAdd > 0)
        {
            IncreaseCombo();
        }

        if (comboTimer < maxComboTime)
        {
            comboTimer += Time.deltaTime;
            SetComboAlpha();
        }
        else
        {
            // After the window runs out, the combo is banked for MinuteMode, which counts it into
            // the score one point per frame.
            MinuteMode.scoreToAdd += currentCombo;
            currentCombo = 0;
            comboVisual.gameObject.SetActive(false);
        }
    }

    public void IncreaseCombo()
    {
        currentCombo += comboToAdd;
        comboToAdd = 0;
        comboTimer = 0f;
        SetComboText();
        if (currentCombo > 2)
        {
            comboVisual.gameObject.SetActive(true);
            // The pull grows with the combo and is capped at 0.15, so each hit takes 0.05 to 0.2
            // seconds off the powerup timer. For example, a combo of 50 gives 0.075 extra, 0.125
            // in all.
            float extraPull = (currentCombo / 100f) * 0.15f;
            if (extraPull > 0.15f)
            {
                extraPull = 0.15f;
            }
            PowerupGenerator.nextPowerupTime -= 0.05f + extraPull;
        }

        if (currentCombo > maxCombo)
        {
            maxCombo = currentCombo;
        }
    }

    public void SetComboAlpha()
    {
        Color temp = Color.white;
        // Alpha fades from 1.2 at a fresh hit to 0.2 when the window ends; for example, at 1
        // second it is 0.7.
        temp.a = 1.2f - comboTimer / maxComboTime;
        comboVisual.color = temp;
    }

    public void SetComboText()
    {
        comboText.text = "COMBO: " + currentCombo;
    }
}
