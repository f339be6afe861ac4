/*
 * Shows a menu button for one game mode and difficulty as locked or unlocked. On press it opens
 * that mode's instructions or its gameplay, depending on a per-mode "HasPlayed" flag in
 * PlayerPrefs. InstructionsScreenScript sets that same flag when play starts outside a daily run.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGameButtonScript : MonoBehaviour
{
    public Button thisButton;
    public GameObject lockedStuff;
    public GameObject unlockedStuff;
    public IconAnimScipt icon;
    public Text highscoreText;

    /// <summary>
    /// Cast to GameMode on press, so it must hold a valid enum value.
    /// </summary>
    public int gameMode = 0;
    public int difficulty = 0;
    public CanvasGroup buttonVisuals;

    public bool isActive = false;

    public void SetButtonActive(bool active)
    {
        if (active)
        {
            isActive = active;
            thisButton.enabled = true;
            lockedStuff.SetActive(false);
            unlockedStuff.SetActive(true);
            highscoreText.text = ProgressScript.instance.GetHighScore(gameMode, difficulty).ToString();
            buttonVisuals.alpha = 1;
            icon.StartAnim();
        }
        else
        {
            isActive = active;
            // Disabling the Button component stops presses, and the high score text keeps its last
            // value while locked.
            thisButton.enabled = false;
            lockedStuff.SetActive(true);
            unlockedStuff.SetActive(false);
            buttonVisuals.alpha = 0.3f;
            icon.StopAnim();
        }
    }

    /// <summary>
    /// Opens the mode's instructions the first time, else its game at this button's difficulty.
    /// </summary>
    public void OnButtonPressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        GameMode mode = (GameMode)gameMode;
        if (PlayerPrefs.GetInt("HasPlayed" + mode, 0) == 0)
        {
            Obderex_GameController.instance.LoadInstructions(mode, false);
        }
        else
        {
            Obderex_GameController.instance.LoadGameplay(mode, difficulty);
            GamePlay.GamePlayMode = mode;
        }
    }
}
