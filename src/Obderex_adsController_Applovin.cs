/*
 * Wraps the AppLovin SDK as a singleton that survives scene loads. Awake initializes the SDK,
 * writes back the consent and age-restriction flags, registers this object as the SDK's message
 * listener, and starts loading an interstitial and a rewarded video. The SDK then reports ad
 * lifecycle events as strings to onAppLovinEventReceived. That method logs them, reloads after
 * load failures and after each rewarded video is hidden, and raises the static events game code
 * subscribes to. The remaining methods are thin SDK calls for banners, interstitials and rewarded
 * videos.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Obderex_adsController_Applovin : MonoBehaviour
{
    public delegate void Eventhandler();
    public static event Eventhandler OnVideoAdFinished;
    public static event Eventhandler OnVideoAdAborted;
    public static event Eventhandler OnShowVideoAdFailed;

    public static event Eventhandler OnInterstitialClosed;

    /// <summary>
    /// True only when the stored value is exactly 1, the value Purchaser writes after buying ad
    /// removal; a missing key reads as 0.
    /// </summary>
    public bool HasRemovedAds
    {
        get
        {
            if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 1)
                return true;

            return false;
        }
    }

    #region Singleton
    public static Obderex_adsController_Applovin instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            // Returning here stops a duplicate from initializing the SDK again or renaming itself
            // before it is destroyed.
            return;
        }

        DontDestroyOnLoad(gameObject);

        Debug.Log("!ad - Initialising Applovin");
        AppLovin.InitializeSdk();

        Debug.Log("!ad - Setting Privacy Settings");
        Debug.Log("!ad \t- Default to not collect data and say user is under 16");

        // Each flag is read from the SDK and written back unchanged as the string "true" or
        // "false".
        if (AppLovin.HasUserConsent())
        {
            AppLovin.SetHasUserConsent("true");
        }
        else
        {
            AppLovin.SetHasUserConsent("false");
        }
        if (!AppLovin.IsAgeRestrictedUser())
        {
            AppLovin.SetIsAgeRestrictedUser("false");
        }
        else
        {
            AppLovin.SetIsAgeRestrictedUser("true");
        }

        //Add the event listeners
        gameObject.name = "ApplovinAdController";
        // The SDK addresses its callbacks to a GameObject by name, so this string must match the
        // name set on the line above.
        AppLovin.SetUnityAdListener("ApplovinAdController");
        PreloadInterstitial();
        LoadRewardedVideo();
    }
    #endregion

    [Header("In Editor Settings")]
    public bool returnLoaded = true;
    public bool returnSkipped = false;
    public bool returnIsOnline = true;

    // Set when the user closes a rewarded video early, so its hiding grants no reward.
    private bool rewardedClosedEarly;

    /// <summary>
    /// Branches are tested in order by substring, so an event takes the first branch whose token it
    /// contains; REWARDAPPROVEDINFO comes before REWARDAPPROVED because "REWARDAPPROVEDINFO" also
    /// contains "REWARDAPPROVED" and would otherwise land in the shorter branch. Unmatched events
    /// are only logged.
    /// </summary>
    private void onAppLovinEventReceived(string ev)
    {
        Debug.Log("!ad - Event recieved: " + ev);

        if (ev.Contains("LOADEDINTER"))
        {
            Debug.Log("!ad \t- Interstitial Loaded");
        }
        else if (ev.Contains("LOADINTERFAILED"))
        {
            Debug.Log("!ad \t- Interstitial Failed To Load");
            // A failed interstitial or rewarded load is requested again at once; a failed banner
            // load is only logged.
            PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            Debug.Log("!ad \t- Reward Video Loaded");
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            Debug.Log("!ad \t- Reward Video Failed To Load");
            LoadRewardedVideo();
        }
        else if (ev.Contains("LOADEDBANNER"))
        {
            Debug.Log("!ad \t- Banner Loaded");
        }
        else if (ev.Contains("LOADBANNERFAILED"))
        {
            Debug.Log("!ad \t- Banner Failed To Load");
        }
        else if (ev.Contains("DISPLAYEDINTER"))
        {
            Debug.Log("!ad \t- Interstitial Displayed");
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            Debug.Log("!ad \t- Interstitial Hidden");

            if (OnInterstitialClosed != null)
            {
                OnInterstitialClosed();
            }
        }
        else if (ev.Contains("DISPLAYEDREWARDED"))
        {
            Debug.Log("!ad \t- Reward Video Displayed");
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            Debug.Log("!ad \t- Reward Video Hidden");

            // The reward fires only if USERCLOSEDEARLY did not arrive first: that event sets
            // rewardedClosedEarly and raises OnVideoAdAborted, so this hide skips
            // OnVideoAdFinished. The flag is cleared and a new video requested after every hide.
            if (OnVideoAdFinished != null && !rewardedClosedEarly)
            {
                OnVideoAdFinished();
            }
            rewardedClosedEarly = false;
            LoadRewardedVideo();
        }
        else if (ev.Contains("DISPLAYEDBANNER"))
        {
            Debug.Log("!ad \t- Banner Displayed");
        }
        else if (ev.Contains("HIDDENBANNER"))
        {
            Debug.Log("!ad \t- Banner Hidden");
        }
        else if (ev.Contains("CLICKED"))
        {
            Debug.Log("!ad \t- Ad Clicked, user Leaving App soon!");
        }
        else if (ev.Contains("VIDEOBEGAN"))
        {
            Debug.Log("!ad \t- Video Playback Began");
        }
        else if (ev.Contains("VIDEOSTOPPED"))
        {
            Debug.Log("!ad \t- Video Playback Stopped");
        }
        else if (ev.Contains("REWARDREJECTED"))
        {
            Debug.Log("!ad \t- Reward Rejected");
        }
        else if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            Debug.Log("!ad \t- Reward Approved with Info");
        }
        else if (ev.Contains("REWARDAPPROVED"))
        {
            Debug.Log("!ad \t- Reward Approved");
        }
        else if (ev.Contains("REWARDTIMEOUT"))
        {
            Debug.Log("!ad \t- Reward Timed out");

            // A reward timeout reaches listeners as a failed show.
            if (OnShowVideoAdFailed != null)
            {
                OnShowVideoAdFailed();
            }
        }
        else if (ev.Contains("USERCLOSEDEARLY"))
        {
            Debug.Log("!ad \t- Reward Video Closed Early");
            rewardedClosedEarly = true;

            if (OnVideoAdAborted != null)
            {
                OnVideoAdAborted();
            }
        }
        else if (ev.Contains("OPENEDFULLSCREEN"))
        {
            Debug.Log("!ad \t- Banner presented full screen content");
        }
        else if (ev.Contains("CLOSEDFULLSCREEN"))
        {
            Debug.Log("!ad \t- Banner fullscreen content dismissed");
        }
        else if (ev.Contains("LEFTAPPLICATION"))
        {
            Debug.Log("!ad \t- User has been taken out of the application");
        }
        else if (ev.Contains("DISPLAYFAILED"))
        {
            Debug.Log("!ad \t- Banner failed to show");
        }
    }

    //helper fucntions

    //Internet connection State
    public bool isOnline()
    {
        // Only NotReachable counts as offline; carrier or local-network reachability returns true
        // without testing an actual connection.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    public void ShowBanner()
    {
        AppLovin.ShowAd(-10000, -50000);
    }

    public void HideBanner()
    {
        AppLovin.HideAd();
    }

    public void PreloadInterstitial()
    {
        AppLovin.PreloadInterstitial(null);
    }

    public bool IsAnInterstitialPreloaded()
    {
       return AppLovin.HasPreloadedInterstitial(null);
    }

    public void ShowInterstitial()
    {
        // ShowInterstitial is called in both branches; the check only decides whether an error is
        // logged first.
        if (AppLovin.HasPreloadedInterstitial(null))
        {
            AppLovin.ShowInterstitial();
        }
        else
        {
            Debug.LogError("!ad - No interstitial preloaded");
            AppLovin.ShowInterstitial();
        }
    }

    public void LoadRewardedVideo()
    {
        AppLovin.LoadRewardedInterstitial(null);
    }

    public bool IsARewardVideoLoaded()
    {
        return AppLovin.IsIncentInterstitialReady(null);
    }

    public void ShowRewardedVideo()
    {
        // When no rewarded video is ready this only logs, and none of the static events fire, so
        // subscribers waiting on a result get no callback.
        if (AppLovin.IsIncentInterstitialReady(null))
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else
        {
            Debug.LogError("!ad - No reward video loaded");
        }
    }
}
