using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One game on the game screen: its mode, difficulty, clock, pause and game-over state. The
/// block-placing play itself is not part of this project.
/// </summary>
public class GamePlay : MonoBehaviour
{
    #region Singleton
    public static GamePlay instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Set by the callers right after LoadGameplay, so it is read from Start on.
    /// </summary>
    public static GameMode GamePlayMode;

    public int difficulty = 1;
    public bool isDaily;
    public bool isFirstTry = true;
    public bool isFirstEverGame;
    public bool IsGameOver;
    public bool newHighScore;
    public bool newModeUnlocked;

    public Text txtScore;
    public Text txtBestScore;

    /// <summary>
    /// Length of the Timed mode's clock in seconds.
    /// </summary>
    public float TotalTimerValue = 60;
    [ReadOnly] public float timeLeft;
    [ReadOnly] public bool isGamePaused;
    [ReadOnly] public float lastInputTime;

    /// <summary>
    /// Best-score key prefix that ProgressScript reads: "bestscore_" at difficulty 1, followed by the
    /// difficulty at 2 to 6.
    /// </summary>
    public string player_pref_string
    {
        get { return difficulty > 1 ? "bestscore_" + difficulty : "bestscore_"; }
    }

    void Start()
    {
        if (isDaily)
        {
            PlayerPrefs.SetInt(Obderex_PrefKeys.LastDailyStarted, DailySeedController.GetDailySeed());
        }
        timeLeft = TotalTimerValue;
        GameDataManager.instance.ResetGameData();
        txtBestScore.text = PlayerPrefs.GetInt(player_pref_string + GamePlayMode, 0).ToString();
    }

    void Update()
    {
        // Only the Timed mode has a clock; it stands still while paused or over.
        if (GamePlayMode == GameMode.timer && !isGamePaused && !IsGameOver)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                OnGameOver(DeathReason.NoTime);
            }
        }
    }

    public void TogglePauseGame(bool _paused)
    {
        isGamePaused = _paused;
    }

    public void RestartTimer(float _time)
    {
        timeLeft = _time;
    }

    public void ResetLastInputTime(Vector2 _inputPosition)
    {
        lastInputTime = Time.time;
    }

    /// <summary>
    /// Ends the game when the board has no free cell left.
    /// </summary>
    public void CheckForRestObjectPlacing()
    {
        if (!BlockManager.instance.HasFreeCell())
        {
            OnGameOver(DeathReason.NoSpace);
        }
    }

    public void OnGameOver(DeathReason _reason)
    {
        Debug.Log("Game Over: " + _reason);
        IsGameOver = true;

        int score = GameDataManager.instance.score;
        int mode = (int)GamePlayMode;
        newHighScore = score > PlayerPrefs.GetInt(player_pref_string + GamePlayMode, 0);
        // The goal is read before the game over screen stores a new best.
        ProgressScript.instance.CheckForProgress();
        newModeUnlocked = !ProgressScript.instance.GetIfGoalReached(mode, difficulty)
            && score >= ProgressScript.instance.GetUnlockScore(mode, difficulty);

        if (isDaily)
        {
            SaveDailyResult(score);
        }

        Obderex_GameOver gameOver = Obderex_GameController.instance.LoadGameOverScreen().GetComponent<Obderex_GameOver>();
        // A continue is offered once a game.
        gameOver.SetCanContinue(isFirstTry);
        isFirstTry = false;
        gameOver.SetScores(score, GamePlayMode);
        gameOver.StartContinueCountdown();
    }

    /// <summary>
    /// Keeps the day's best and the streak of days in a row with a finished daily game.
    /// </summary>
    void SaveDailyResult(int _score)
    {
        int today = DailySeedController.GetDailySeed();
        if (_score > PlayerPrefs.GetInt(Obderex_PrefKeys.DailyHighscore, 0))
        {
            PlayerPrefs.SetInt(Obderex_PrefKeys.DailyHighscore, _score);
        }

        int lastCompleted = PlayerPrefs.GetInt(Obderex_PrefKeys.LastDailyCompleted, 0);
        if (lastCompleted != today)
        {
            int streak = PlayerPrefs.GetInt(Obderex_PrefKeys.DailyStreak, 0);
            PlayerPrefs.SetInt(Obderex_PrefKeys.DailyStreak, lastCompleted == DayBefore(today) ? streak + 1 : 1);
            PlayerPrefs.SetInt(Obderex_PrefKeys.LastDailyCompleted, today);
        }
    }

    /// <summary>
    /// The seed of the day before a yyyymmdd seed, or -1 when the seed is no date.
    /// </summary>
    static int DayBefore(int _seed)
    {
        DateTime day;
        if (!DateTime.TryParseExact(_seed.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
        {
            return -1;
        }
        DateTime before = day.AddDays(-1);
        return (before.Year * 10000) + (before.Month * 100) + before.Day;
    }
}
