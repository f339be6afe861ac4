/*
 * Exercises the game's rules through its screens and static calls: mode unlocking from saved
 * bests, score and goal lookups, the pages the mode picker shows, instruction contents, the
 * date-based daily seed and streak, ad choices at game over and on continue, new-best display,
 * next-puzzle routing, and guards against repeated overlay clicks. Saved values are written to
 * PlayerPrefs before Start, because the progress and unlock state asserted afterwards is read from
 * them. Ad outcomes are searched in Output only from the length recorded just before the step, so
 * earlier log text cannot satisfy an assertion.
 */
using System;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

public class RulesTests : GameWorld
{
    /// <summary>
    /// Unlocking stops at the first saved score below its goal. A lone 24 unlocks nothing past the
    /// first mode. The pair 25, 49 gives 2 because 49 misses the second goal. The triple 25, 0, 75
    /// also gives 2 because the zero stops the chain before 75 is reached. Five met scores give 6.
    /// </summary>
    [Theory]
    [InlineData(new int[0], 1)]
    [InlineData(new[] { 24 }, 1)]
    [InlineData(new[] { 25, 49 }, 2)]
    [InlineData(new[] { 25, 0, 75 }, 2)]
    [InlineData(new[] { 25, 50, 75, 100, 125 }, 6)]
    public void ModesUnlockInOrderUpToTheFirstUnmetGoal(int[] scores, int unlocked)
    {
        // Scores are stored per mode index before Start, so the progress text read afterwards
        // reflects them.
        for (int i = 0; i < scores.Length; i++) PlayerPrefs.SetInt(Key(i), scores[i]);
        Start();
        Assert.Equal(unlocked + " / 30", TextOf("progressMadeText"));
    }

    /// <summary>
    /// Best and goal come from the same mode and difficulty pair. Modes 0 and 31 and difficulty 7
    /// lie outside the valid ranges and give -1 for both, and an out-of-range goal counts as
    /// reached. Mode 1 at difficulty 1 reads bestscore_plus (3) against a goal of 25, which is not
    /// reached; mode 5 at difficulty 6 reads bestscore_6timer (7) but has no goal.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 3, 25, false)]
    [InlineData(5, 6, 7, -1, true)]
    [InlineData(0, 1, -1, -1, true)]
    [InlineData(31, 1, -1, -1, true)]
    [InlineData(1, 7, -1, -1, true)]
    public void ScoreLookupsGiveMinusOneOutsideTheirRange(int mode, int difficulty, int best, int goal, bool reached)
    {
        // Two bests are seeded so that in-range lookups have known non-default values to return.
        PlayerPrefs.SetInt("bestscore_plus", 3);
        PlayerPrefs.SetInt("bestscore_6timer", 7);
        Start();
        ProgressScript progress = ProgressScript.instance;
        Assert.Equal(best, progress.GetHighScore(mode, difficulty));
        Assert.Equal(goal, progress.GetUnlockScore(mode, difficulty));
        Assert.Equal(reached, progress.GetIfGoalReached(mode, difficulty));
    }

    /// <summary>
    /// The picker shows five modes a page and opens on page (unlocked - 1) / 5. For example, 10
    /// gives page 1 and 11 gives page 2, up to page 5 at 26. Objects for the page after the last
    /// unlocked one stay hidden, and the pagination icon for page 1 shows only when more than the
    /// first page exists.
    /// </summary>
    [Theory]
    [InlineData(5, "easyModeObjects", "medModeObjects", 0)]
    [InlineData(6, "medModeObjects", "hardModeObjects", 1)]
    [InlineData(10, "medModeObjects", "hardModeObjects", 1)]
    [InlineData(11, "hardModeObjects", "advModeObjects", 2)]
    [InlineData(15, "hardModeObjects", "advModeObjects", 2)]
    [InlineData(16, "advModeObjects", "mastModeObjects", 3)]
    [InlineData(20, "advModeObjects", "mastModeObjects", 3)]
    [InlineData(21, "mastModeObjects", "wizModeObjects", 4)]
    [InlineData(25, "mastModeObjects", "wizModeObjects", 4)]
    [InlineData(26, "wizModeObjects", null, 5)]
    public void ModeScreenShowsPagesUpToTheHighestUnlockedAndOpensThere(int unlocked, string last, string hidden, int page)
    {
        // Unlocking is set up before Start so the picker is built from it.
        Unlock(unlocked);
        Start();
        Click("Start");
        Assert.True(Shown(last));
        if (hidden != null) Assert.False(Shown(hidden));
        Assert.Equal(page > 0, Shown("paginationIcon1"));
        // The scroll snap must already sit on the highest unlocked page, not on the first.
        Assert.Equal(page, Find("horizontalScrollSnapRef").GetComponent<HorizontalScrollSnap>().CurrentPage());
    }

