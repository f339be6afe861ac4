/*
 * Walks through the app's service features from launch as a player would: removing ads by purchase
 * and restore, the ad controller's setup and events, social SDK activations, settings links and
 * share text, theme colours, block and board palettes, cross promotion, debug and editor-only
 * tools, menu and reminder animations, and the device check, interaction shield and VR cursor.
 * Most tests call Start, drive the screens by object name, then check scene objects, saved
 * PlayerPrefs and the captured Output log. Static events and fields that a test changes are reset
 * in finally blocks so later tests start clean.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>One test a job for jobs 12 to 21, run from the start as a player would.</summary>
public class ServiceJobTests : World
{
    /// <summary>
    /// Goes from the start screen to a squares game with the same three clicks a player makes;
    /// several tests use it to reach gameplay.
    /// </summary>
    static void PlayGame()
    {
        Click("Start");
        Click("squaresButton");
        Click("Play_Button");
    }

    /// <summary>
    /// Maps a z angle in [0, 360) to (-180, 180] so tilts either way compare by sign; 350 becomes
    /// -10 and 10 stays 10.
    /// </summary>
    static float Angle(Transform t) => t.localEulerAngles.z > 180 ? t.localEulerAngles.z - 360 : t.localEulerAngles.z;

    /// <summary>
    /// An unpaid click fails and keeps both the button and noads at 0. A paid click saves noads,
    /// removes the button and shows a popup that is gone three seconds later. Restore logs a
    /// platform failure on the desktop player but continues once the platform is set to iPhone.
    /// Inside a game, the pause menu then has no remove-ads button and no banner shows.
    /// </summary>
    [Fact]
    public void RemoveAdsFailsUnpaidSavesWhenPaidAndRestoresOnAppleOnly()
    {
        Start();
        Click("OpenSettingsBtn");
        Click("removeAdsButton");
        Assert.Contains("Purchase Failed", Output);
        Assert.NotNull(Find("removeAdsButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("noads"));

        // Lets the following click go through as a paid purchase.
        UnityPurchasing.PayNextPurchase();
        Click("removeAdsButton");
        Assert.Equal(1, PlayerPrefs.GetInt("noads"));
        Assert.NotNull(Find("PurchaseSuccessfulPopup"));
        Assert.Null(Find("removeAdsButton"));
        Wait(3);
        Assert.Null(Find("PurchaseSuccessfulPopup"));

        Click("restorePurchasesButton");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Output);
        Assert.DoesNotContain("RestorePurchases continuing", Output);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Click("restorePurchasesButton");
        Assert.Contains("RestorePurchases continuing: True", Output);

        PlayGame();
        Click("Pause");
        Assert.NotNull(Find("PauseMenuObject"));
        Assert.Null(Find("removeAdsButton"));
        Assert.False(AppLovin.IsBannerShown);
    }

    /// <summary>
    /// At launch the ad SDK is initialised with consent and age restriction both false. An
    /// interstitial and a rewarded video are preloaded, and no banner shows until gameplay. Showing
    /// the interstitial raises OnInterstitialClosed once and leaves none preloaded, while a
    /// rewarded video is loaded again after one is shown.
    /// </summary>
    [Fact]
    public void AdsControllerSetsUpTheSdkPreloadsShowsTheBannerAndRaisesItsEvents()
    {
        Start();
        Assert.Contains("AppLovin: SDK initialised", Output);
        Assert.False(AppLovin.HasUserConsent());
        Assert.False(AppLovin.IsAgeRestrictedUser());
        Assert.NotNull(Find("ApplovinAdController"));
        var ads = Obderex_adsController_Applovin.instance;
        Assert.True(ads.IsAnInterstitialPreloaded());
        Assert.True(ads.IsARewardVideoLoaded());
        Assert.False(AppLovin.IsBannerShown);

        PlayGame();
        Assert.True(AppLovin.IsBannerShown);
        int closed = 0;
        Obderex_adsController_Applovin.Eventhandler onClosed = () => closed++;
        Obderex_adsController_Applovin.OnInterstitialClosed += onClosed;
        // The handler is removed in finally because the event is static and would otherwise carry
        // into later tests.
        try { ads.ShowInterstitial(); }
        finally { Obderex_adsController_Applovin.OnInterstitialClosed -= onClosed; }
        Assert.Equal(1, closed);
        Assert.False(ads.IsAnInterstitialPreloaded());
        ads.ShowRewardedVideo();
        Assert.True(ads.IsARewardVideoLoaded());
    }

    /// <summary>
    /// The activate event is logged twice by the end of Start. Pausing adds none, resuming adds
    /// exactly one, and the SDK initialisation line appears once throughout.
    /// </summary>
    [Fact]
    public void FacebookIsInitialisedAndTheAppActivatedAtStartAndOnEachResume()
    {
        Start();
        // Each count covers the whole Output, so every assertion measures the running total.
        int Activations() => Regex.Matches(Output, "FB: app event fb_mobile_activate_app").Count;
        Assert.Contains("FB: SDK initialised", Output);
        Assert.Equal(2, Activations());

        GameObject facebook = Find("Obderex_FacebookController");
        // SendMessage calls OnApplicationPause on the controller, with true for going to the
        // background and false for coming back.
        facebook.SendMessage("OnApplicationPause", true);
        Assert.Equal(2, Activations());
        facebook.SendMessage("OnApplicationPause", false);
        Assert.Equal(3, Activations());
        Assert.Single(Regex.Matches(Output, "FB: SDK initialised"));
    }

    /// <summary>
    /// Each settings link is checked against the end of Output, so it must be the latest line
    /// written. The share text is cut from its first "Share: " and must name both store links.
    /// </summary>
    [Fact]
    public void SettingsOpenTheFacebookPageAndStorePageAndShareBothStoreLinks()
    {
        Start();
        Click("OpenSettingsBtn");
        Click("Facebook");
        Assert.EndsWith("OpenURL: https://www.facebook.com/ExampleStudio/", Output.TrimEnd());
        Click("Rate");
        Assert.EndsWith("OpenURL: https://play.google.com/store/apps/details?id=com.example.bloxy", Output.TrimEnd());
        Click("Share");
        string share = Output.Substring(Output.IndexOf("Share: "));
        Assert.StartsWith("Share: Check out Bloxy!", share);
        Assert.Contains("On iOS (http://itunes.apple.com/app/id0000000000)", share);
        Assert.Contains("Android (https://play.google.com/store/apps/details?id=com.example.bloxy)!", share);
    }

    /// <summary>
    /// Themed texts take the colour at start and follow each change to isDarkTheme. That holds even
    /// for a text whose screen was left when the theme changed, which is why progressMadeText is
    /// checked only after returning from the picker.
    /// </summary>
    [Fact]
    public void ThemedTextsTakeTheThemeColourNowAndOnEveryChange()
    {
        Start();
        Color Colour(string name) => Find(name).GetComponent<Text>().color;
        Assert.Equal(Color.black, Colour("progressMadeText"));
        Assert.Equal(Color.black, Colour("VersionNumberDisplay"));

        ThemeManager.instance.isDarkTheme = true;
        Assert.Equal(Color.white, Colour("progressMadeText"));
        Assert.Equal(Color.white, Colour("VersionNumberDisplay"));

        Click("Start");
        ThemeManager.instance.isDarkTheme = false;
        Assert.Equal(Color.black, Colour("VersionNumberDisplay"));
        Click("backButton");
        Assert.Equal(Color.black, Colour("progressMadeText"));
    }

    /// <summary>
    /// Hexa DARK gives its third colour and timer LIGHT its first. Borders gives its first colour
    /// even for DARK. Every board palette must be non-empty.
    /// </summary>
    [Fact]
    public void BlocksTakeTheirModesShadeAndEveryModeHasABoardPalette()
    {
        Start();
        var blocks = BlockColourController.instance;
        Assert.Equal(blocks.HexaColours[2], blocks.GetBlockColour(GameMode.hexa, Shade.DARK));
        Assert.Equal(blocks.TimedColours[0], blocks.GetBlockColour(GameMode.timer, Shade.LIGHT));
        Assert.Equal(blocks.BordersColours[0], blocks.GetBlockColour(GameMode.borders, Shade.DARK));
        var boards = BoardColourController.instance;
        foreach (Color[] palette in new[] { boards.squaresColours, boards.bordersColours, boards.hexaColours, boards.bombsColours, boards.timedColours })
            Assert.NotEmpty(palette);
    }

    /// <summary>
    /// With three promos, an index above the end clamps to the last and a negative one to the
    /// first. GetNextPromo steps one past the current promo and wraps, and store links are built
    /// from each promo's ids. A polaroid added by hand is gone after one frame.
    /// </summary>
    [Fact]
    public void CrossPromotionGivesClampedAndWrappingPromosWithStoreLinksAndThePolaroidRemovesItself()
    {
        Start();
        CrossPromoObject[] promos = Promos.Manager("111", "222", "333");
        Assert.Same(promos[2], CrossPromoManager.GetPromo(10));
        Assert.Same(promos[0], CrossPromoManager.GetPromo(-1));
        int first = Array.IndexOf(promos, CrossPromoManager.GetPromo());
        // If the current promo is index 2, the next is (2 + 1) % 3 = 0, the first.
        Assert.Same(promos[(first + 1) % 3], CrossPromoManager.GetNextPromo());
        Assert.Equal("http://itunes.apple.com/app/id222", promos[1].StoreLinkiOS);
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.app222", promos[1].StoreLinkAndroid);

        new GameObject("Polaroid").AddComponent<CrossPromoPolaroidScript>();
        Assert.NotNull(Find("Polaroid"));
        Engine.Frame();
        Assert.Null(Find("Polaroid"));
    }

    /// <summary>
    /// Until IsInDebugMode is set, neither log form prints and the debug group is invisible and not
    /// interactable. After it is set, both log forms print and the group shows once the start
    /// screen is re-entered.
    /// </summary>
    [Fact]
    public void DebugToolsWorkOnlyInDebugModeAndEditorOnlyElementsShowOnlyWhenTheControllerShowsThem()
    {
        Start();
        Obderex_Debug_Console.Log("quiet");
        Obderex_Debug_Console.Log("quiet", Find("DebugObject"));
        Assert.DoesNotContain("Debug: quiet", Output);
        CanvasGroup debugGroup = Find("DebugObject").GetComponent<CanvasGroup>();
        Assert.Equal(0, debugGroup.alpha);
        Assert.False(debugGroup.interactable);

        Obderex_Debug_Controller.instance.IsInDebugMode = true;
        Obderex_Debug_Console.Log("loud");
        Obderex_Debug_Console.Log("context", Find("DebugObject"));
        Assert.Contains("Debug: loud", Output);
        Assert.Contains("Debug: context", Output);
        Click("Start");
        Click("squaresButton");
        Click("Back_Button");
        // The group is read again after the round trip through the picker and instructions, so its
        // state after that round trip is what is checked.
        debugGroup = Find("DebugObject").GetComponent<CanvasGroup>();
        Assert.Equal(1, debugGroup.alpha);
        Assert.True(debugGroup.interactable);

        // The editor-only object starts hidden. Two toggles leave ShowEditorOnlyElements true and
        // log one object found, and a third toggle hides it. ShowElement(true) has no effect while
        // the controller hides elements; once it shows them again, a false then true call makes
        // the object appear.
        Assert.Null(Find("EditorOnlyObject"));
        EditorOnlyController.instance.ToggleShow();
        EditorOnlyController.instance.ToggleShow();
        Assert.True(EditorOnlyController.instance.ShowEditorOnlyElements);
        Assert.Contains("Found 1 Editor Only Objects", Output);
        // The component is taken while the object is visible, because Find cannot see it once it
        // is hidden.
        EditorOnly editorOnly = Find("EditorOnlyObject").GetComponent<EditorOnly>();
        EditorOnlyController.instance.ToggleShow();
        Assert.Null(Find("EditorOnlyObject"));
        editorOnly.ShowElement(true);
        Assert.Null(Find("EditorOnlyObject"));
        EditorOnlyController.instance.ToggleShow();
        editorOnly.ShowElement(false);
        editorOnly.ShowElement(true);
        Assert.NotNull(Find("EditorOnlyObject"));

        // Filter and watch calls write the message followed by a command line naming the filter or
        // the watched value.
        ConsoleProDebug.LogToFilter("placed", "Blocks");
        Assert.Contains("placed\nCPAPI:{\"cmd\":\"Filter\" \"name\":\"Blocks\"}", Output);
        ConsoleProDebug.Watch("score", "12");
        Assert.Contains("score : 12\nCPAPI:{\"cmd\":\"Watch\" \"name\":\"score\"}", Output);
        Assert.Contains("Console Pro Remote Server is disabled in release mode", Output);

        // The date override label is drawn through the GUI only while override_date is on, and it
        // needs a frame to appear.
        Assert.DoesNotContain("Overriding Date", Engine.GuiLabels);
        DateOverrideScript.instance.override_date = true;
        Engine.Frame();
        Assert.Contains("Overriding Date", Engine.GuiLabels);
    }

    /// <summary>
    /// On the start screen, the Start pulse is near 1.25 and the hand near 1.18 at half a second,
    /// 1.5 and about 1 at one second, and the pulse is back near 1 at two seconds. On the picker
    /// the crown swings across zero while the icons scale, tilt and shake, and leaving resets them
    /// to a scale of 0.9 and zero angles. In a game the demo block turns -90 degrees a second while
    /// the reminder fades and then goes, setting lastInputTime.
    /// </summary>
    [Fact]
    public void MenuAndReminderAnimationsMoveOverFramesAndStop()
    {
        // Four modes get a best of 100 before Start.
        foreach (string mode in new[] { "plus", "borders", "hexa", "bomb" })
            PlayerPrefs.SetInt("bestscore_" + mode, 100);
        Start();
        Transform pulse = Find("Start").transform, hand = Find("handIcon").transform;
        Wait(0.5f);
        Assert.InRange(pulse.localScale.x, 1.2f, 1.3f);
        Assert.InRange(hand.localScale.x, 1.17f, 1.2f);
        Wait(0.5f);
        Assert.InRange(pulse.localScale.x, 1.47f, 1.5f);
        Assert.InRange(hand.localScale.x, 1f, 1.03f);
        Wait(1);
        Assert.InRange(pulse.localScale.x, 1f, 1.03f);

        Click("Start");
        Assert.Equal(Vector3.one, hand.localScale);
        Transform crown = Find("trophy").transform;
        Transform Icon(string button) => Find(button).GetComponent<MenuGameButtonScript>().icon.transform;
        Transform squares = Icon("squaresButton"), borders = Icon("bordersButton"), hexa = Icon("hexaButton"), bombs = Icon("bombsButton");
        Assert.True(Angle(crown) < -5);
        Wait(0.5f);
        Assert.True(Angle(crown) > 5);
        Assert.InRange(squares.localScale.x, 1f, 1.09f);
        Wait(0.25f);
        Assert.True(Angle(crown) < 5);
        Assert.True(Math.Abs(Angle(hexa)) > 10);
        Assert.True(bombs.localScale.x < 0.8f);
        float shake = 0;
        // Each pass advances one frame and keeps the largest tilt, so a small but nonzero shake
        // passes.
        for (int i = 0; i < 5; i++, Engine.Frame()) shake = Math.Max(shake, Math.Abs(Angle(borders)));
        Assert.InRange(shake, 0.0001f, 1.2f);
        Click("backButton");
        Assert.Equal(new Vector3(0.9f, 0.9f, 0), squares.localScale);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0), bombs.localScale);
        Assert.Equal(0, Angle(hexa));
        Assert.Equal(0, Angle(crown));

        PlayGame();
        Transform reminderHand = Find("hand").transform, block = Find("demoBlock").transform;
        Wait(0.25f);
        Assert.InRange(reminderHand.localScale.x, 1.01f, 1.19f);
        Assert.Equal(0, Angle(block));
        Wait(0.5f);
        Assert.Equal(-90, Angle(block), 2);
        Wait(1);
        Assert.Equal(180, Math.Abs(Angle(block)), 2);
        Wait(1);
        Assert.Equal(90, Angle(block), 2);
        GameObject reminder = Find("RotateReminder");
        Assert.InRange(reminder.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        // lastInputTime is still 0 while the reminder plays and takes a value only once the
        // reminder closes.
        Assert.Equal(0, GamePlay.instance.lastInputTime);
        Wait(0.5f);
        Assert.Null(Find("RotateReminder"));
        Assert.InRange(GamePlay.instance.lastInputTime, 2.5f, Time.time);
        // Reactivating the reminder restores full alpha, so it does not come back half faded.
        reminder.SetActive(true);
        Assert.Equal(1, reminder.GetComponent<CanvasGroup>().alpha);
    }

    /// <summary>
    /// The device check reports no iPhone X. When active, the interaction shield stays the last
    /// child of its canvas across screen changes, so it is drawn over them. The VR cursor follows
    /// the mouse, shares its position with VRInputModule and clicks only the object it is touching.
    /// </summary>
    [Fact]
    public void SmallPartsCheckTheDeviceShieldTheScreenAndDriveTheVrCursor()
    {
        Start();
        Assert.False(iPhoneXCheck.instance.isiPhoneX());

        Assert.Null(Find("InteractionShield"));
        GameObject shield = InteractionShield.instance.gameObject;
        shield.SetActive(true);
        Click("Daily");
        Transform canvas = shield.transform.parent;
        Assert.NotNull(Find("InstructionsScreen"));
        // Checked after the daily opens the instructions and again after going back, so the shield
        // keeps its place above newly shown screens.
        Assert.Same(shield.transform, canvas.GetChild(canvas.childCount - 1));
        Click("Back_Button");
        Assert.Same(shield.transform, canvas.GetChild(canvas.childCount - 1));
        shield.SetActive(false);

        VRCursor cursor = new GameObject("VRCursor").AddComponent<VRCursor>();
        cursor.xSens = 0.01f;
        cursor.ySens = 0.02f;
        Input.mousePosition = new Vector3(300, 500, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(3, 9, 0), cursor.transform.position);
        Assert.Equal(new Vector3(3, 9, 0), VRInputModule.cursorPosition);

        GameObject start = Find("Start");
        Collider collider = start.AddComponent<Collider>();
        cursor.gameObject.SendMessage("OnTriggerEnter", collider);
        Assert.Same(start, VRInputModule.targetObject);
        cursor.gameObject.SendMessage("OnTriggerExit", collider);
        Assert.Null(VRInputModule.targetObject);
        // After the trigger exit there is no target and the click does nothing; after entering
        // again, the same click opens the main screen.
        Input.PressMouseButton(0);
        Engine.Frame();
        Assert.Null(Find("mainScreen"));

        cursor.gameObject.SendMessage("OnTriggerEnter", collider);
        Input.PressMouseButton(0);
        Engine.Frame();
        Assert.NotNull(Find("mainScreen"));
    }
}
