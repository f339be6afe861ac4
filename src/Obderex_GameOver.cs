/*
 * Runs the game-over panel: shows the score or new record, offers a timed continue, then either
 * resumes play or shows the end buttons. The caller sets CanContinue and the scores before calling
 * StartContinueCountdown. Countdown expiry, a skip or a closed interstitial lead to
 * DidNotContinue, which picks restart or next puzzle and animates the buttons. Pressing continue
 * may play a rewarded video whose finish or failure resumes play through OnVideoAdWatched. Ad
 * routing depends on removed ads, being online and what is preloaded. The flow reads and clears
 * GamePlay singleton flags such as newHighScore, newModeUnlocked and IsGameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Obderex_GameOver : MonoBehaviour
{

    #region Variables

    /// <summary>
    /// Length in seconds of the continue countdown. The countdown divides the remaining time by it
    /// to get the ring fill, so it must be above zero.
    /// </summary>
    public float timerMaxTime = 5;

    private int score;
    private int bestScore;

    /// <summary>
    /// Seconds remaining in the continue countdown. RunContinue sets it to timerMaxTime and the
    /// countdown coroutine lowers it each frame.
    /// </summary>
    [ReadOnly] public float timeLeft;

    public Image countdownImage;

    /// <summary>
    /// Handle of the running countdown, kept so OnContinuePressed and OnSkipContinuePressed can
    /// stop it before acting.
    /// </summary>
    private IEnumerator countdownCoroutine;

    /// <summary>
    /// StartContinueCountdown reads this to choose between running the countdown and going straight
    /// to the end-of-game path.
    /// </summary>
    private bool CanContinue;

    public GameObject scoreObject;
    public GameObject highScoreObject;
    public GameObject footerButtons;
    public GameObject countdownObjects;
    public GameObject basicScoreObject;
    public GameObject oldHighScoreObject;
    public GameObject newHighScoreObject;
    public Text basicScoreTxt;
    public Text oldHighScoreTxt;
    public Text newHighScoreTxt;
    public GameObject Background;

    [Header("Button Intro Anim Vars")]
    public float speed;
    public float delayBetweenAnims;
    public iTween.EaseType easeType;
    public float distanceInX;
    public GameObject restartButton;
    public GameObject quitButton;
    public GameObject nextPuzzleButton;

    #endregion

    // Use this for initialization
    private void OnAwake()
    {
        CanContinue = false;
    }
    // Use this for initialization
    private void OnEnable()
    {
        PauseMenuController.instance.HidePauseObjects();
        // Subscriptions to the static ad events last only while the panel is enabled, and
        // OnDisable removes the same four handlers. A failed video show is routed to
        // OnVideoAdWatched, so the player still gets the continue.
        Obderex_adsController_Applovin.OnInterstitialClosed += DidNotContinue;
        Obderex_adsController_Applovin.OnVideoAdFinished += OnVideoAdWatched;
        Obderex_adsController_Applovin.OnVideoAdAborted += OnVideoAdSkipped;
        Obderex_adsController_Applovin.OnShowVideoAdFailed += OnVideoAdWatched;
        Obderex_adsController_Applovin.instance.HideBanner();
    }
    private void OnDisable()
    {
        Obderex_adsController_Applovin.OnInterstitialClosed -= DidNotContinue;
        Obderex_adsController_Applovin.OnVideoAdFinished -= OnVideoAdWatched;
        Obderex_adsController_Applovin.OnVideoAdAborted -= OnVideoAdSkipped;
        Obderex_adsController_Applovin.OnShowVideoAdFailed -= OnVideoAdWatched;

        // Scales go back to one because a ScaleFrom tween cut off by disabling would leave a
        // partial scale, which the next intro animation would then use as its end size.
        restartButton.transform.localScale = Vector3.one;
        quitButton.transform.localScale = Vector3.one;
        nextPuzzleButton.transform.localScale = Vector3.one;
    }

    //Parameter to set if it can Continue or not, decided by GamePlay.cs
    public void SetCanContinue(bool _canContinue)
    {
        CanContinue = _canContinue;
    }

    //Set Score, Bes Score, and reset new high score indicator
    public void SetScores(int _thisScore, GameMode _thisMode)
    {
        // bestScore is read before any write, so it holds the previous record. On a new high
        // score, the value stored under player_pref_string plus the mode name (suffix "plus" for
        // GameMode.plus) is replaced by this score and only the new-record view is shown.
        // Otherwise the score and the old best are shown side by side.
        score = _thisScore;
        bestScore = PlayerPrefs.GetInt(GamePlay.instance.player_pref_string + _thisMode.ToString(), 0);
        if (GamePlay.instance.newHighScore)
        {
            PlayerPrefs.SetInt(GamePlay.instance.player_pref_string + _thisMode.ToString(), score);
            oldHighScoreObject.SetActive(false);
            basicScoreObject.SetActive(false);
            newHighScoreObject.SetActive(true);
            newHighScoreTxt.text = score.ToString();
        }
        else
        {
            oldHighScoreObject.SetActive(true);
            basicScoreObject.SetActive(true);
            newHighScoreObject.SetActive(false);
            basicScoreTxt.text = score.ToString();
            oldHighScoreTxt.text = bestScore.ToString();
        }
    }

    //Based on "CanContinue, start countdown and decide if to show ad or not
    public void StartContinueCountdown()
    {
        // With continue allowed, the countdown runs whether or not ads were removed, but offline
        // play skips it. Without continue, an interstitial appears only when ads are on, the
        // device is online and one is preloaded. Its closing fires OnInterstitialClosed, which
        // reaches DidNotContinue later. Every other case calls DidNotContinue at once.
        if (CanContinue)
        {
            print("Can Continue");
            if (Obderex_adsController_Applovin.instance.HasRemovedAds)
            {
                RunContinue();
            }
            else if (!Obderex_adsController_Applovin.instance.isOnline())
            {
                DidNotContinue();
            }
            else
            {
                RunContinue();
            }
        }
        else
        {
            print("Can Not Continue");
            if (Obderex_adsController_Applovin.instance.HasRemovedAds)
            {
                DidNotContinue();
            }
            else if (!Obderex_adsController_Applovin.instance.isOnline())
            {
                DidNotContinue();
            }
            else if (Obderex_adsController_Applovin.instance.IsAnInterstitialPreloaded())
            {
                Obderex_adsController_Applovin.instance.ShowInterstitial();
            }
            else
            {
                DidNotContinue();
            }
        }
    }

    //This function is called if user either skips continue, or if countdown for continue timer ran out
    private void DidNotContinue()
    {
        // Exactly one of restart or next puzzle is shown, chosen by whether GamePlay unlocked a
        // new mode; quit is shown in both cases.
        if (!GamePlay.instance.newModeUnlocked)
        {//if a new mode IS NOT unlocked, enable restart button, disable next puzzle button and enable quit button
            restartButton.SetActive(true);
            nextPuzzleButton.SetActive(false);
            quitButton.SetActive(true);
        }
        else
        {//if a new mode IS unlocked, disable restart button, enable next puzzle button and enable quit button
            restartButton.SetActive(false);
            nextPuzzleButton.SetActive(true);
            quitButton.SetActive(true);
        }


        // The rating screen is requested only after a new mode is unlocked, and only for users who
        // have not rated yet.
        if (!RatingManager.instance.HasUserRated && GamePlay.instance.newModeUnlocked)
        {
            Obderex_GameController.instance.LoadRatingScreen();
        }
        GameOverButtonIntroAnims();
    }

    #region Anims
    public void GameOverButtonIntroAnims()
    {// have them animate at begining

        // AfterContinue runs first, so the countdown is hidden, the footer holding the buttons is
        // visible and the ad caches are topped up before the buttons animate.
        AfterContinue();

        if (!GamePlay.instance.newModeUnlocked)
        {
            // ScaleFrom snaps the button to zero and grows it back to its current scale; the first
            // button starts at once.
            iTween.ScaleFrom(restartButton,
                         iTween.Hash(
                               "scale", Vector3.zero,
                               "speed", speed,
                               "delay", 0f,
                               "easetype", easeType));

        }
        else
        {
            iTween.ScaleFrom(nextPuzzleButton,
                         iTween.Hash(
                               "scale", Vector3.zero,
                               "speed", speed,
                               "delay", 0f,
                               "easetype", easeType));
        }

        // Quit grows after delayBetweenAnims, so it follows the restart or next puzzle button.
        iTween.ScaleFrom(quitButton,
                     iTween.Hash(
                           "scale", Vector3.zero,
                           "speed", speed,
                           "delay", delayBetweenAnims,
                           "easetype", easeType));
    }
    #endregion

    private void RunContinue()
    {
        // Swaps the end buttons for the countdown view and restarts the clock from full. Storing
        // the enumerator lets the button handlers stop this exact run.
        countdownObjects.SetActive(true);
        footerButtons.SetActive(false);

        timeLeft = timerMaxTime;
        countdownCoroutine = countdown();
        StartCoroutine(countdownCoroutine);
    }

    private void AfterContinue()
    {
        // Ads are preloaded only when ads are on and the device is online, and only for the
        // interstitial or rewarded video that is not already loaded.
        countdownObjects.SetActive(false);
        footerButtons.SetActive(true);
        if (!Obderex_adsController_Applovin.instance.HasRemovedAds)
        {
            if (Obderex_adsController_Applovin.instance.isOnline())
            {
                if (!Obderex_adsController_Applovin.instance.IsAnInterstitialPreloaded())
                {
                    Obderex_adsController_Applovin.instance.PreloadInterstitial();
                }
                if (!Obderex_adsController_Applovin.instance.IsARewardVideoLoaded())
                {
                    Obderex_adsController_Applovin.instance.LoadRewardedVideo();
                }
            }
        }
    }

    public void OnContinuePressed()
    {
        // The countdown is stopped first so it cannot end the game while the ad or the continue
        // runs. A rewarded video is shown only when ads are on, the device is online and one is
        // loaded. Its finish or failure event calls OnVideoAdWatched, and an abort calls
        // OnVideoAdSkipped. In every other case the continue is granted immediately.
        StopCoroutine(countdownCoroutine);
        print("On Continue Pressed");
        if (Obderex_adsController_Applovin.instance.HasRemovedAds)
        {
            OnVideoAdWatched();
        }
        else if (!Obderex_adsController_Applovin.instance.isOnline())
        {
            OnVideoAdWatched();
        }
        else if (Obderex_adsController_Applovin.instance.IsARewardVideoLoaded())
        {
            Obderex_adsController_Applovin.instance.ShowRewardedVideo();


        }
        else
        {
            OnVideoAdWatched();
        }
    }

    public void OnSkipContinuePressed()
    {
        // Stops the countdown, then takes the same route as an expired countdown: an interstitial
        // when ads are on, the device is online and one is preloaded, otherwise DidNotContinue.
        StopCoroutine(countdownCoroutine);
        if (Obderex_adsController_Applovin.instance.HasRemovedAds)
        {
            print("Has Removed Ads");
            DidNotContinue();
        }
        else if (!Obderex_adsController_Applovin.instance.isOnline())
        {
            DidNotContinue();
        }
        else if (Obderex_adsController_Applovin.instance.IsAnInterstitialPreloaded())
        {
            Obderex_adsController_Applovin.instance.ShowInterstitial();
        }
        else
        {
            DidNotContinue();
        }
    }

    public void OnVideoAdWatched()
    {
        print("On Video Watched Called from GameOver");
        // Resumes play: clears the share of blocks that ClearByPercent supplies, brings back the
        // pause controls and restarts the game timer at its full value.
        BlockManager.instance.ClearPercentOfBlocks(ClearByPercent.instance.GetPercent());
        PauseMenuController.instance.ShowPauseObjects();
        GamePlay.instance.RestartTimer(GamePlay.instance.TotalTimerValue);
        // Banner and ad preloads are restored only when ads are on and the device is online.
        if (!Obderex_adsController_Applovin.instance.HasRemovedAds)
        {
            if (Obderex_adsController_Applovin.instance.isOnline())
            {
                Obderex_adsController_Applovin.instance.ShowBanner();
                if (!Obderex_adsController_Applovin.instance.IsAnInterstitialPreloaded())
                {
                    Obderex_adsController_Applovin.instance.PreloadInterstitial();
                }
                if (!Obderex_adsController_Applovin.instance.IsARewardVideoLoaded())
                {
                    Obderex_adsController_Applovin.instance.LoadRewardedVideo();
                }
            }
        }
        GamePlay.instance.CheckForRestObjectPlacing();
        GamePlay.instance.IsGameOver = false;

        // Destroying the panel ends the game-over screen. Destruction also runs OnDisable, which
        // drops the ad event handlers.
        if (this == null)
        {
            print("Game Over Does Not Exist");
        }
        else
        {
            print("Game Over Exists, deleting");
            Destroy(gameObject);
        }
    }
    public void OnVideoAdSkipped()
    {
        print("Video Skipped");
        DidNotContinue();
    }

    /// <summary>
    /// Runs one step per frame, lowering timeLeft by the frame time and setting the fill to the
    /// fraction left. With timerMaxTime 5, after 2 seconds the fill is 3 / 5 = 0.6. Once time runs
    /// out, it takes the same route as a skipped continue.
    /// </summary>
    IEnumerator countdown()
    {
        while (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            countdownImage.fillAmount = timeLeft / timerMaxTime;
            yield return null;
        }

        if (Obderex_adsController_Applovin.instance.HasRemovedAds)
        {
            DidNotContinue();
        }
        else if (!Obderex_adsController_Applovin.instance.isOnline())
        {
            DidNotContinue();
        }
        else if (Obderex_adsController_Applovin.instance.IsAnInterstitialPreloaded())
        {
            Obderex_adsController_Applovin.instance.ShowInterstitial();
        }
        else
        {
            DidNotContinue();
        }
    }

    public void OnRestartPressed()
    {
        print("On Restart Pressed");
        // For daily play, the random source is reseeded with the daily seed before the tray and
        // game data are reset.
        if (GamePlay.instance.isDaily)
        {
            DailySeedController.SeedRandomForDaily();
        }
        AudioManager.instance.PlayButtonClickSound();
        // Resets the tray and stored game data and marks the next try as the first. Further down,
        // the score texts go back to white.
        BlockTrayManager.instance.ResetGame();

        GameDataManager.instance.ResetGameData();
        GamePlay.instance.isFirstTry = true;

        PauseMenuController.instance.ShowPauseObjects();
        GamePlay.instance.RestartTimer(GamePlay.instance.TotalTimerValue);
        GamePlay.instance.txtScore.color = Color.white;
        GamePlay.instance.txtBestScore.color = Color.white;



        // Clearing isFirstEverGame and IsGameOver returns GamePlay to normal play. Banner and
        // preloads follow the same ads-on and online rule as after a continue.
        GamePlay.instance.isFirstEverGame = false;
        GamePlay.instance.IsGameOver = false;
        if (!Obderex_adsController_Applovin.instance.HasRemovedAds && Obderex_adsController_Applovin.instance.isOnline())
        {
            Obderex_adsController_Applovin.instance.ShowBanner();
            if (!Obderex_adsController_Applovin.instance.IsAnInterstitialPreloaded())
            {
                Obderex_adsController_Applovin.instance.PreloadInterstitial();
            }
            if (!Obderex_adsController_Applovin.instance.IsARewardVideoLoaded())
            {
                Obderex_adsController_Applovin.instance.LoadRewardedVideo();
            }
        }

        if (this == null)
        {
            print("Game Over Does Not Exist");
        }
        else
        {
            print("Game Over Exists, deleting");
            Destroy(gameObject);
        }
    }

    public void OnQuitPressed()
    {
        print("On Quit Pressed");

        AudioManager.instance.PlayButtonClickSound();

        // Resets the same game state as a restart, but hides the pause controls and hands control
        // to the main menu loader. The panel itself is not destroyed here.
        BlockTrayManager.instance.ResetGame();
        GameDataManager.instance.ResetGameData();
        GamePlay.instance.isFirstTry = true;

        PauseMenuController.instance.HidePauseObjects();

        Obderex_GameController.instance.LoadMainMenu();
    }

    public void OnNextPuzzlePressed()
    {
        print("Next Puzzle");
        AudioManager.instance.PlayButtonClickSound();
        BlockTrayManager.instance.ResetGame();
        GameDataManager.instance.ResetGameData();
        GamePlay.instance.isFirstTry = true;
        GamePlay.instance.IsGameOver = false;

        //set difficulty for next mode
        int currentDifficulty = GamePlay.instance.difficulty;
        // Timer mode advances the difficulty by one before wrapping back to plus; other modes keep
        // the current difficulty. Example: finishing timer at difficulty 3 loads plus at
        // difficulty 4.
        if (GamePlay.GamePlayMode == GameMode.timer) { //if the mode unlocked is timer, act like it was passed with one higher level
            currentDifficulty++;
        }
        //figure out what next mode will be and load it
        GameMode nextGameMode = GameMode.classic;
        // classic marks that no successor was found. Modes follow the cycle plus, borders, hexa,
        // bomb, timer and back to plus. Any other mode leaves classic in place and only prints a
        // message.
        switch (GamePlay.GamePlayMode)
        {
            case GameMode.plus:
                nextGameMode = GameMode.borders;
                break;
            case GameMode.borders:
                nextGameMode = GameMode.hexa;
                break;
            case GameMode.hexa:
                nextGameMode = GameMode.bomb;
                break;
            case GameMode.bomb:
                nextGameMode = GameMode.timer;
                break;
            case GameMode.timer:
                nextGameMode = GameMode.plus;
                break;
            default:
                break;
        }
        if (nextGameMode == GameMode.classic)
        {
            print("Something went wrong here!");
        }
        //destroy current gameplay object
        GameObject gameplay = GameObject.Find("GamePlay");
        if (gameplay != null)
        {
            Destroy(gameplay);
        }

        //set next gameplay mode
        GamePlay.GamePlayMode = nextGameMode;

        //Load gameplay or instructions
        if (PlayerPrefs.GetInt("HasPlayed" + nextGameMode, 0) == 0)
        {//loat instructions
            // A mode without a HasPlayed flag (a key such as HasPlayedborders, default 0) goes to
            // its instructions first; otherwise gameplay loads at the computed difficulty.
            Obderex_GameController.instance.LoadInstructions(nextGameMode, false);
        }
        else
        {//load gamplay
            Obderex_GameController.instance.LoadGameplayLate(nextGameMode, currentDifficulty, 1);
        }




        if (this == null)
        {
        }
        else
        {
            // The panel destroys itself last, after the next mode's load has been requested.
            Destroy(gameObject);
        }
    }

}