    /// <summary>
    /// Each mode button leads to an instructions view whose title, body text and reference sprite
    /// are checked by name. Five modes are unlocked first, covering the four buttons listed.
    /// </summary>
    [Theory]
    [InlineData("squaresButton", "Squares", "Squares_Instructions", "SquaresImage")]
    [InlineData("hexaButton", "Hexa", "Hexagons_Instructions", "HexagonsImage")]
    [InlineData("bombsButton", "Bombs", "Bombs_Instructions", "BombsImage")]
    [InlineData("timerButton", "Timed", "Timed_Instructions", "TimedImage")]
    public void InstructionsShowTheChosenModesTitleTextAndImage(string button, string title, string text, string image)
    {
        Unlock(5);
        Start();
        Click("Start");
        Click(button);
        Assert.Equal(title, TextOf("Gamemode_Text"));
        Assert.Equal(text, TextOf("Instructions_Text"));
        Assert.Equal(image, Sprite("RefImage"));
    }

    /// <summary>
    /// The seed packs today's date as year * 10000 + month * 100 + day, so month 3, day 9 adds 309.
    /// The month string is the abbreviated name, and the day has no leading zero. Once
    /// override_date is set, all three follow the override instead, with a lowercase month name.
    /// </summary>
    [Fact]
    public void DailySeedAndDateFollowTodayOrTheOverride()
    {
        Start();
        DateTime today = DateTime.Today;
        Assert.Equal(today.Year * 10000 + today.Month * 100 + today.Day, DailySeedController.GetDailySeed());
        Assert.Equal(today.ToString("MMM"), DailySeedController.GetMonthString());
        Assert.Equal(today.Day.ToString(), DailySeedController.GetDayString());
        // The override is set after Start and read straight away, so it takes effect on the next
        // call with no reload.
        DateOverrideScript.instance.override_date = true;
        Assert.Equal(20250101, DailySeedController.GetDailySeed());
        Assert.Equal("jan", DailySeedController.GetMonthString());
        Assert.Equal("1", DailySeedController.GetDayString());
    }

    /// <summary>
    /// Month 12 gets its own name; 13 lies outside the twelve months and yields the fallback name.
    /// </summary>
    [Theory]
    [InlineData(12, "dec")]
    [InlineData(13, "nul")]
    public void OverrideMonthNamesItsMonthOrNul(int month, string name)
    {
        Start();
        DateOverrideScript.instance.override_date = true;
        DateOverrideScript.instance.override_month = month;
        Assert.Equal(name, DailySeedController.GetMonthString());
    }

    /// <summary>
    /// Opening the daily twice under the same override date must give the same mode title both
    /// times.
    /// </summary>
    [Fact]
    public void DailyPicksTheSameModeForTheSameDate()
    {
        Start();
        DateOverrideScript.instance.override_date = true;
        Click("Daily");
        string mode = TextOf("Gamemode_Text");
        Click("Back_Button");
        Click("Daily");
        Assert.Equal(mode, TextOf("Gamemode_Text"));
    }

