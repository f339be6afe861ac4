/*
 * Builds every UI screen in code and pairs each resource path with the function that builds it.
 * Small helpers make named RectTransform objects, texts, pictures with name-only sprites, and
 * buttons. Bind uses reflection to put each new object, or one of its components, into the owner's
 * public field of the same name. Button wires a click to an owner method it finds by name. The
 * main screen lays out six pages of five mode buttons with their unlock labels, and the pause and
 * settings menus share one overlay builder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The game's screens in their plainest working form: only the objects and components that the
/// scripts look up or bind, with blank placeholder sprites. An object that a field holds is named
/// after that field; a button that no field holds is named after its handler without On and Pressed.
/// </summary>
public static class Views
{
    /// <summary>
    /// The three game paths share one builder and differ only in the name of the root.
    /// </summary>
    public static void Register()
    {
        Resources.Register("UIScreens/MainScreen", MainScreen);
        Resources.Register("UIScreens/GamePlay", () => GameScreen("GamePlay"));
        Resources.Register("UIScreens/GamePlay_hex", () => GameScreen("GamePlay_hex"));
        Resources.Register("UIScreens/GamePlay_borders", () => GameScreen("GamePlay_borders"));
        Resources.Register("UIScreens/GameOverScreen", GameOverScreen);
        Resources.Register("UIScreens/InstructionsScreen", InstructionsScreen);
        Resources.Register("UIScreens/RatingScreen", RatingScreen);
    }

    #region Building blocks
    /// <summary>
    /// Every object gets a RectTransform when it is created; active defaults to true, and
    /// SceneStart passes false only for the canvas.
    /// </summary>
    public static GameObject UI(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(active);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }

    /// <summary>
    /// The sprite carries only a name; Show prints that name, which tells the pictures apart in the
    /// printed tree.
    /// </summary>
    public static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static GameObject Label(string name, GameObject parent, string text = "")
    {
        GameObject go = UI(name, parent);
        go.AddComponent<Text>().text = text;
        return go;
    }

    /// <summary>
    /// The sprite takes the object's name, so Picture("trophy2", page) prints as "[image trophy2,
    /// fill 1]" when its fill is 1.
    /// </summary>
    static GameObject Picture(string name, GameObject parent)
    {
        GameObject go = UI(name, parent);
        go.AddComponent<Image>().sprite = Blank(name);
        return go;
    }

    /// <summary>
    /// A button calling the owner's handler: by default "On" + name + "Pressed", or the method
    /// called name itself.
    /// </summary>
    static GameObject Button(string name, GameObject parent, MonoBehaviour owner, string handler = null)
    {
        GameObject go = UI(name, parent);
        if (handler == null)
        {
            // For example, Button("ResetHighscores", debugMenu, modes) binds
            // OnResetHighscoresPressed if modes has that public method, and otherwise
            // ResetHighscores.
            handler = owner.GetType().GetMethod("On" + name + "Pressed") != null ? "On" + name + "Pressed" : name;
        }
        // The owner instance is bound to a parameterless void method; if the name matches no
        // suitable method, CreateDelegate throws while the screen is being built rather than on a
        // click.
        go.AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), owner, handler));
        return go;
    }

    /// <summary>
    /// Sets the owner's field named after the object to the object, or to its component of the
    /// field's type.
    /// </summary>
    static GameObject Bind(object owner, GameObject go)
    {
        // The object's name must match a public instance field on the owner; with no match, field
        // is null and the next line throws.
        var field = owner.GetType().GetField(go.name);
        // A GameObject field gets the object itself, and any other field type gets the component
        // of that type, so the txtScore field receives the label's Text. The cast to object gives
        // both branches of the conditional a common type.
        field.SetValue(owner, field.FieldType == typeof(GameObject) ? go : (object)go.GetComponent(field.FieldType));
        // Returning the object lets calls nest, as in Bind(over, Label("basicScoreTxt", Bind(over,
        // UI("basicScoreObject", score)))).
        return go;
    }

    /// <summary>
    /// A text that takes the dark theme's colour (white) or the light theme's (black).
    /// </summary>
    static GameObject Themed(GameObject label)
    {
        label.AddComponent<ThemeTextHandler>().ThemeColors = new List<Color> { Color.white, Color.black };
        return label;
    }
    #endregion

    static GameObject MainScreen()
    {
        GameObject root = UI("MainScreen", null);
        // All three menu scripts sit on the root; menu reaches the mode unlocking script through a
        // direct reference instead of Bind.
        MenuScript menu = root.AddComponent<MenuScript>();
        MenuModesUnlockedScript modes = root.AddComponent<MenuModesUnlockedScript>();
        StartScreen start = root.AddComponent<StartScreen>();
        menu.ModesUnlockedScriptInstance = modes;

        // The start page's progress bar and text bind to StartScreen, and its Start and Daily
        // buttons call handlers on menu.
        GameObject startScreen = Bind(menu, UI("startScreen", root));
        Bind(start, Picture("progressBarFill", startScreen));
        Bind(start, Themed(Label("progressMadeText", startScreen)));
        Button("Start", startScreen, menu).AddComponent<PulseScript>();
        GameObject daily = Button("Daily", startScreen, menu);
        // The date and streak labels bind to components that sit on the Daily button itself, not
        // on the root.
        Bind(daily.AddComponent<DateBubbleScript>(), Label("dateText", daily));
        Bind(daily.AddComponent<DailyStreakText>(), Label("streakText", daily));
        HandIconAnim hand = Picture("handIcon", startScreen).AddComponent<HandIconAnim>();
        hand.time = 0.5f;
        hand.scale = 1.2f;

        GameObject mainScreen = Bind(menu, UI("mainScreen", root));
        // The back button is a child of root, and its handler is named explicitly.
        Bind(menu, Button("backButton", root, menu, "OnBackPressed"));
        HorizontalScrollSnap snap = UI("horizontalScrollSnapRef", mainScreen).AddComponent<HorizontalScrollSnap>();
        menu.horizontalScrollSnapRef = snap;
        // The content object is placed under the scroll snap object, and the six pages go under
        // the content.
        GameObject content = Bind(modes, UI("scrollSnapContent", snap.gameObject));

        modes.time = 0.3f;
        modes.delayBetweenAnims = 0.05f;
        modes.easeType = iTween.EaseType.easeOutBack;
        modes.buttons = new List<GameObject>();
        modes.unlockLabels = new List<GameObject>();
        modes.paginationIcons = new GameObject[6];
        string[] pages = { "easyModeObjects", "medModeObjects", "hardModeObjects", "advModeObjects", "mastModeObjects", "wizModeObjects" };
        string[] columns = { "squares", "borders", "hexa", "bombs", "timer" };
        IconAnimScipt.AnimType[] anims = { IconAnimScipt.AnimType.PULSE, IconAnimScipt.AnimType.SHAKE, IconAnimScipt.AnimType.SPIN, IconAnimScipt.AnimType.PUNCH, IconAnimScipt.AnimType.PULSE };
        GameObject page = null;
        for (int tier = 0; tier < 6; tier++)
        {
            // The suffix is empty for the first tier and then "2" to "6", matching field names
            // such as squaresButton and squaresButton2.
            string suffix = tier == 0 ? "" : (tier + 1).ToString();
            // The previous page is kept so that the next tier's squares unlock label can be placed
            // on it.
            GameObject previousPage = page;
            page = Bind(modes, UI(pages[tier], content));
            for (int column = 0; column < 5; column++)
            {
                // Each unlock label stands before the mode it unlocks, a tier's squares label on the
                // page before; the first mode has none.
                if (column + tier > 0)
                {
                    // For example, tier 1, column 0 gives "squaresUnlock2" on easyModeObjects, and
                    // tier 0, column 1 gives "bordersUnlock" on its own page; 30 modes minus the
                    // first leave 29 labels.
                    GameObject unlock = Bind(modes, UI(columns[column] + "Unlock" + suffix, column == 0 ? previousPage : page));
                    // The CanvasGroup lets a label be hidden through its alpha, and Show skips any
                    // object whose alpha is 0.
                    unlock.AddComponent<CanvasGroup>();
                    Label("unlockText", unlock);
                    modes.unlockLabels.Add(unlock);
                }
                // The mode is column + 1 and the difficulty is tier + 1, so tier 2, column 3 makes
                // "bombsButton3" with mode 4, difficulty 3 and PUNCH; the list index is tier * 5 +
                // column.
                modes.buttons.Add(Bind(modes, ModeButton(columns[column] + "Button" + suffix, page, column + 1, tier + 1, anims[column])));
            }
            CrownWiggleAnimScript crown = Bind(modes, Picture("trophy" + suffix, page)).AddComponent<CrownWiggleAnimScript>();
            crown.RotationInDegrees = 10;
            crown.speed = 40;
            // The pagination icons sit on mainScreen and are not bound; the array is the only
            // thing that holds them.
            modes.paginationIcons[tier] = Picture("paginationIcon" + (tier + 1), mainScreen);
        }

        // The three debug buttons call handlers on the mode unlocking script, not on menu.
        GameObject debugMenu = Bind(menu, UI("DebugMenu", mainScreen));
        Button("ResetHighscores", debugMenu, modes);
        Button("IncrementHighscores", debugMenu, modes);
        Button("DecrementHighscores", debugMenu, modes);
        // These two labels only carry their components and are bound to no field.
        Label("DebugObject", root, "Debug").AddComponent<Obderex_Debug_Object>();
        Label("EditorOnlyObject", root, "Editor only").AddComponent<EditorOnly>();
        Themed(Label("VersionNumberDisplay", root)).AddComponent<VersionNumberDisplay>();

        GameObject settingsRoot = UI("SettingsMenu", root);
        Obderex_SettingsMenu settings = settingsRoot.AddComponent<Obderex_SettingsMenu>();
        Bind(settings, Button("OpenSettingsBtn", settingsRoot, settings, "OnOpenSettingsPressed"));
        // Overlay returns the settings panel, and only that panel gets the restore purchases
        // button.
        GameObject panel = Overlay(settingsRoot, settings, "SettingsMenuObject", "Settings", "CloseSettings");
        Bind(settings, Button("restorePurchasesButton", panel, settings, "OnRestorePurchasesPressed"));
        settings.speed = 5;
        settings.delayBetweenAnims = 0.05f;
        settings.easeType = iTween.EaseType.easeOutBack;
        return root;
    }

    static GameObject ModeButton(string name, GameObject parent, int mode, int difficulty, IconAnimScipt.AnimType anim)
    {
        GameObject go = UI(name, parent);
        // The mode button wires itself: its listener is added as a method group, so it needs no
        // lookup by name.
        MenuGameButtonScript script = go.AddComponent<MenuGameButtonScript>();
        script.gameMode = mode;
        script.difficulty = difficulty;
        script.thisButton = go.AddComponent<Button>();
        script.thisButton.onClick.AddListener(script.OnButtonPressed);
        script.buttonVisuals = go.AddComponent<CanvasGroup>();
        script.lockedStuff = Picture("lockedStuff", go);
        script.unlockedStuff = UI("unlockedStuff", go);
        // The high score label binds into the button's own script, under the unlocked part, beside
        // the locked picture.
        Bind(script, Label("highscoreText", script.unlockedStuff));
        script.icon = Picture("icon", go).AddComponent<IconAnimScipt>();
        script.icon.animationType = anim;
        return go;
    }

    /// <summary>
    /// The pause and settings overlays' shared part: blur, menu panel, title, remove-ads button,
    /// the four footer buttons, close, reset no-ads and the purchase popup. Returns the panel.
    /// </summary>
    static GameObject Overlay(GameObject root, MonoBehaviour menu, string panelName, string title, string closeName)
    {
        // Both owners, PauseMenu and Obderex_SettingsMenu, need public fields with these names,
        // because Bind looks each one up on menu.
        Bind(menu, Picture("BlurBackground", root));
        GameObject panel = Bind(menu, UI(panelName, root));
        Bind(menu, Label("title", panel, title));
        Bind(menu, Button("removeAdsButton", panel, menu, "OnRemoveAdsPressed"));
        List<GameObject> footer = new List<GameObject>();
        // The footer order matters: index 3 is ToggleSound, which receives the SoundToggleImage
        // child below.
        foreach (string name in new[] { "Rate", "Facebook", "Share", "ToggleSound" })
        {
            footer.Add(Button(name, panel, menu));
        }
        // Since menu is typed as MonoBehaviour, FooterButtons is set by reflection, and its field
        // must accept a List<GameObject>.
        menu.GetType().GetField("FooterButtons").SetValue(menu, footer);
        Bind(menu, Picture("SoundToggleImage", footer[3]));
        // The close button is CloseSettings or ReturnToPlay, and its handler is found by the
        // On-name-Pressed rule.
        Button(closeName, panel, menu);
        Button("ResetNoAds", panel, menu);
        // The popup is built inactive, so it stays hidden until it is switched on; Bind returns it
        // so that the message label goes inside it.
        Label("message", Bind(menu, UI("PurchaseSuccessfulPopup", root, false)), "Purchase successful");
        return panel;
    }

    /// <summary>
    /// The pause button and the pause menu overlay that PauseMenuController shows during a game.
    /// </summary>
    public static GameObject PauseObjects(GameObject canvas)
    {
        GameObject pauseObjects = UI("PauseObjects", canvas);
        GameObject overlay = UI("PauseMenu", pauseObjects);
        PauseMenu pause = overlay.AddComponent<PauseMenu>();
        // The pause button sits beside the overlay under PauseObjects, and its handler lives on
        // PauseMenu.
        Button("Pause", pauseObjects, pause);
        GameObject panel = Overlay(overlay, pause, "PauseMenuObject", "Paused", "ReturnToPlay");
        // Restart and quit exist only on the pause panel; the settings panel does not get them.
        Bind(pause, Button("restartButton", panel, pause, "OnRestartPressed"));
        Bind(pause, Button("quitButton", panel, pause, "OnQuitPressed"));
        pause.speed = 5;
        pause.delayBetweenAnims = 0.05f;
        pause.easeType = iTween.EaseType.easeOutBack;
        return pauseObjects;
    }

    static GameObject GameScreen(string name)
    {
        GameObject root = UI(name, null);
        // One root carries GamePlay and the three game managers, and GamePlay's txtScore is bound
        // on this same root, where ResetGameData writes the score.
        GamePlay game = root.AddComponent<GamePlay>();
        root.AddComponent<GameDataManager>();
        root.AddComponent<BlockTrayManager>();
        root.AddComponent<BlockManager>();
        game.TotalTimerValue = 60;
        Bind(game, Label("txtScore", root));
        Bind(game, Label("txtBestScore", root));

        GameObject reminder = UI("RotateReminder", root);
        reminder.AddComponent<CanvasGroup>();
        // The rotate reminder has a CanvasGroup, and its demo block and hand bind to
        // RotateReminderScript.
        RotateReminderScript rotate = reminder.AddComponent<RotateReminderScript>();
        Bind(rotate, Picture("demoBlock", reminder));
        Bind(rotate, Picture("hand", reminder));
        rotate.maxAnimLoops = 2;
        rotate.fadeOutTime = 0.5f;
        rotate.hand_scale = 1.2f;
        rotate.hand_time = 0.5f;
        return root;
    }

    static GameObject GameOverScreen()
    {
        GameObject root = UI("GameOverScreen", null);
        Obderex_GameOver over = root.AddComponent<Obderex_GameOver>();
        over.speed = 5;
        over.delayBetweenAnims = 0.1f;
        over.easeType = iTween.EaseType.easeOutBack;
        Bind(over, Picture("Background", root));
        GameObject score = Bind(over, UI("scoreObject", root));
        Bind(over, Label("basicScoreTxt", Bind(over, UI("basicScoreObject", score))));
        Bind(over, Label("newHighScoreTxt", Bind(over, UI("newHighScoreObject", score))));
        GameObject best = Bind(over, UI("highScoreObject", root));
        Bind(over, Label("oldHighScoreTxt", Bind(over, UI("oldHighScoreObject", best))));

        // The countdown group is built inactive and holds the Continue and SkipContinue buttons,
        // whose handlers are found on Obderex_GameOver.
        GameObject countdown = Bind(over, UI("countdownObjects", root, false));
        Bind(over, Picture("countdownImage", countdown));
        Button("Continue", countdown, over);
        Button("SkipContinue", countdown, over);

        // The footer's three buttons name their handlers explicitly and are also bound to fields.
        GameObject footer = Bind(over, UI("footerButtons", root));
        Bind(over, Button("restartButton", footer, over, "OnRestartPressed"));
        Bind(over, Button("quitButton", footer, over, "OnQuitPressed"));
        Bind(over, Button("nextPuzzleButton", footer, over, "OnNextPuzzlePressed"));
        return root;
    }

    static GameObject InstructionsScreen()
    {
        GameObject root = UI("InstructionsScreen", null);
        InstructionsScreenScript screen = root.AddComponent<InstructionsScreenScript>();
        Bind(screen, Label("Gamemode_Text", root));
        Bind(screen, Label("Instructions_Text", root));
        Bind(screen, Picture("RefImage", root));
        // The five mode images are name-only sprites assigned directly; they are not objects, so
        // Bind cannot set them.
        screen.SquaresImage = Blank("SquaresImage");
        screen.BordersImage = Blank("BordersImage");
        screen.HexagonsImage = Blank("HexagonsImage");
        screen.BombsImage = Blank("BombsImage");
        screen.TimedImage = Blank("TimedImage");
        Bind(screen, Button("Back_Button", root, screen, "OnBackPressed"));
        Bind(screen, Button("Play_Button", root, screen, "OnPlayPressed"));
        return root;
    }

    static GameObject RatingScreen()
    {
        GameObject root = UI("RatingScreen", null);
        RatingsScreenScript rating = root.AddComponent<RatingsScreenScript>();
        // The message label is bound to no field; Rate and Skip are looked up on
        // RatingsScreenScript as OnRatePressed or Rate, and OnSkipPressed or Skip.
        Label("message", root, "Enjoying the game? Rate it!");
        Button("Rate", root, rating);
        Button("Skip", root, rating);
        return root;
    }
}
