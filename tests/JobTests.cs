/*
 * Drives the game end to end through its screens by object name. Each test sets the prefs it
 * needs, starts the world with Start or Play, clicks buttons, advances time with Wait, and checks
 * texts, visibility, prefs and the printed output. GameWorld holds the steps the tests share:
 * naming and unlocking mode slots, starting a mode without its instructions, forcing a game over,
 * and the checks that the pause and settings overlays have in common. Some tests read or set the
 * singletons GamePlay, GameDataManager, BlockManager and AudioManager directly, for example a
 * score or filled cells just before a game over.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>World with the steps the job and rule tests share.</summary>
public abstract class GameWorld : World
{
    /// <summary>
    /// Index i % 5 picks the mode name, and i / 5 + 1 is the tier digit, which the first five slots
    /// omit: slot 0 gives "bestscore_plus" and slot 7 gives "bestscore_2hexa".
    /// </summary>
    static readonly string[] Modes = { "plus", "borders", "hexa", "bomb", "timer" };
    /// <summary>
    /// The line printed when the store page opens; the overlays' Rate link and the rating screen's
    /// Rate both check for it.
    /// </summary>
    protected const string StoreUrl = "OpenURL: https://play.google.com/store/apps/details?id=com.example.bloxy";

    /// <summary>Best-score key of mode slot i (column + 5 * tier).</summary>
    protected static string Key(int i) => "bestscore_" + (i < 5 ? "" : (i / 5 + 1).ToString()) + Modes[i % 5];

    /// <summary>Stores the best scores that unlock the first n modes, no more.</summary>
    protected static void Unlock(int n)
    {
        // Slot i gets 25 * (i + 1) for i up to n - 2, and slot k opens once slot k - 1 holds 25 *
        // k. For example, Unlock(7) writes 25, 50 ... 150 to slots 0 to 5, which leaves slot 6
        // open and slot 7 asking for 175. Slot 0 needs no score, so Unlock(1) writes nothing.
        for (int i = 0; i < n - 1; i++) PlayerPrefs.SetInt(Key(i), 25 * (i + 1));
    }

    /// <summary>Starts, opens the mode screen and plays the button's mode, every mode marked played.</summary>
    protected static void Play(string button)
    {
        // HasPlayed keys go by mode name, not by tier, so marking all five skips the instructions
        // screen on any page, and the button click goes straight into the game.
        foreach (string mode in Modes) PlayerPrefs.SetInt("HasPlayed" + mode, 1);
        Start();
        Click("Start");
        Click(button);
    }

    protected static void Die()
    {
        // Ends the game as if no block fits, then runs one engine frame before the caller checks
        // the screens.
        GamePlay.instance.OnGameOver(DeathReason.NoSpace);
        Engine.Frame();
    }

    protected static bool Shown(string name) => Find(name) != null;

    /// <summary>
    /// Reads the "_Size" float of the blur image's material. A name that was never set reads as 0
    /// in the stub material.
    /// </summary>
    protected static float Blur() => Find("BlurBackground").GetComponent<Image>().material.GetFloat("_Size");

    protected static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;

    /// <summary>The pause and settings overlays' shared buttons: reset no-ads and remove ads (unpaid).</summary>
    protected void NoAdsButtonsWork()
    {
        // Callers set noads to 1 first, so the remove-ads button starts hidden. After ResetNoAds
        // it can be clicked, and its purchase fails in this world.
        Assert.False(Shown("removeAdsButton"));
        Click("ResetNoAds");
        Assert.Equal(0, PlayerPrefs.GetInt("noads"));
        Click("removeAdsButton");
        Assert.Contains("Purchase Failed", Output);
    }

    /// <summary>The overlays' rate, Facebook and share links, and sound off.</summary>
    protected void LinkAndSoundButtonsWork()
    {
        // Each link only prints a line, so the checks search Output for the opened address and the
        // share text.
        Click("Rate");
        Click("Facebook");
        Click("Share");
        Assert.Contains(StoreUrl, Output);
        Assert.Contains("OpenURL: https://www.facebook.com/ExampleStudio/", Output);
        Assert.Contains("Share: Check out Bloxy!", Output);
        // This check expects sound to be on when it starts, and it leaves sound off; the settings
        // test clicks the toggle again to see the on sprite.
        Click("ToggleSound");
        Assert.False(AudioManager.instance.isSoundEnabled);
        Assert.Equal("SoundOff", Sprite("SoundToggleImage"));
    }
}

public class JobTests : GameWorld
{
    [Fact]
    public void ModeSelectShowsUnlockedPagesAndOpensOnTheHighest()
    {
        // Unlock(7) opens slots 0 to 6. Page two's squares (slot 5) shows 150 and borders (slot 6)
        // is open, while hexa (slot 7) is dimmed to alpha 0.3 and asks for 25 * 7 = 175.
        Unlock(7);
        Start();
        Click("Start");
        Assert.False(Shown("startScreen"));
        Assert.Equal("25", TextOf("squaresButton"));
        Assert.Equal("150", TextOf("squaresButton2"));
        Assert.True(CanClick("bordersButton2"));
        Assert.False(CanClick("hexaButton2"));
        Assert.Equal(0.3f, Find("hexaButton2").GetComponent<CanvasGroup>().alpha);
        Assert.Equal("Score 175 to unlock", TextOf("hexaUnlock2"));
        Assert.True(Shown("medModeObjects"));
        Assert.False(Shown("hardModeObjects"));
        // Page index 1 is the medium page, the highest one with an open mode. It agrees with the
        // medium objects being shown and the hard ones hidden.
        Assert.Equal(1, Find("horizontalScrollSnapRef").GetComponent<HorizontalScrollSnap>().CurrentPage());
        Click("backButton");
        Assert.True(Shown("startScreen"));
        Assert.False(Shown("mainScreen"));
    }

    [Fact]
    public void DebugButtonsShiftEveryBestScoreAndTheUnlocksFollow()
    {
        Start();
        Click("Start");
        // Each increment adds 25 to the best scores from bestscore_plus up to bestscore_6timer, so
        // two clicks put 50 in both.
        Click("IncrementHighscores");
        Click("IncrementHighscores");
        Assert.Equal(50, PlayerPrefs.GetInt("bestscore_plus"));
        Assert.Equal(50, PlayerPrefs.GetInt("bestscore_6timer"));
        Assert.Equal("50", TextOf("hexaButton"));
        // Slot 3 needs 25 * 3 = 75 in slot 2, which holds only 50, so bombs stays locked.
        Assert.False(CanClick("bombsButton"));
        Assert.Equal("Score 75 to unlock", TextOf("bombsUnlock"));
        // One decrement takes 25 off. Slot 0 at 25 opens borders, which needs 25, but slot 1 at 25
        // keeps hexa, which needs 50, shut.
        Click("DecrementHighscores");
        Assert.Equal(25, PlayerPrefs.GetInt("bestscore_3hexa"));
        Assert.True(CanClick("bordersButton"));
        Assert.False(CanClick("hexaButton"));
        // Reset zeroes the scores, so even borders locks again and asks for 25.
        Click("ResetHighscores");
        Assert.Equal(0, PlayerPrefs.GetInt("bestscore_5bomb"));
        Assert.False(CanClick("bordersButton"));
        Assert.Equal("Score 25 to unlock", TextOf("bordersUnlock"));
    }

    [Fact]
    public void ModeButtonOpensInstructionsFirstThenTheGameAtItsDifficulty()
    {
        // Unlock(6) opens slots 0 to 5. Slot 5's own best (bestscore_2plus) is then set to 100, so
        // the in-game best-score text can be traced to that key.
        Unlock(6);
        PlayerPrefs.SetInt("bestscore_2plus", 100);
        Start();
        Click("Start");
        // HasPlayedplus is unset, so the first click opens the instructions instead of the game.
        Click("squaresButton2");
        Assert.Equal("Squares", TextOf("Gamemode_Text"));
        Assert.False(Shown("GamePlay"));
        Click("Back_Button");
        // Marking the mode name as played is enough for the tier-two button to skip straight into
        // the game.
        PlayerPrefs.SetInt("HasPlayedplus", 1);
        Click("squaresButton2");
        Assert.False(Shown("InstructionsScreen"));
        Assert.Equal("100", TextOf("txtBestScore"));
    }

    [Fact]
    public void InstructionsDescribeTheModeAndPlayStartsIt()
    {
        // Unlock(2) opens the first two slots, squares and borders.
        Unlock(2);
        Start();
        Click("Start");
        Click("bordersButton");
        Assert.Equal("Borders", TextOf("Gamemode_Text"));
        Assert.Equal("Borders_Instructions", TextOf("Instructions_Text"));
        Assert.Equal("BordersImage", Sprite("RefImage"));
        // Back from the instructions returns to the mode screen without starting a game.
        Click("Back_Button");
        Assert.False(Shown("InstructionsScreen"));
        Assert.True(Shown("mainScreen"));
        Click("bordersButton");
        // Play both marks the mode as played and starts the game, with the pause button usable.
        Click("Play_Button");
        Assert.Equal(1, PlayerPrefs.GetInt("HasPlayedborders"));
        Assert.False(Shown("InstructionsScreen"));
        Assert.True(Shown("GamePlay"));
        Assert.True(CanClick("Pause"));
    }

    [Fact]
    public void DailyOpensTheDaysModeAndAFinishedGameGrowsTheStreak()
    {
        // The stored last-started and last-completed days are the day before the overridden one,
        // with a daily best of 50 and a streak of 3.
        PlayerPrefs.SetInt(Obderex_PrefKeys.DailyHighscore, 50);
        PlayerPrefs.SetInt(Obderex_PrefKeys.LastDailyStarted, 20241231);
        PlayerPrefs.SetInt(Obderex_PrefKeys.LastDailyCompleted, 20241231);
        PlayerPrefs.SetInt(Obderex_PrefKeys.DailyStreak, 3);
        Start();
        // Without the override, the date label is today's month abbreviation and day, in lower
        // case.
        Assert.Equal((DateTime.Today.ToString("MMM") + " " + DateTime.Today.Day).ToLower(), TextOf("dateText"));
        Assert.Equal("3", TextOf("streakText"));
        // The label is checked only after leaving and re-entering the start screen with the
        // override on. The override also draws a GUI label.
        DateOverrideScript.instance.override_date = true;
        Click("Start");
        Click("backButton");
        Assert.Equal("jan 1", TextOf("dateText"));
        Assert.Contains("Overriding Date", Engine.GuiLabels);
        // Opening the daily on a new day prints its seed and zeroes the daily best before the
        // instructions show.
        Click("Daily");
        Assert.Contains("\tSeed: 20250101", Output);
        Assert.Equal(0, PlayerPrefs.GetInt(Obderex_PrefKeys.DailyHighscore));
        Assert.True(Shown("InstructionsScreen"));
        Click("Play_Button");
        // Play stores the day as last started but writes no HasPlayed key for the daily mode.
        Assert.Equal(20250101, PlayerPrefs.GetInt(Obderex_PrefKeys.LastDailyStarted));
        Assert.False(PlayerPrefs.HasKey("HasPlayed" + GamePlay.GamePlayMode));
        GameDataManager.instance.score = 10;
        Die();
        // Skipping the continue and quitting finishes the daily. The streak goes from 3 to 4, and
        // the score of 10 becomes the daily best.
        Click("SkipContinue");
        Click("quitButton");
        Assert.Equal("4", TextOf("streakText"));
        Assert.Equal(10, PlayerPrefs.GetInt(Obderex_PrefKeys.DailyHighscore));
    }

    [Fact]
    public void GameShowsScoresAndAdsAndTheTimedClockEndsIt()
    {
        // Unlock(5) opens slots 0 to 4, the last of which is timer; its best score is then set to
        // 40.
        Unlock(5);
        PlayerPrefs.SetInt("bestscore_timer", 40);
        Start();
        // Spend the ads preloaded at launch, so the game's own preloads show.
        AppLovin.ShowInterstitial();
        AppLovin.NextRewardedEnd = "REWARDTIMEOUT";
        AppLovin.ShowRewardedInterstitial();
        PlayerPrefs.SetInt("HasPlayedtimer", 1);
        Click("Start");
        Click("timerButton");
        Assert.Equal("0", TextOf("txtScore"));
        Assert.Equal("40", TextOf("txtBestScore"));
        // The banner shows in the game, and both ad kinds are preloaded again after the launch
        // ones were spent.
        Assert.True(AppLovin.IsBannerShown);
        Assert.True(AppLovin.HasPreloadedInterstitial(null));
        Assert.True(AppLovin.IsIncentInterstitialReady(null));
        // The timed clock ends the game between 59.5 and 60.1 seconds, with NoTime as the printed
        // reason.
        Wait(59.5f);
        Assert.False(Shown("GameOverScreen"));
        Wait(0.6f);
        Assert.True(Shown("GameOverScreen"));
        Assert.Contains("Game Over: NoTime", Output);
    }

    [Fact]
    public void PauseMenuPausesAndItsButtonsWork()
    {
        Play("squaresButton");
        // noads at 1 is the precondition that NoAdsButtonsWork needs.
        PlayerPrefs.SetInt("noads", 1);
        Click("Pause");
        // After one second the game is paused, the overlay is up, the blur is near 0.7 (checked to
        // one decimal) and the banner is hidden.
        Wait(1);
        Assert.True(GamePlay.instance.isGamePaused);
        Assert.True(Shown("PauseMenuObject"));
        Assert.Equal(0.7f, Blur(), 1);
        Assert.False(AppLovin.IsBannerShown);
        NoAdsButtonsWork();
        LinkAndSoundButtonsWork();
        Click("ReturnToPlay");
        // After 1.2 seconds the game runs again, the overlay and blur are gone, and the banner is
        // back.
        Wait(1.2f);
        Assert.False(GamePlay.instance.isGamePaused);
        Assert.False(Shown("PauseMenuObject"));
        Assert.False(Shown("BlurBackground"));
        Assert.True(AppLovin.IsBannerShown);
        // A score and a filled cell are set so that the restart can be seen clearing both.
        GameDataManager.instance.score = 30;
        BlockManager.instance.cells[0] = true;
        Click("Pause");
        Click("restartButton");
        Assert.Equal("0", TextOf("txtScore"));
        Assert.False(BlockManager.instance.cells[0]);
        Assert.False(Shown("PauseMenuObject"));
        Click("Pause");
        // Quit leaves the game for the mode screen and hides the pause button.
        Click("quitButton");
        Assert.False(Shown("GamePlay"));
        Assert.False(Shown("Pause"));
        Assert.True(Shown("mainScreen"));
    }

    [Fact]
    public void SettingsMenuOpensClosesAndItsButtonsWork()
    {
        // noads at 1 is the precondition that NoAdsButtonsWork needs. Settings opens from the
        // start screen, with no game running.
        PlayerPrefs.SetInt("noads", 1);
        Start();
        Click("OpenSettingsBtn");
        Wait(1);
        Assert.True(Shown("SettingsMenuObject"));
        Assert.Equal(0.7f, Blur(), 1);
        NoAdsButtonsWork();
        // Restore purchases only prints a failure on this platform.
        Click("restorePurchasesButton");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Output);
        LinkAndSoundButtonsWork();
        // LinkAndSoundButtonsWork left the sound off, so this click turns it back on and the
        // toggle shows SoundOn.
        Click("ToggleSound");
        Assert.Equal("SoundOn", Sprite("SoundToggleImage"));
        Click("CloseSettings");
        Wait(1.2f);
        Assert.False(Shown("SettingsMenuObject"));
        Assert.False(Shown("BlurBackground"));
        Assert.True(CanClick("OpenSettingsBtn"));
    }

    [Fact]
    public void GameOverOffersOneContinueThatResumesTheGame()
    {
        Unlock(5);
        PlayerPrefs.SetInt("bestscore_timer", 20);
        Play("timerButton");
        // A score of 24 beats the stored best of 20, and ten cells are filled before the clock
        // runs out at 60.1 seconds.
        GameDataManager.instance.score = 24;
        for (int i = 0; i < 10; i++) BlockManager.instance.cells[i] = true;
        Wait(60.1f);
        // The new best is shown and saved at once, and the footer stays hidden while the continue
        // offer runs.
        Assert.Equal("24", TextOf("newHighScoreTxt"));
        Assert.Equal(24, PlayerPrefs.GetInt("bestscore_timer"));
        Assert.False(Shown("footerButtons"));
        Wait(2.5f);
        // After 2.5 more seconds the countdown fill is about half, compared to one decimal.
        Assert.Equal(0.5f, Find("countdownImage").GetComponent<Image>().fillAmount, 1);
        // Continuing closes the game-over screen and leaves 3 of the 10 filled cells, and the game
        // can be paused again.
        Click("Continue");
        Assert.False(Shown("GameOverScreen"));
        Assert.Equal(3, BlockManager.instance.cells.Count(c => c));
        Assert.True(CanClick("Pause"));
        // The clock starts over, so the second game over comes between 59.5 and 60.1 seconds
        // later.
        Wait(59.5f);
        Assert.False(Shown("GameOverScreen"));
        Wait(0.6f);
        Assert.Equal("24", TextOf("basicScoreTxt"));
        Assert.Equal("24", TextOf("oldHighScoreTxt"));
        // The second game over offers no continue, and the old best now equals the score of 24.
        Assert.False(Shown("countdownObjects"));
        // Splitting on the phrase gives two parts, so exactly one interstitial was displayed in
        // the whole test.
        Assert.Equal(2, Output.Split("Interstitial Displayed").Length);
        Click("quitButton");
        Assert.False(Shown("GameOverScreen"));
        Assert.True(Shown("mainScreen"));
    }

    [Fact]
    public void RatingScreenSkipsOrOpensTheStorePage()
    {
        // Squares is slot 0 and needs no unlock.
        Start();
        Click("Start");
        Click("squaresButton");
        Click("Play_Button");
        GameDataManager.instance.score = 25;
        Die();
        // After the continue is skipped, a score of 25 brings up the rating screen. Skip closes it
        // and leaves rated at 0.
        Click("SkipContinue");
        Assert.True(Shown("RatingScreen"));
        Click("Skip");
        Assert.False(Shown("RatingScreen"));
        Assert.Equal(0, PlayerPrefs.GetInt("rated"));
        // Next puzzle leads to the instructions' Play button and a new game.
        Click("nextPuzzleButton");
        Click("Play_Button");
        Assert.True(Shown("GamePlay"));
        // A score of 50 brings the rating screen back. Rate opens the store page, stores rated as
        // 1 and closes the screen.
        GameDataManager.instance.score = 50;
        Die();
        Click("SkipContinue");
        Click("Rate");
        Assert.Contains(StoreUrl, Output);
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Assert.False(Shown("RatingScreen"));
    }
}
