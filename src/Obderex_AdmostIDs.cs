/// <summary>
/// Holds public static, reassignable string identifiers for the Admost ad service: an app ID plus
/// banner, interstitial and rewarded-video unit IDs, each as an Android and iOS pair, in a LIVE set
/// and a TEST set. Nothing in this class chooses between the sets or the platforms.
/// </summary>
public static class Obderex_AdmostIDs
{
    //Copy and paste IDs from Admost Websites here
    public static string LIVE_Android_ID = "YOUR_ADMOST_ANDROID_APP_ID";
    public static string LIVE_iOS_ID = "YOUR_ADMOST_IOS_APP_ID";

    public static string LIVE_Android_Banner_ID = "YOUR_ADMOST_ANDROID_BANNER_ID";
    public static string LIVE_iOS_Banner_ID = "YOUR_ADMOST_IOS_BANNER_ID";

    public static string LIVE_Android_Interstitial_ID = "YOUR_ADMOST_ANDROID_INTERSTITIAL_ID";
    public static string LIVE_iOS_Interstitial_ID = "YOUR_ADMOST_IOS_INTERSTITIAL_ID";

    public static string LIVE_Android_RewardVideo_ID = "YOUR_ADMOST_ANDROID_REWARDVIDEO_ID";
    public static string LIVE_iOS_RewardVideo_ID = "YOUR_ADMOST_IOS_REWARDVIDEO_ID";

    //[TEST]
    public static string TEST_Android_ID = "";
    public static string TEST_iOS_ID = "";

    public static string TEST_Android_Banner_ID = "";
    public static string TEST_iOS_Banner_ID = "";

    public static string TEST_Android_Interstitial_ID = "";
    public static string TEST_iOS_Interstitial_ID = "";

    public static string TEST_Android_RewardVideo_ID = "";
    public static string TEST_iOS_RewardVideo_ID = "";
}
