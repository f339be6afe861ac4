/// <summary>
/// Holds the PlayerPrefs key strings shared by Purchaser, the ads controller, RatingManager and the
/// daily-challenge state.
/// </summary>
public class Obderex_PrefKeys
{
    public static readonly string HasRemovedAds = "noads";
    public static readonly string HasRated = "rated";

  
    // Daily Challenge

    public static readonly string LastDailyStarted = "lastdailystarted";
    public static readonly string LastDailyCompleted = "lastdailycompleted";

    public static readonly string DailyHighscore = "dailyhighscore";
    public static readonly string DailyStreak = "dailystreak";
}