    /// <summary>
    /// The override date is the reference day. A last completion on the day before grows the streak
    /// from 3 to 4, one two days earlier resets it to 1, and one on the same day leaves it at 3. In
    /// every case the last-completed key becomes the override date.
    /// </summary>
    [Theory]
    [InlineData(20241231, 3, 4)]
    [InlineData(20241230, 3, 1)]
    [InlineData(20250101, 3, 3)]
    public void DailyStreakGrowsOnTheNextDayOnly(int lastCompleted, int streak, int expected)
    {
        PlayerPrefs.SetInt(Obderex_PrefKeys.LastDailyCompleted, lastCompleted);
        PlayerPrefs.SetInt(Obderex_PrefKeys.DailyStreak, streak);
        Start();
        DateOverrideScript.instance.override_date = true;
        Click("Daily");
        Click("Play_Button");
        // The daily game is ended directly through OnGameOver, and the streak and last-completed
        // keys are read right after.
        GamePlay.instance.OnGameOver(DeathReason.NoSpace);
        Assert.Equal(expected, PlayerPrefs.GetInt(Obderex_PrefKeys.DailyStreak));
        Assert.Equal(20250101, PlayerPrefs.GetInt(Obderex_PrefKeys.LastDailyCompleted));
    }

    /// <summary>
    /// On a first death the continue countdown replaces the footer buttons unless the device is
    /// offline; no ads setting changes that. On a later death, after one continue, no countdown
    /// shows, and an interstitial appears only when ads are on, the device is online and one is
    /// still preloaded.
    /// </summary>
    [Theory]
    [InlineData(true, false, false, true, true, false)]
    [InlineData(true, true, false, true, true, false)]
    [InlineData(true, false, true, true, false, false)]
    [InlineData(false, false, false, true, false, true)]
    [InlineData(false, true, false, true, false, false)]
    [InlineData(false, false, true, true, false, false)]
    [InlineData(false, false, false, false, false, false)]
    public void GameOverOffersContinueOrInterstitialByCase(bool firstDeath, bool noAds, bool offline, bool interstitial, bool countdown, bool shown)
    {
        Play("squaresButton");
        if (!firstDeath)
        {
            // Dying and continuing once makes the next death a repeat, which moves the choice from
            // the continue offer to an interstitial.
            Die();
            Click("Continue");
        }
        // Showing an interstitial early uses up the preloaded one, which gives the case with
        // nothing left to show.
        if (!interstitial) AppLovin.ShowInterstitial();
        PlayerPrefs.SetInt("noads", noAds ? 1 : 0);
        if (offline) Application.internetReachability = NetworkReachability.NotReachable;
        // The Output length is taken here so that only messages written by the coming death are
        // searched.
        int before = Output.Length;
        Die();
        Assert.Equal(countdown, Shown("countdownObjects"));
        Assert.Equal(!countdown, Shown("footerButtons"));
        Assert.Equal(shown, Output.Substring(before).Contains("Interstitial Displayed"));
    }

    /// <summary>
    /// A rewarded video plays only when ads are on, the device is online and a video is loaded. The
    /// game resumes unless that video is closed early, so a timeout, removed ads, no connection or
    /// no loaded video all resume without playing.
    /// </summary>
    [Theory]
    [InlineData(false, false, true, "HIDDENREWARDED", true, true)]
    [InlineData(false, false, true, "USERCLOSEDEARLY", false, true)]
    [InlineData(false, false, true, "REWARDTIMEOUT", true, false)]
    [InlineData(true, false, true, "HIDDENREWARDED", true, false)]
    [InlineData(false, true, true, "HIDDENREWARDED", true, false)]
    [InlineData(false, false, false, "HIDDENREWARDED", true, false)]
    public void ContinueResumesUnlessTheVideoIsClosedEarly(bool noAds, bool offline, bool loaded, string end, bool resumed, bool played)
    {
        Play("squaresButton");
        // The first rewarded end is set to a timeout so the optional early show below only uses up
        // the loaded video; the real outcome is set after it.
        AppLovin.NextRewardedEnd = "REWARDTIMEOUT";
        if (!loaded) AppLovin.ShowRewardedInterstitial();
        AppLovin.NextRewardedEnd = end;
        int before = Output.Length;
        Die();
        // Ads and connectivity change after the death, so they apply at the Continue click rather
        // than at the game-over screen.
        PlayerPrefs.SetInt("noads", noAds ? 1 : 0);
        if (offline) Application.internetReachability = NetworkReachability.NotReachable;
        Click("Continue");
        Assert.Equal(!resumed, Shown("GameOverScreen"));
        Assert.Equal(!resumed, Shown("restartButton"));
        // Resumed play shows as a clickable Pause button, with the game-over screen and the
        // restart button gone.
        Assert.Equal(resumed, CanClick("Pause"));
        Assert.Equal(played, Output.Substring(before).Contains("Video Playback Began"));
    }

