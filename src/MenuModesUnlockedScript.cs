/*
 * Drives the mode-select screen: six difficulty pages of five mode buttons each, plus a lock label
 * showing the score needed for the next mode. One count, modesUnlocked, decides everything, and
 * each method copies it from ProgressScript right after calling CheckForProgress.
 * HideLockedDifficulties shows the pages and pagination dots. UpdateModeUnlocks picks the one
 * visible label, then calls SetModesUnlocked to enable buttons and trophies. The intro animation
 * scales and fades the buttons and visible labels in column by column, and ResetAnim or OnDisable
 * puts scale and alpha back to rest values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuModesUnlockedScript : MonoBehaviour {

	/// <summary>
	/// Each tier lists its five buttons in the order squares, borders, hexa, bombs, timer, which is
	/// also the unlock order. The squaresUnlock label under a tier's header carries the next number
	/// (squaresUnlock2 here) because UpdateModeUnlocks shows it at count 5, the step after timer.
	/// No squares label exists for count 0.
	/// </summary>
	[Header("Easy Selections")]
    public MenuGameButtonScript squaresButton;
	public GameObject bordersUnlock;
	public MenuGameButtonScript bordersButton;
	public GameObject hexaUnlock;
	public MenuGameButtonScript hexaButton;
    public GameObject bombsUnlock;
    public MenuGameButtonScript bombsButton;
	public GameObject timerUnlock;
    public MenuGameButtonScript timerButton;
    public GameObject squaresUnlock2;
    /// <summary>
    /// SetModesUnlocked shows this once the count is above 4, that is, when all five easy modes are
    /// unlocked. The later trophies follow at counts above 9, 14, 19, 24 and 29.
    /// </summary>
    public GameObject trophy;

	[Header("Medium Selections")]
    public MenuGameButtonScript squaresButton2;
	public GameObject bordersUnlock2;
	public MenuGameButtonScript bordersButton2;
	public GameObject hexaUnlock2;
	public MenuGameButtonScript hexaButton2;
    public GameObject bombsUnlock2;
    public MenuGameButtonScript bombsButton2;
	public GameObject timerUnlock2;
    public MenuGameButtonScript timerButton2;
    public GameObject squaresUnlock3;
    public GameObject trophy2;

	[Header("Hard Selections")]
    public MenuGameButtonScript squaresButton3;
	public GameObject bordersUnlock3;
	public MenuGameButtonScript bordersButton3;
	public GameObject hexaUnlock3;
	public MenuGameButtonScript hexaButton3;
    public GameObject bombsUnlock3;
    public MenuGameButtonScript bombsButton3;
	public GameObject timerUnlock3;
    public MenuGameButtonScript timerButton3;
    public GameObject squaresUnlock4;
    public GameObject trophy3;

	[Header("Advanced Selections")]
    public MenuGameButtonScript squaresButton4;
	public GameObject bordersUnlock4;
	public MenuGameButtonScript bordersButton4;
	public GameObject hexaUnlock4;
	public MenuGameButtonScript hexaButton4;
    public GameObject bombsUnlock4;
    public MenuGameButtonScript bombsButton4;
	public GameObject timerUnlock4;
    public MenuGameButtonScript timerButton4;
    public GameObject squaresUnlock5;
    public GameObject trophy4;

	[Header("Master Selections")]
    public MenuGameButtonScript squaresButton5;
	public GameObject bordersUnlock5;
	public MenuGameButtonScript bordersButton5;
	public GameObject hexaUnlock5;
	public MenuGameButtonScript hexaButton5;
    public GameObject bombsUnlock5;
    public MenuGameButtonScript bombsButton5;
	public GameObject timerUnlock5;
    public MenuGameButtonScript timerButton5;
    public GameObject squaresUnlock6;
    public GameObject trophy5;

    [Header("Wizard Selections")]
    public MenuGameButtonScript squaresButton6;
	public GameObject bordersUnlock6;
	public MenuGameButtonScript bordersButton6;
	public GameObject hexaUnlock6;
	public MenuGameButtonScript hexaButton6;
    public GameObject bombsUnlock6;
    public MenuGameButtonScript bombsButton6;
	public GameObject timerUnlock6;
    public MenuGameButtonScript timerButton6;
    public GameObject trophy6;

    /// <summary>
    /// Page roots toggled by HideLockedDifficulties. Each page has a pagination icon at the same
    /// index in paginationIcons, so that array needs at least six entries.
    /// </summary>
    public GameObject easyModeObjects;
    public GameObject medModeObjects;
    public GameObject hardModeObjects;
    public GameObject advModeObjects;
    public GameObject mastModeObjects;
    public GameObject wizModeObjects;
    /// <summary>
    /// Setup overwrites this with the Canvas that FindObjectOfType returns. HideLockedDifficulties
    /// reads its pixelRect, so Setup or an inspector assignment must provide it before that method
    /// runs.
    /// </summary>
    public Canvas mainCanvas;
    public GameObject scrollSnapContent;
    public GameObject[] paginationIcons;

    /// <summary>
    /// Count of unlocked modes. Mode k, numbered from 0 in tier-then-button order, counts as
    /// unlocked when this value is above k.
    /// </summary>
    private int modesUnlocked;

    [Header("Button Intro Anim Vars")]
    public float time;
    public float delayBetweenAnims;
    public iTween.EaseType easeType;
    public float scale;
    /// <summary>
    /// Row-major grid read by MainMenuButtonIntroAnims at index x + 5 * y, where x is the column
    /// 0–4 and y is the tier 0–5, so it needs 30 entries. ResetScale and ResetOpacity touch every
    /// entry with no null check.
    /// </summary>
    public List<GameObject> buttons;
    /// <summary>
    /// Same indexing as buttons, but index 29 is never read by the intro, so 29 entries suffice.
    /// Each entry needs a CanvasGroup for the fade and for ResetOpacity.
    /// </summary>
    public List<GameObject> unlockLabels;

    /// <summary>
    /// Labels and buttons are rebuilt each time this object becomes active.
    /// </summary>
    void OnEnable() {

        UpdateModeUnlocks();

    }

    /// <summary>
    /// Puts scale and alpha back to rest so an intro cut off by deactivation does not leave buttons
    /// shrunk or faded the next time they are shown.
    /// </summary>
    private void OnDisable() {

        ResetScale();
        ResetOpacity();

    }

    public void Setup() {

        ProgressScript.instance.CheckForProgress();

        modesUnlocked = ProgressScript.modesUnlocked;
        mainCanvas = GameObject.FindObjectOfType<Canvas>();

    }

    /// <summary>
    /// Turns every page and dot on, then turns off each page whose first mode is still locked. The
    /// checks are cumulative, so a low count passes through every one that applies. Example: 12 is
    /// below 16, 21 and 26, so the advanced, master and wizard pages and dots 3–5 are hidden,
    /// leaving easy, medium and hard.
    /// </summary>
    public void HideLockedDifficulties() {

        ProgressScript.instance.CheckForProgress();
        modesUnlocked = ProgressScript.modesUnlocked;

        // Everything is switched on first so that a page hidden at an earlier, lower count comes
        // back once the count has risen.
        wizModeObjects.SetActive(true);
        mastModeObjects.SetActive(true);
        advModeObjects.SetActive(true);
        hardModeObjects.SetActive(true);
        medModeObjects.SetActive(true);
        easyModeObjects.SetActive(true);

        for(int i = 0; i < 6; i++) {
            paginationIcons[i].SetActive(true);
        }

        // Starts at six page widths, and each check below lowers it to the number of pages still
        // visible.
        float scrollWidth = mainCanvas.pixelRect.width * 6;

        // Page k (k ≥ 1) stays visible only from count 5k + 1, the count at which SetModesUnlocked
        // enables that page's first button.
        if(modesUnlocked < 26) {

            wizModeObjects.SetActive(false);
            paginationIcons[5].SetActive(false);

            scrollWidth = mainCanvas.pixelRect.width * 5;

        }
        if(modesUnlocked < 21) {

            mastModeObjects.SetActive(false);
            paginationIcons[4].SetActive(false);

            scrollWidth = mainCanvas.pixelRect.width * 4;

        }
        if(modesUnlocked < 16) {

            advModeObjects.SetActive(false);
            paginationIcons[3].SetActive(false);

            scrollWidth = mainCanvas.pixelRect.width * 3;

        }
        if(modesUnlocked < 11) {

            hardModeObjects.SetActive(false);
            paginationIcons[2].SetActive(false);

            scrollWidth = mainCanvas.pixelRect.width * 2;

        }
        // Below 6 only the easy page remains, and dots 0 and 1 are both hidden, so a lone page
        // shows no pagination at all.
        if(modesUnlocked < 6) {

            medModeObjects.SetActive(false);
            paginationIcons[1].SetActive(false);
            paginationIcons[0].SetActive(false);

            scrollWidth = mainCanvas.pixelRect.width;

        }

    }

    /// <summary>
    /// Hides all 29 lock labels, then shows at most one: the label on the next mode to unlock,
    /// whose index equals the count. Counts of 0, or of 30 and above, match no case, so no label is
    /// shown. SetModesUnlocked is called last to set the buttons.
    /// </summary>
    public void UpdateModeUnlocks() {

        ProgressScript.instance.CheckForProgress();
        modesUnlocked = ProgressScript.modesUnlocked;

        bordersUnlock.SetActive(false);
        hexaUnlock.SetActive(false);
        bombsUnlock.SetActive(false);
        timerUnlock.SetActive(false);

        squaresUnlock2.SetActive(false);
        bordersUnlock2.SetActive(false);
        hexaUnlock2.SetActive(false);
        bombsUnlock2.SetActive(false);
        timerUnlock2.SetActive(false);

        squaresUnlock3.SetActive(false);
        bordersUnlock3.SetActive(false);
        hexaUnlock3.SetActive(false);
        bombsUnlock3.SetActive(false);
        timerUnlock3.SetActive(false);

        squaresUnlock4.SetActive(false);
        bordersUnlock4.SetActive(false);
        hexaUnlock4.SetActive(false);
        bombsUnlock4.SetActive(false);
        timerUnlock4.SetActive(false);

        squaresUnlock5.SetActive(false);
        bordersUnlock5.SetActive(false);
        hexaUnlock5.SetActive(false);
        bombsUnlock5.SetActive(false);
        timerUnlock5.SetActive(false);

        squaresUnlock6.SetActive(false);
        bordersUnlock6.SetActive(false);
        hexaUnlock6.SetActive(false);
        bombsUnlock6.SetActive(false);
        timerUnlock6.SetActive(false);

        // Example: count 7 means modes 0–6 are unlocked (the five easy modes, squares2 and
        // borders2), so case 7 shows hexaUnlock2 with the text from GetUnlockText(7).
        switch (modesUnlocked) {
            case 1:
                bordersUnlock.SetActive(true);
                // The text goes into the first Text component found on the unlock object or
                // beneath it.
                bordersUnlock.GetComponentInChildren<Text>().text = GetUnlockText(1);
                break;
            case 2:
                hexaUnlock.SetActive(true);
                hexaUnlock.GetComponentInChildren<Text>().text = GetUnlockText(2);
                break;
            case 3:
                bombsUnlock.SetActive(true);
                bombsUnlock.GetComponentInChildren<Text>().text = GetUnlockText(3);
                break;
            case 4:
                timerUnlock.SetActive(true);
                timerUnlock.GetComponentInChildren<Text>().text = GetUnlockText(4);
                break;
            case 5:
                squaresUnlock2.SetActive(true);
                squaresUnlock2.GetComponentInChildren<Text>().text = GetUnlockText(5);
                break;
            case 6:
                bordersUnlock2.SetActive(true);
                bordersUnlock2.GetComponentInChildren<Text>().text = GetUnlockText(6);
                break;
            case 7:
                hexaUnlock2.SetActive(true);
                hexaUnlock2.GetComponentInChildren<Text>().text = GetUnlockText(7);
                break;
            case 8:
                bombsUnlock2.SetActive(true);
                bombsUnlock2.GetComponentInChildren<Text>().text = GetUnlockText(8);
                break;
            case 9:
                timerUnlock2.SetActive(true);
                timerUnlock2.GetComponentInChildren<Text>().text = GetUnlockText(9);
                break;
            case 10:
                squaresUnlock3.SetActive(true);
                squaresUnlock3.GetComponentInChildren<Text>().text = GetUnlockText(10);
                break;
            case 11:
                bordersUnlock3.SetActive(true);
                bordersUnlock3.GetComponentInChildren<Text>().text = GetUnlockText(11);
                break;
            case 12:
                hexaUnlock3.SetActive(true);
                hexaUnlock3.GetComponentInChildren<Text>().text = GetUnlockText(12);
                break;
            case 13:
                bombsUnlock3.SetActive(true);
                bombsUnlock3.GetComponentInChildren<Text>().text = GetUnlockText(13);
                break;
            case 14:
                timerUnlock3.SetActive(true);
                timerUnlock3.GetComponentInChildren<Text>().text = GetUnlockText(14);
                break;
            case 15:
                squaresUnlock4.SetActive(true);
                squaresUnlock4.GetComponentInChildren<Text>().text = GetUnlockText(15);
                break;
            case 16:
                bordersUnlock4.SetActive(true);
                bordersUnlock4.GetComponentInChildren<Text>().text = GetUnlockText(16);
                break;
            case 17:
                hexaUnlock4.SetActive(true);
                hexaUnlock4.GetComponentInChildren<Text>().text = GetUnlockText(17);
                break;
            case 18:
                bombsUnlock4.SetActive(true);
                bombsUnlock4.GetComponentInChildren<Text>().text = GetUnlockText(18);
                break;
            case 19:
                timerUnlock4.SetActive(true);
                timerUnlock4.GetComponentInChildren<Text>().text = GetUnlockText(19);
                break;
            case 20:
                squaresUnlock5.SetActive(true);
                squaresUnlock5.GetComponentInChildren<Text>().text = GetUnlockText(20);
                break;
            case 21:
                bordersUnlock5.SetActive(true);
                bordersUnlock5.GetComponentInChildren<Text>().text = GetUnlockText(21);
                break;
            case 22:
                hexaUnlock5.SetActive(true);
                hexaUnlock5.GetComponentInChildren<Text>().text = GetUnlockText(22);
                break;
            case 23:
                bombsUnlock5.SetActive(true);
                bombsUnlock5.GetComponentInChildren<Text>().text = GetUnlockText(23);
                break;
            case 24:
                timerUnlock5.SetActive(true);
                timerUnlock5.GetComponentInChildren<Text>().text = GetUnlockText(24);
                break;
            case 25:
                squaresUnlock6.SetActive(true);
                squaresUnlock6.GetComponentInChildren<Text>().text = GetUnlockText(25);
                break;
            case 26:
                bordersUnlock6.SetActive(true);
                bordersUnlock6.GetComponentInChildren<Text>().text = GetUnlockText(26);
                break;
            case 27:
                hexaUnlock6.SetActive(true);
                hexaUnlock6.GetComponentInChildren<Text>().text = GetUnlockText(27);
                break;
            case 28:
                bombsUnlock6.SetActive(true);
                bombsUnlock6.GetComponentInChildren<Text>().text = GetUnlockText(28);
                break;
            case 29:
                timerUnlock6.SetActive(true);
                timerUnlock6.GetComponentInChildren<Text>().text = GetUnlockText(29);
                break;
        }

        SetModesUnlocked();

    }

    /// <summary>
    /// Reads modeUnlockRequirements at modeToUnlock - 1, so GetUnlockText(7) formats element 6. The
    /// switch only passes 1 to 29, which reads elements 0 to 28.
    /// </summary>
    string GetUnlockText(int modeToUnlock) {

        return string.Format("Score {0} to unlock", ProgressScript.instance.modeUnlockRequirements[modeToUnlock - 1]);

    }

    /// <summary>
    /// Disables all 30 buttons and all six trophies, then enables button k for every k below the
    /// count. The checks are independent, so any count enables a leading run of the grid. Example:
    /// count 12 enables all ten easy and medium buttons, both of their trophies, and squares3 and
    /// borders3.
    /// </summary>
    void SetModesUnlocked() {

        ProgressScript.instance.CheckForProgress();

        modesUnlocked = ProgressScript.modesUnlocked;

        squaresButton.SetButtonActive(false);
        bordersButton.SetButtonActive(false);
        hexaButton.SetButtonActive(false);
        bombsButton.SetButtonActive(false);
        timerButton.SetButtonActive(false);

        squaresButton2.SetButtonActive(false);
        bordersButton2.SetButtonActive(false);
        hexaButton2.SetButtonActive(false);
        bombsButton2.SetButtonActive(false);
        timerButton2.SetButtonActive(false);

        squaresButton3.SetButtonActive(false);
        bordersButton3.SetButtonActive(false);
        hexaButton3.SetButtonActive(false);
        bombsButton3.SetButtonActive(false);
        timerButton3.SetButtonActive(false);

        squaresButton4.SetButtonActive(false);
        bordersButton4.SetButtonActive(false);
        hexaButton4.SetButtonActive(false);
        bombsButton4.SetButtonActive(false);
        timerButton4.SetButtonActive(false);
    
        squaresButton5.SetButtonActive(false);
        bordersButton5.SetButtonActive(false);
        hexaButton5.SetButtonActive(false);
        bombsButton5.SetButtonActive(false);
        timerButton5.SetButtonActive(false);

        squaresButton6.SetButtonActive(false);
        bordersButton6.SetButtonActive(false);
        hexaButton6.SetButtonActive(false);
        bombsButton6.SetButtonActive(false);
        timerButton6.SetButtonActive(false);

        trophy6.SetActive(false);
        trophy5.SetActive(false);
        trophy4.SetActive(false);
        trophy3.SetActive(false);
        trophy2.SetActive(false);
        trophy.SetActive(false);

        // Each tier's trophy is tied to its timer button, the fifth mode, so it only appears once
        // the whole tier is unlocked.
        if(modesUnlocked > 29) {
            timerButton6.SetButtonActive(true);
            trophy6.SetActive(true);
        }
        if(modesUnlocked > 28) {
            bombsButton6.SetButtonActive(true);
        }
        if(modesUnlocked > 27) {
            hexaButton6.SetButtonActive(true);
        }
        if(modesUnlocked > 26) {
            bordersButton6.SetButtonActive(true);
        }
        if(modesUnlocked > 25) {
            squaresButton6.SetButtonActive(true);
        }
        if(modesUnlocked > 24) {
            timerButton5.SetButtonActive(true);
            trophy5.SetActive(true);
        }
        if(modesUnlocked > 23) {
            bombsButton5.SetButtonActive(true);
        }
        if(modesUnlocked > 22) {
            hexaButton5.SetButtonActive(true);
        }
        if(modesUnlocked > 21) {
            bordersButton5.SetButtonActive(true);
        }
        if(modesUnlocked > 20) {
            squaresButton5.SetButtonActive(true);
        }
        if(modesUnlocked > 19) {
            timerButton4.SetButtonActive(true);
            trophy4.SetActive(true);
        }
        if(modesUnlocked > 18) {
            bombsButton4.SetButtonActive(true);
        }
        if(modesUnlocked > 17) {
            hexaButton4.SetButtonActive(true);
        }
        if(modesUnlocked > 16) {
            bordersButton4.SetButtonActive(true);
        }
        if(modesUnlocked > 15) {
            squaresButton4.SetButtonActive(true);
        }
        if(modesUnlocked > 14) {
            timerButton3.SetButtonActive(true);
            trophy3.SetActive(true);
        }
        if(modesUnlocked > 13) {
            bombsButton3.SetButtonActive(true);
        }
        if(modesUnlocked > 12) {
            hexaButton3.SetButtonActive(true);
        }
        if(modesUnlocked > 11) {
            bordersButton3.SetButtonActive(true);
        }
        if(modesUnlocked > 10) {
            squaresButton3.SetButtonActive(true);
        }
        if(modesUnlocked > 9) {
            timerButton2.SetButtonActive(true);
            trophy2.SetActive(true);
        }
        if(modesUnlocked > 8) {
            bombsButton2.SetButtonActive(true);
        }
        if(modesUnlocked > 7) {
            hexaButton2.SetButtonActive(true);
        }
        if(modesUnlocked > 6) {
            bordersButton2.SetButtonActive(true);
        }
        if(modesUnlocked > 5) {
            squaresButton2.SetButtonActive(true);
        }
        if(modesUnlocked > 4) {
            timerButton.SetButtonActive(true);
            trophy.SetActive(true);
        }
        if(modesUnlocked > 3) {
            bombsButton.SetButtonActive(true);
        }
        if(modesUnlocked > 2) {
            hexaButton.SetButtonActive(true);
        }
        if(modesUnlocked > 1) {
            bordersButton.SetButtonActive(true);
        }
        if(modesUnlocked > 0) {
            squaresButton.SetButtonActive(true);
        }

    }

    /// <summary>
    /// After ProgressScript resets the stored scores, the pages, label and buttons are all rebuilt
    /// from the recomputed count.
    /// </summary>
    public void ResetHighscores() {
        ProgressScript.instance.ResetHighscores();
        ProgressScript.instance.CheckForProgress();
        // Pages follow the new count first, so the next unlock label's page is shown.
        HideLockedDifficulties();
        UpdateModeUnlocks();
    }

    /// <summary>
    /// Passes 25 to ProgressScript. Whatever count results from that, the pages, label and buttons
    /// are rebuilt to match it.
    /// </summary>
    public void IncrementHighscores() {
        ProgressScript.instance.IncrementHighscores(25);
        ProgressScript.instance.CheckForProgress();
        // Pages follow the new count first, so the next unlock label's page is shown.
        HideLockedDifficulties();
        UpdateModeUnlocks();
    }

    /// <summary>
    /// Mirror of IncrementHighscores: 25 goes to ProgressScript's decrement, so the count can fall
    /// and pages can be hidden again.
    /// </summary>
    public void DecrementHighscores() {
        ProgressScript.instance.DecrementHighscores(25);
        ProgressScript.instance.CheckForProgress();
        // Pages follow the new count first, so the next unlock label's page is shown.
        HideLockedDifficulties();
        UpdateModeUnlocks();
    }

    /// <summary>
    /// Starts the intro for all six tiers at once. The delay depends only on the column, so column
    /// x of every row starts after x * delayBetweenAnims and its label half a step later. Example:
    /// with delayBetweenAnims 0.1, column 3 buttons start at 0.3 s and their labels at 0.35 s.
    /// </summary>
    public void MainMenuButtonIntroAnims() {

        for(int y = 0; y <= 5; y++) {
            for(int x = 0; x <= 4; x++) {

                // Null slots in buttons are skipped here, so the grid may have gaps for this loop.
                if(buttons[x + (5 * y)] != null) {

                    // ScaleFrom jumps to zero scale and tweens back to the current scale, so the
                    // current scale has to be the rest value already; ShowMainScreen calls
                    // ResetAnim before this. Every intro tween is named introAnim so one
                    // StopByName can halt them all.
                    iTween.ScaleFrom(buttons[x + (5 * y)], iTween.Hash("name", "introAnim", "scale", Vector3.zero, "time", time, "delay", x * delayBetweenAnims, "easetype", easeType));
                    FadeInButton(x + (5 * y));

                }
                // Index 29, the last wizard cell, is never looked up in unlockLabels.
                if(!(x == 4 && y == 5)) {

                    // Only labels that UpdateModeUnlocks left active are animated, and hidden ones
                    // are not touched.
                    if(unlockLabels[x + (5 * y)] != null && unlockLabels[x + (5 * y)].activeSelf) {

                        iTween.ScaleFrom(unlockLabels[x + (5 * y)], iTween.Hash("name", "introAnim", "scale", Vector3.zero, "time", time, "delay", x * delayBetweenAnims + (delayBetweenAnims * 0.5f), "easetype", easeType));
                        FadeInLabel(x + (5 * y));

                    }

                }

            }
        }

    }

    void MainMenuIntroAnimFinished() {
    }

    /// <summary>
    /// Fades a button up to the alpha ResetOpacity uses for its state: 1 when isActive, 0.3
    /// otherwise. _i % 5 recovers the column, so the delay matches the one on the same button's
    /// scale tween.
    /// </summary>
    void FadeInButton(int _i) {

        if(buttons[_i].GetComponent<MenuGameButtonScript>().isActive) {

            // The onupdate lambda captures _i and writes each tweened value into that button's
            // buttonVisuals alpha.
            iTween.ValueTo(buttons[_i], iTween.Hash("name", "introAnim", "from", 0f, "to", 1f, "time", time, "delay", (_i % 5) * delayBetweenAnims, "easetype", easeType, "onupdate", (System.Action<object>)((newA) => {
                buttons[_i].GetComponent<MenuGameButtonScript>().buttonVisuals.alpha = (float)newA;
            })));

        } else {
            iTween.ValueTo(buttons[_i], iTween.Hash("name", "introAnim", "from", 0.0f, "to", 0.3f, "time", time, "delay", (_i % 5) * delayBetweenAnims, "easetype", easeType, "onupdate", (System.Action<object>)((newA) => {
                buttons[_i].GetComponent<MenuGameButtonScript>().buttonVisuals.alpha = (float)newA;
            })));
        }
    }

    void FadeButtonUpdate(float _alpha, GameObject _btn) {

        _btn.GetComponent<MenuGameButtonScript>().buttonVisuals.alpha = _alpha;

    }

    /// <summary>
    /// Fades the label's CanvasGroup from 0 to 1, using the same half-step delay offset as its
    /// scale tween in MainMenuButtonIntroAnims.
    /// </summary>
    void FadeInLabel(int _i) {

        iTween.ValueTo(unlockLabels[_i], iTween.Hash("name", "introAnim", "from", 0f, "to", 1f, "time", time, "delay", (_i % 5) * delayBetweenAnims + (delayBetweenAnims * 0.5f), "easetype", easeType, "onupdate", (System.Action<object>)((newA) => {
            unlockLabels[_i].GetComponent<CanvasGroup>().alpha = (float)newA;
        })));

    }

    void FadeLabelUpdate(float _alpha, GameObject _lbl) {

        _lbl.GetComponent<CanvasGroup>().alpha = _alpha;

    }

    /// <summary>
    /// Running tweens are stopped before the reset so that none of them writes over the rest values
    /// afterwards.
    /// </summary>
    public void ResetAnim() {

        iTween.StopByName("introAnim");

        ResetScale();
        ResetOpacity();

    }

    /// <summary>
    /// Rest scales: buttons get 1.044142 on every axis and labels get 1. These are the values a
    /// later ScaleFrom tweens back to.
    /// </summary>
    void ResetScale() {

        foreach(GameObject btn in buttons) {
            btn.transform.localScale = new Vector3(1.044142f, 1.044142f, 1.044142f);
        }

        foreach(GameObject lbl in unlockLabels) {
            lbl.transform.localScale = new Vector3(1f, 1f, 1f);
        }

    }

    /// <summary>
    /// Button alpha follows each button's isActive as it stands when this runs, either 1 or 0.3, so
    /// it only matches the unlocks once SetModesUnlocked has run. Labels always return to full
    /// opacity.
    /// </summary>
    void ResetOpacity() {

        foreach(GameObject btn in buttons) {

            if(btn.GetComponent<MenuGameButtonScript>().isActive) {
                btn.GetComponent<MenuGameButtonScript>().buttonVisuals.alpha = 1.0f;
            } else {
                btn.GetComponent<MenuGameButtonScript>().buttonVisuals.alpha = 0.3f;
            }

        }

        foreach(GameObject lbl in unlockLabels) {
            lbl.GetComponent<CanvasGroup>().alpha = 1.0f;
        }

    }

}
