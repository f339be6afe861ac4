// Stand-in for the AppLovin ad SDK (an ad service, not rebuilt): loads always succeed, a shown ad
// closes at once, and every event goes to the listener object as the SDK sends it.
using System;
using UnityEngine;

public static class AppLovin
{
    static bool consent, ageRestricted, interstitial, rewarded, banner;
    static string listener;

    /// <summary>How the next rewarded video ends: HIDDENREWARDED (watched to the end),
    /// USERCLOSEDEARLY (then hidden) or REWARDTIMEOUT (never shown). Only a test sets it; it goes
    /// back to watched after use.</summary>
    public static string NextRewardedEnd = "HIDDENREWARDED";

    /// <summary>Whether the banner is on the screen.</summary>
    public static bool IsBannerShown => banner;

    internal static void Reset()
    {
        consent = ageRestricted = interstitial = rewarded = banner = false;
        listener = null;
        NextRewardedEnd = "HIDDENREWARDED";
    }

    static void Send(string ev) => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev);

    public static void InitializeSdk() => Console.WriteLine("AppLovin: SDK initialised");
    public static bool HasUserConsent() => consent;
    public static void SetHasUserConsent(string hasConsent) => consent = hasConsent == "true";
    public static bool IsAgeRestrictedUser() => ageRestricted;
    public static void SetIsAgeRestrictedUser(string isRestricted) => ageRestricted = isRestricted == "true";
    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;

    public static void PreloadInterstitial(string placement)
    {
        interstitial = true;
        Send("LOADEDINTER");
    }

    public static bool HasPreloadedInterstitial(string placement) => interstitial;

    public static void ShowInterstitial()
    {
        if (!interstitial) return;
        interstitial = false;
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial(string placement)
    {
        rewarded = true;
        Send("LOADEDREWARDED");
    }

    public static bool IsIncentInterstitialReady(string placement) => rewarded;

    public static void ShowRewardedInterstitial()
    {
        if (!rewarded) return;
        rewarded = false;
        string end = NextRewardedEnd;
        NextRewardedEnd = "HIDDENREWARDED";
        if (end == "REWARDTIMEOUT")
        {
            Send(end);
            return;
        }
        Send("DISPLAYEDREWARDED");
        Send("VIDEOBEGAN");
        if (end == "HIDDENREWARDED")
        {
            Send("VIDEOSTOPPED");
            Send("REWARDAPPROVED");
        }
        else Send(end);
        Send("HIDDENREWARDED");
    }

    public static void ShowAd(float x, float y)
    {
        banner = true;
        Send("DISPLAYEDBANNER");
    }

    public static void HideAd()
    {
        banner = false;
        Send("HIDDENBANNER");
    }
}
