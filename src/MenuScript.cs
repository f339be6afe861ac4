/*
 * Switches between the start screen and the mode-select screen, and stores which one is open in
 * MainMenuManager.instance.inMainMenu so Start reopens the same screen. Opening the mode-select
 * screen resets and replays the intro, rebuilds pages and unlocks, then scrolls to the furthest
 * visible page. The daily button seeds the random generator and loads one of modes 1 to 5.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class MenuScript : MonoBehaviour {

    public GameObject startScreen;
    public GameObject mainScreen;
    public GameObject backButton;
    public GameObject DebugMenu;
    public MenuModesUnlockedScript ModesUnlockedScriptInstance;
    public HorizontalScrollSnap horizontalScrollSnapRef;

    void Awake() {
    }

	/// <summary>
	/// All three objects are hidden first, and whichever Show method runs turns its own screen back
	/// on.
	/// </summary>
	void Start () {
        mainScreen.SetActive(false);
        backButton.SetActive(false);
        startScreen.SetActive(false);
        if (!MainMenuManager.instance.inMainMenu)
            ShowStartScreen();
        else
            ShowMainScreen();
	}

    public void ShowMainScreen() {
        mainScreen.SetActive(true);
        backButton.SetActive(true);
        startScreen.SetActive(false);
        MainMenuManager.instance.inMainMenu = true;
        Obderex_SettingsMenu.instance.HideOpenSettingsButton();

        ModesUnlockedScriptInstance.ResetAnim();
        ModesUnlockedScriptInstance.MainMenuButtonIntroAnims();

        gameObject.GetComponent<MenuModesUnlockedScript>().Setup();
        gameObject.GetComponent<MenuModesUnlockedScript>().HideLockedDifficulties();
        gameObject.GetComponent<MenuModesUnlockedScript>().UpdateModeUnlocks();
        ProgressScript.instance.CheckForProgress();

        int modesUnlocked = ProgressScript.modesUnlocked;
        
        // Uses the same thresholds as HideLockedDifficulties, so the chosen page is the last one
        // left visible. Example: count 12 gives page 2, the hard page.
        int page = 5;
        if (modesUnlocked < 6)
            page = 0;
        else if (modesUnlocked < 11)
            page = 1;
        else if (modesUnlocked < 16)
            page = 2;
        else if (modesUnlocked < 21)
            page = 3;
        else if (modesUnlocked < 26)
            page = 4;

        horizontalScrollSnapRef.StartingScreen = page;
        horizontalScrollSnapRef.GoToScreen(page);
        // GetComponentInChildren checks the scroll snap's own object before its children, so this
        // zeroes the first RectTransform found there.
        horizontalScrollSnapRef.GetComponentInChildren<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
    }

    public void ShowStartScreen() {
        mainScreen.SetActive(false);
        backButton.SetActive(false);
        startScreen.SetActive(true);
        gameObject.GetComponent<StartScreen>().UpdateProgress();
        MainMenuManager.instance.inMainMenu = false;
        Obderex_SettingsMenu.instance.ShowOpenSettingsButton();
    }

    public void StartDailyChallenge() {
        DailySeedController.SeedRandomForDaily();
        // The int overload of Random.Range excludes its upper bound, so the result is 1 to 5.
        // Because the generator was just seeded, the same daily seed always yields the same mode.
        int gamemodeRand = Random.Range(1, 6);
        GameMode gm = (GameMode)gamemodeRand;

        // If last time player played was not today, refresh daily high score
        if (PlayerPrefs.GetInt(Obderex_PrefKeys.LastDailyStarted, 0) != DailySeedController.GetDailySeed()) {
            PlayerPrefs.SetInt(Obderex_PrefKeys.DailyHighscore, 0);
        }

        Obderex_GameController.instance.LoadInstructions(gm, true);
    }

    public void OnStartPressed() {
		AudioManager.instance.PlayButtonClickSound();
        ShowMainScreen();
    }

    public void OnDailyPressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        StartDailyChallenge();
    }

    public void OnBackPressed() {
		AudioManager.instance.PlayButtonClickSound();
        ShowStartScreen();
    }
}