    /// <summary>
    /// Only a score strictly above the saved best counts as new. A score of 24 over a best of 20
    /// shows the new-best object with 24. The same 24 against 24 or against 30 shows the basic
    /// score with the old best beside it. Either way the saved best ends as the larger value.
    /// </summary>
    [Theory]
    [InlineData(20, 24, true)]
    [InlineData(24, 24, false)]
    [InlineData(30, 24, false)]
    public void GameOverShowsANewBestOnlyAboveTheOldOne(int best, int score, bool newBest)
    {
        PlayerPrefs.SetInt("bestscore_plus", best);
        Play("squaresButton");
        // The score is set directly after the game starts, so the death reports that value.
        GameDataManager.instance.score = score;
        Die();
        Assert.Equal(newBest, Shown("newHighScoreObject"));
        Assert.Equal(score.ToString(), TextOf(newBest ? "newHighScoreTxt" : "basicScoreTxt"));
        if (!newBest) Assert.Equal(best.ToString(), TextOf("oldHighScoreTxt"));
        Assert.Equal(Math.Max(best, score), PlayerPrefs.GetInt("bestscore_plus"));
    }

    /// <summary>
    /// From a best of 0, a score of 25 crosses the first goal, so the next-puzzle button replaces
    /// restart. A score of 24, or a best already at 25, unlocks nothing. The rating screen appears
    /// only on an unlock while rated is 0.
    /// </summary>
    [Theory]
    [InlineData(0, 25, 0, true, true)]
    [InlineData(0, 25, 1, true, false)]
    [InlineData(0, 24, 0, false, false)]
    [InlineData(25, 30, 0, false, false)]
    public void UnlockingAModeOffersTheNextPuzzleAndAskForARating(int best, int score, int rated, bool unlocked, bool prompt)
    {
        PlayerPrefs.SetInt("bestscore_plus", best);
        PlayerPrefs.SetInt("rated", rated);
        Play("squaresButton");
        GameDataManager.instance.score = score;
        Die();
        // SkipContinue passes the continue offer, so the final game-over buttons are the ones
        // checked.
        Click("SkipContinue");
        Assert.Equal(unlocked, Shown("nextPuzzleButton"));
        Assert.Equal(!unlocked, Shown("restartButton"));
        Assert.True(Shown("quitButton"));
        Assert.Equal(prompt, Shown("RatingScreen"));
    }

    /// <summary>
    /// Each case plays the newest unlocked mode and scores 25 times the unlock count; for example,
    /// bombs with 4 unlocked scores 100. That unlocks the next mode in the chain squares, borders,
    /// hexa, bombs, timer, then back to plus. With that next mode unplayed, the next-puzzle button
    /// leaves the game-over screen and the game for its instructions.
    /// </summary>
    [Theory]
    [InlineData("squaresButton", 1, GameMode.borders, "Borders")]
    [InlineData("bordersButton", 2, GameMode.hexa, "Hexa")]
    [InlineData("hexaButton", 3, GameMode.bomb, "Bombs")]
    [InlineData("bombsButton", 4, GameMode.timer, "Timed")]
    [InlineData("timerButton", 5, GameMode.plus, "Squares")]
    public void NextPuzzleOpensTheNextModesInstructionsWhenUnplayed(string button, int unlocked, GameMode next, string title)
    {
        Unlock(unlocked);
        PlayerPrefs.SetInt("rated", 1);
        Play(button);
        // HasPlayed for the next mode is cleared after Play, so it counts as unplayed when the
        // button is pressed.
        PlayerPrefs.SetInt("HasPlayed" + next, 0);
        GameDataManager.instance.score = 25 * unlocked;
        Die();
        Click("SkipContinue");
        Click("nextPuzzleButton");
        Assert.False(Shown("GameOverScreen"));
        Assert.False(Shown("GamePlay"));
        Assert.Equal(title, TextOf("Gamemode_Text"));
    }

