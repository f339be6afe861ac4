/*
 * Builds the running scene in code. Each manager gets its own GameObject that is switched off
 * before its component is added, so the fields filled here are in place before that component's
 * Awake runs. A UI canvas holding the pause objects and the interaction shield joins the same
 * list. Then everything is activated in list order, and the main menu is loaded last.
 * Views.Register runs first so that the screen paths loaded here already have their builders.
 */
using System.Collections.Generic;
using FlyingWormConsole3;
using UnityEngine;

/// <summary>
/// The start: makes the scene's objects, wires them, wakes them in an order where each Awake and
/// OnEnable finds what it needs, and opens the main menu.
/// </summary>
public static class SceneStart
{
    public static void Load()
    {
        Views.Register();
        List<GameObject> scene = new List<GameObject>();

        Add<ThemeManager>(scene);
        AudioManager audio = Add<AudioManager>(scene);
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.buttonClickClip = AudioClip.Create("ButtonClick", 4410, 1, 44100, false);
        audio.SoundOnImg = Views.Blank("SoundOn");
        audio.SoundOffImg = Views.Blank("SoundOff");
        Add<Obderex_Debug_Controller>(scene).IsInDebugMode = false;

        ProgressScript progress = Add<ProgressScript>(scene);
        // There are six tiers of five modes, so 30 modes; the first mode has no unlock label,
        // which leaves 29 requirements: 25, 50 and so on up to 725.
        progress.totalModes = 30;
        progress.modeUnlockRequirements = new int[29];
        for (int i = 0; i < 29; i++)
        {
            progress.modeUnlockRequirements[i] = 25 * (i + 1);
        }

        Add<MainMenuManager>(scene);
        Add<Purchaser>(scene);
        Add<Obderex_adsController_Applovin>(scene);
        Add<RatingManager>(scene);
        Add<Obderex_ExternalFunctions>(scene);
        Add<ClearByPercent>(scene);
        DateOverrideScript date = Add<DateOverrideScript>(scene);
        date.override_year = 2025;
        date.override_month = 1;
        date.override_day = 1;

        // The block colour lists have three shades for each mode except borders, which has one;
        // each board list has two.
        BlockColourController blocks = Add<BlockColourController>(scene);
        blocks.SquaresColours = new List<Color> { new Color(0.5f, 0.7f, 1f), new Color(0.2f, 0.5f, 1f), new Color(0.1f, 0.3f, 0.7f) };
        blocks.BordersColours = new List<Color> { new Color(1f, 0.6f, 0.2f) };
        blocks.HexaColours = new List<Color> { new Color(0.6f, 1f, 0.6f), new Color(0.2f, 0.8f, 0.2f), new Color(0.1f, 0.5f, 0.1f) };
        blocks.BombsColours = new List<Color> { new Color(1f, 0.5f, 0.5f), new Color(0.9f, 0.2f, 0.2f), new Color(0.6f, 0.1f, 0.1f) };
        blocks.TimedColours = new List<Color> { new Color(1f, 1f, 0.6f), new Color(1f, 0.9f, 0.2f), new Color(0.7f, 0.6f, 0.1f) };
        BoardColourController boards = Add<BoardColourController>(scene);
        boards.squaresColours = new[] { new Color(0.9f, 0.9f, 0.95f), new Color(0.8f, 0.8f, 0.9f) };
        boards.bordersColours = new[] { new Color(0.95f, 0.9f, 0.85f), new Color(0.9f, 0.8f, 0.7f) };
        boards.hexaColours = new[] { new Color(0.9f, 0.95f, 0.9f), new Color(0.8f, 0.9f, 0.8f) };
        boards.bombsColours = new[] { new Color(0.95f, 0.9f, 0.9f), new Color(0.9f, 0.8f, 0.8f) };
        boards.timedColours = new[] { new Color(0.95f, 0.95f, 0.85f), new Color(0.9f, 0.9f, 0.7f) };

        Add<FacebookInitialisation>(scene);
        Add<Obderex_FacebookController>(scene);
        Add<EditorOnlyController>(scene);
        Add<ConsoleProRemoteServer>(scene);
        Add<iPhoneXCheck>(scene);
        Obderex_GameController controller = Add<Obderex_GameController>(scene);
        controller.InstructionsPrefab = (GameObject)Resources.Load("UIScreens/InstructionsScreen");
        controller.RatingScreenPrefab = (GameObject)Resources.Load("UIScreens/RatingScreen");

        // The canvas is made inactive and becomes a root object, so it wakes together with the
        // rest of the list.
        GameObject canvas = Views.UI("UICanvas", null, false);
        scene.Add(canvas);
        controller.UICanvas = canvas.AddComponent<Canvas>();
        // PauseMenuController receives its PauseObjects while the canvas is still asleep, so the
        // reference exists before its Awake runs.
        GameObject pauseObjects = Views.PauseObjects(canvas);
        canvas.AddComponent<PauseMenuController>().PauseObjects = pauseObjects;
        Views.UI("InteractionShield", canvas).AddComponent<InteractionShield>();

        // Activation follows list order, so ThemeManager and AudioManager wake first and the
        // canvas wakes last.
        foreach (GameObject go in scene)
        {
            go.SetActive(true);
        }
        // The menu opens only after every object has woken.
        controller.LoadMainMenu();
    }

    /// <summary>
    /// A scene object holding T, asleep until the scene wakes.
    /// </summary>
    static T Add<T>(List<GameObject> scene) where T : Component
    {
        // The object is named after the type and switched off before AddComponent, so Awake waits
        // until the scene activates it.
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        scene.Add(go);
        return go.AddComponent<T>();
    }
}
