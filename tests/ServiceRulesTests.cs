/*
 * Pins down the rules behind the service features: block colour lookup by mode and shade, promo
 * index clamping and wrapping, the purchaser's error paths, the platforms where restore runs, and
 * how ad SDK events map to game events and reloads. The Promos helper at the end builds a
 * cross-promo manager by reflection. It fills private fields while the manager's object is
 * inactive, so the component wakes with its promos already set.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules, branches and error paths that jobs 12 to 21 rest on.</summary>
public class ServiceRulesTests : World
{
    /// <summary>
    /// Classic and plus both use the squares palette, and borders uses one colour for every shade.
    /// The other modes index LIGHT, NORMAL and DARK as 0, 1 and 2, and mode 0 or shade 3 falls back
    /// to white.
    /// </summary>
    [Theory]
    [InlineData(GameMode.classic, Shade.LIGHT, "Squares", 0)]
    [InlineData(GameMode.classic, Shade.NORMAL, "Squares", 1)]
    [InlineData(GameMode.classic, Shade.DARK, "Squares", 2)]
    [InlineData(GameMode.plus, Shade.LIGHT, "Squares", 0)]
    [InlineData(GameMode.plus, Shade.NORMAL, "Squares", 1)]
    [InlineData(GameMode.plus, Shade.DARK, "Squares", 2)]
    [InlineData(GameMode.borders, Shade.LIGHT, "Borders", 0)]
    [InlineData(GameMode.borders, Shade.NORMAL, "Borders", 0)]
    [InlineData(GameMode.borders, Shade.DARK, "Borders", 0)]
    [InlineData(GameMode.hexa, Shade.LIGHT, "Hexa", 0)]
    [InlineData(GameMode.hexa, Shade.NORMAL, "Hexa", 1)]
    [InlineData(GameMode.hexa, Shade.DARK, "Hexa", 2)]
    [InlineData(GameMode.bomb, Shade.LIGHT, "Bombs", 0)]
    [InlineData(GameMode.bomb, Shade.NORMAL, "Bombs", 1)]
    [InlineData(GameMode.bomb, Shade.DARK, "Bombs", 2)]
    [InlineData(GameMode.timer, Shade.LIGHT, "Timed", 0)]
    [InlineData(GameMode.timer, Shade.NORMAL, "Timed", 1)]
    [InlineData(GameMode.timer, Shade.DARK, "Timed", 2)]
    [InlineData((GameMode)0, Shade.NORMAL, null, 0)]
    [InlineData(GameMode.hexa, (Shade)3, null, 0)]
    public void BlockColourComesFromTheModesPaletteAtTheShadeElseWhite(GameMode mode, Shade shade, string palette, int index)
    {
        Start();
        var blocks = BlockColourController.instance;
        // Reflection reads the field named palette + "Colours", so "Hexa" gives HexaColours and
        // the expected value comes from the controller's own lists.
        Color expected = palette == null ? Color.white
            : ((List<Color>)typeof(BlockColourController).GetField(palette + "Colours").GetValue(blocks))[index];
        Assert.Equal(expected, blocks.GetBlockColour(mode, shade));
    }

    /// <summary>
    /// With three promos, indexes below 0 clamp to 0, those above 2 clamp to 2, and indexes in
    /// range return that promo.
    /// </summary>
    [Theory]
    [InlineData(-2, 0)]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    [InlineData(3, 2)]
    [InlineData(10, 2)]
    public void PromoIndexesClampToTheEnds(int index, int expected)
    {
        CrossPromoObject[] promos = Promos.Manager("1", "2", "3");
        Assert.Same(promos[expected], CrossPromoManager.GetPromo(index));
    }

    /// <summary>
    /// Four steps from the current promo wrap past the end once, and GetPromo follows each step. A
    /// second manager built with one promo leaves the first one's three in place: index 5 still
    /// clamps to the third, and no missing-promo error is logged.
    /// </summary>
    [Fact]
    public void NextPromoWrapsAndALaterManagerLeavesTheFirstOnesPromos()
    {
        CrossPromoObject[] promos = Promos.Manager("1", "2", "3");
        int current = System.Array.IndexOf(promos, CrossPromoManager.GetPromo());
        for (int i = 1; i <= 4; i++)
        {
            Assert.Same(promos[(current + i) % 3], CrossPromoManager.GetNextPromo());
            Assert.Same(promos[(current + i) % 3], CrossPromoManager.GetPromo());
        }
        Promos.Manager("4");
        // A frame passes so any start-up work of the second manager has run before the check.
        Engine.Frame();
        Assert.Same(promos[2], CrossPromoManager.GetPromo(5));
        Assert.DoesNotContain("No Assigned Promos", Output);
    }

    [Fact]
    public void AManagerWithoutPromosReportsIt()
    {
        // An empty list makes the manager log its missing-promo error.
        Promos.Manager();
        Assert.Contains("Error: No Assigned Promos", Output);
    }

    /// <summary>
    /// Three failures are covered: no payment, a product id the store does not know, and a purchase
    /// callback for another product. Each logs its own reason plus "Purchase Failed" and leaves
    /// noads at 0.
    /// </summary>
    [Theory]
    [InlineData("unpaid", "OnPurchaseFailed: FAIL. Product: 'bloxy_removeads', PurchaseFailureReason: PaymentDeclined")]
    [InlineData("unknown id", "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase")]
    [InlineData("unrecognised product", "ProcessPurchase: FAIL. Unrecognized product: 'other'")]
    public void FailedPurchasesReportFailureAndKeepAds(string failure, string log)
    {
        Start();
        // removeAdsID is static, so it is saved and put back in finally to keep later tests on the
        // real id.
        string id = Purchaser.removeAdsID;
        try
        {
            if (failure == "unknown id") Purchaser.removeAdsID = "bloxy_other";
            if (failure == "unrecognised product")
                Assert.Equal(PurchaseProcessingResult.Complete, Purchaser.instance.ProcessPurchase(new PurchaseEventArgs(new Product("other"))));
            else
                Purchaser.instance.BuyNoAds();
        }
        finally { Purchaser.removeAdsID = id; }
        Assert.Contains(log, Output);
        Assert.Contains("Purchase Failed", Output);
        Assert.DoesNotContain("Purchase Success", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("noads"));
    }

    /// <summary>
    /// Once noads is saved, a second paid attempt is refused before it reaches the store, so the
    /// asynchronous purchase line and the success line each appear once.
    /// </summary>
    [Fact]
    public void APaidPurchaseIsSavedOnceAndNotBoughtAgain()
    {
        Start();
        UnityPurchasing.PayNextPurchase();
        Purchaser.instance.BuyNoAds();
        Assert.Contains("ProcessPurchase: PASS. Product: bloxy_removeads", Output);
        Assert.Contains("Purchase Success", Output);
        Assert.Equal(1, PlayerPrefs.GetInt("noads"));

        UnityPurchasing.PayNextPurchase();
        Purchaser.instance.BuyNoAds();
        Assert.Contains("Already bought No Ads", Output);
        Assert.Single(Regex.Matches(Output, "Purchasing product asychronously"));
        Assert.Single(Regex.Matches(Output, "Purchase Success"));
    }

    [Fact]
    public void BeforeTheStoreIsInitialisedPurchasesAndRestoresFail()
    {
        // Without a frame after loading, the store is not initialised, so buying and restoring
        // both fail with a not-initialized log; one frame later, buying proceeds.
        SceneStart.Load();
        Purchaser.instance.BuyNoAds();
        Assert.Contains("BuyProductID FAIL. Not initialized.", Output);
        Assert.Contains("Purchase Failed", Output);
        Purchaser.instance.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("noads"));

        Engine.Frame();
        Purchaser.instance.BuyNoAds();
        Assert.Contains("Purchasing product asychronously: bloxy_removeads", Output);
    }

    /// <summary>
    /// Restore runs on iPhone and macOS players and logs that it started. On Android and Windows it
    /// logs the platform and stops.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, "RestorePurchases continuing: True")]
    [InlineData(RuntimePlatform.OSXPlayer, "RestorePurchases continuing: True")]
    [InlineData(RuntimePlatform.Android, "RestorePurchases FAIL. Not supported on this platform. Current = Android")]
    [InlineData(RuntimePlatform.WindowsPlayer, "RestorePurchases FAIL. Not supported on this platform. Current = WindowsPlayer")]
    public void PurchasesAreRestoredOnApplePlatformsOnly(RuntimePlatform platform, string log)
    {
        Start();
        Application.platform = platform;
        Purchaser.instance.RestorePurchases();
        Assert.Contains(log, Output);
        // The started line must appear exactly when the log says continuing.
        Assert.Equal(log.Contains("continuing"), Output.Contains("RestorePurchases started"));
    }

    /// <summary>
    /// Four SDK events map one to one onto the static game events. Reward approval, reward display
    /// and an interstitial load failure raise none of them.
    /// </summary>
    [Theory]
    [InlineData("HIDDENINTER", "InterstitialClosed")]
    [InlineData("HIDDENREWARDED", "VideoAdFinished")]
    [InlineData("USERCLOSEDEARLY", "VideoAdAborted")]
    [InlineData("REWARDTIMEOUT", "ShowVideoAdFailed")]
    [InlineData("REWARDAPPROVED", "")]
    [InlineData("DISPLAYEDREWARDED", "")]
    [InlineData("LOADINTERFAILED", "")]
    public void AdEventsRaiseTheMatchingGameEvent(string ev, string expected)
    {
        Start();
        var raised = new List<string>();
        // Each handler records its event's name, so the joined list shows both which events fired
        // and how many times.
        Obderex_adsController_Applovin.Eventhandler closed = () => raised.Add("InterstitialClosed"),
            finished = () => raised.Add("VideoAdFinished"), aborted = () => raised.Add("VideoAdAborted"), failed = () => raised.Add("ShowVideoAdFailed");
        Obderex_adsController_Applovin.OnInterstitialClosed += closed;
        Obderex_adsController_Applovin.OnVideoAdFinished += finished;
        Obderex_adsController_Applovin.OnVideoAdAborted += aborted;
        Obderex_adsController_Applovin.OnShowVideoAdFailed += failed;
        try { Find("ApplovinAdController").SendMessage("onAppLovinEventReceived", ev); }
        finally
        {
            // All four handlers are removed in finally because the events are static.
            Obderex_adsController_Applovin.OnInterstitialClosed -= closed;
            Obderex_adsController_Applovin.OnVideoAdFinished -= finished;
            Obderex_adsController_Applovin.OnVideoAdAborted -= aborted;
            Obderex_adsController_Applovin.OnShowVideoAdFailed -= failed;
        }
        Assert.Equal(expected, string.Join(",", raised));
    }

    /// <summary>
    /// Both ads are first used up, by showing the interstitial and a timed-out rewarded video. A
    /// load-failure event then makes only the ad of its own kind available again.
    /// </summary>
    [Theory]
    [InlineData("LOADINTERFAILED", true, false)]
    [InlineData("LOADREWARDEDFAILED", false, true)]
    public void AFailedLoadLoadsThatAdAgain(string ev, bool interstitial, bool rewarded)
    {
        Start();
        var ads = Obderex_adsController_Applovin.instance;
        ads.ShowInterstitial();
        AppLovin.NextRewardedEnd = "REWARDTIMEOUT";
        ads.ShowRewardedVideo();
        Assert.False(ads.IsAnInterstitialPreloaded() || ads.IsARewardVideoLoaded());
        Find("ApplovinAdController").SendMessage("onAppLovinEventReceived", ev);
        Assert.Equal(interstitial, ads.IsAnInterstitialPreloaded());
        Assert.Equal(rewarded, ads.IsARewardVideoLoaded());
    }
}

/// <summary>A cross promo manager with promos set as the editor would, before it wakes.</summary>
static class Promos
{
    /// <summary>
    /// Selects non-public instance fields, where the promo and manager keep the data normally set
    /// in the editor.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Returns the promos in the order given, each with apple_id set to its id and package_name
    /// built from it.
    /// </summary>
    public static CrossPromoObject[] Manager(params string[] ids)
    {
        var promos = new List<CrossPromoObject>();
        foreach (string id in ids)
        {
            var promo = ScriptableObject.CreateInstance<CrossPromoObject>();
            typeof(CrossPromoObject).GetField("apple_id", Private).SetValue(promo, id);
            typeof(CrossPromoObject).GetField("package_name", Private).SetValue(promo, "com.example.app" + id);
            promos.Add(promo);
        }
        var go = new GameObject("CrossPromoManager");
        // The object stays inactive while the component is added and its list is set, so Awake
        // runs only on reactivation with the promos already in place. Calling with no ids still
        // creates a manager, with an empty list.
        go.SetActive(false);
        var manager = go.AddComponent<CrossPromoManager>();
        typeof(CrossPromoManager).GetField("CrossPromos", Private).SetValue(manager, promos);
        go.SetActive(true);
        return promos.ToArray();
    }
}