    /// <summary>
    /// When the next mode has been played, the game loads straight into it. Going from timed back
    /// to plus lands on difficulty 2, while squares to borders is at 1.
    /// </summary>
    [Theory]
    [InlineData("squaresButton", 1, GameMode.borders, 1)]
    [InlineData("timerButton", 5, GameMode.plus, 2)]
    public void NextPuzzleLoadsAPlayedNextModeAndTimedMovesUpADifficulty(string button, int unlocked, GameMode next, int difficulty)
    {
        Unlock(unlocked);
        PlayerPrefs.SetInt("rated", 1);
        Play(button);
        GameDataManager.instance.score = 25 * unlocked;
        Die();
        Click("SkipContinue");
        Click("nextPuzzleButton");
        // A tenth of a second passes so the load can complete before GamePlay is inspected.
        Wait(0.1f);
        Assert.True(Shown("GamePlay"));
        Assert.Equal(next, GamePlay.GamePlayMode);
        Assert.Equal(difficulty, GamePlay.instance.difficulty);
    }

    /// <summary>
    /// The settings button is hidden after quitting from pause and on the mode picker, and is
    /// clickable only back on the start screen.
    /// </summary>
    [Fact]
    public void SettingsButtonShowsOnTheStartScreenOnly()
    {
        Play("squaresButton");
        Click("Pause");
        Click("quitButton");
        Assert.False(Shown("OpenSettingsBtn"));
        Click("backButton");
        Assert.True(CanClick("OpenSettingsBtn"));
        Click("Start");
        Assert.False(Shown("OpenSettingsBtn"));
    }

    /// <summary>
    /// Removed ads alone or no connection alone keeps the banner hidden while the game itself still
    /// shows.
    /// </summary>
    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void GameShowsNoBannerWithAdsRemovedOrOffline(bool noAds, bool offline)
    {
        PlayerPrefs.SetInt("noads", noAds ? 1 : 0);
        if (offline) Application.internetReachability = NetworkReachability.NotReachable;
        Play("squaresButton");
        Assert.True(Shown("GamePlay"));
        Assert.False(AppLovin.IsBannerShown);
    }

    /// <summary>
    /// The click names run in order. Repeating an open or close step must log a refusal instead of
    /// acting twice, and restart or quit after resuming logs that the game is not paused.
    /// </summary>
    [Theory]
    [InlineData("Pause Pause", "Already Paused")]
    [InlineData("Pause ReturnToPlay ReturnToPlay", "Already Resumed")]
    [InlineData("Pause ReturnToPlay restartButton", "Game Not Paused, cannot restart")]
    [InlineData("Pause ReturnToPlay quitButton", "Game Not Paused, cannot quit")]
    [InlineData("OpenSettingsBtn OpenSettingsBtn", "Settings Already Open")]
    [InlineData("OpenSettingsBtn CloseSettings CloseSettings", "Settings Already Closed")]
    public void OverlaysIgnoreASecondOpenOrClose(string clicks, string message)
    {
        // Pause cases need a running game; settings cases need only the start screen.
        if (clicks.StartsWith("Pause")) Play("squaresButton");
        else Start();
        foreach (string name in clicks.Split(' ')) Click(name);
        Assert.Contains(message, Output);
    }
}
