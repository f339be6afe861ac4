/*
 * Keeps the best scores stored in PlayerPrefs for five modes across six difficulties in a cached
 * array, and works out from them how many modes are unlocked. GetHighScores reads the stored
 * values into modeHighscores. CheckForProgress rereads them and walks the unlock requirements in
 * order. Every method that writes stored scores ends by calling both, so the cache and the static
 * unlock count follow each write. A mode and difficulty map to the array slot (mode - 1) +
 * (difficulty - 1) * 5, a layout shared by reads, lookups and requirement indexing.
 */
using UnityEngine;

public class ProgressScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance that wakes; other code reaches the cached scores and unlock checks
    /// through it.
    /// </summary>
    public static ProgressScript instance;

    /// <summary>
    /// Static, so one count is shared by every instance; OnEnable and CheckForProgress overwrite
    /// this initial value with a count that starts at 1.
    /// </summary>
    public static int modesUnlocked= 5;

    /// <summary>
    /// Minimum score per slot, indexed with the same mode-and-difficulty layout as modeHighscores;
    /// CheckForProgress reads its first totalModes - 1 entries, so it needs at least that many.
    /// </summary>
    public int[] modeUnlockRequirements;

    /// <summary>
    /// Bounds the mode numbers accepted by GetHighScore and GetUnlockScore, sets the size of
    /// modeHighscores in OnEnable and limits how many requirements CheckForProgress checks.
    /// </summary>
    public int totalModes=1;
    /// <summary>
    /// The initializer sizes this cache from modesUnlocked, but OnEnable replaces it with an array
    /// of totalModes slots before the first read.
    /// </summary>
    int[] modeHighscores = new int[modesUnlocked];

    
    void Awake()
    {
        // The first instance claims the static reference; any later one destroys its own
        // GameObject, so only one stays registered.
        if (instance == null)
        {
            instance = this;
        }
        else {
            Destroy(gameObject);
        }

    }
   
    void OnEnable()
    {
        modesUnlocked = 1;
        // The cache is rebuilt on every enable, so values read before a disable are dropped and
        // GetHighScores fills a fresh array.
        modeHighscores = new int[totalModes];
        GetHighScores();
        CheckForProgress();
    }
    /// <summary>
    /// Copies 30 stored scores into the cache. Difficulty 1 uses the prefix bestscore_ and
    /// difficulties 2 to 6 append their digit. Within each difficulty the modes go plus, borders,
    /// hexa, bomb, timer, so each group of five slots is one difficulty. A missing key reads as 0.
    /// </summary>
    void GetHighScores()
    {
        modeHighscores[0] =
            PlayerPrefs.GetInt("bestscore_" + GameMode.plus, 0);
        modeHighscores[1] =
            PlayerPrefs.GetInt("bestscore_" + GameMode.borders, 0);
        modeHighscores[2] =
            PlayerPrefs.GetInt("bestscore_" + GameMode.hexa, 0);
        modeHighscores[3] =
            PlayerPrefs.GetInt("bestscore_" + GameMode.bomb, 0);
        modeHighscores[4] =
            PlayerPrefs.GetInt("bestscore_" + GameMode.timer, 0);
        // From here on the prefix carries the difficulty digit; slot 5 starts difficulty 2, since
        // (1 - 1) + (2 - 1) * 5 = 5.
        modeHighscores[5] =
            PlayerPrefs.GetInt("bestscore_2" + GameMode.plus, 0);
        modeHighscores[6] =
            PlayerPrefs.GetInt("bestscore_2" + GameMode.borders, 0);
        modeHighscores[7] =
            PlayerPrefs.GetInt("bestscore_2" + GameMode.hexa, 0);
        modeHighscores[8] =
            PlayerPrefs.GetInt("bestscore_2" + GameMode.bomb, 0);
        modeHighscores[9] =
            PlayerPrefs.GetInt("bestscore_2" + GameMode.timer, 0);
        modeHighscores[10] =
            PlayerPrefs.GetInt("bestscore_3" + GameMode.plus, 0);
        modeHighscores[11] =
            PlayerPrefs.GetInt("bestscore_3" + GameMode.borders, 0);
        modeHighscores[12] =
            PlayerPrefs.GetInt("bestscore_3" + GameMode.hexa, 0);
        modeHighscores[13] =
            PlayerPrefs.GetInt("bestscore_3" + GameMode.bomb, 0);
        modeHighscores[14] =
            PlayerPrefs.GetInt("bestscore_3" + GameMode.timer, 0);
        modeHighscores[15] =
            PlayerPrefs.GetInt("bestscore_4" + GameMode.plus, 0);
        modeHighscores[16] =
            PlayerPrefs.GetInt("bestscore_4" + GameMode.borders, 0);
        modeHighscores[17] =
            PlayerPrefs.GetInt("bestscore_4" + GameMode.hexa, 0);
        modeHighscores[18] =
            PlayerPrefs.GetInt("bestscore_4" + GameMode.bomb, 0);
        modeHighscores[19] =
            PlayerPrefs.GetInt("bestscore_4" + GameMode.timer, 0);
        modeHighscores[20] =
            PlayerPrefs.GetInt("bestscore_5" + GameMode.plus, 0);
        modeHighscores[21] =
            PlayerPrefs.GetInt("bestscore_5" + GameMode.borders, 0);
        modeHighscores[22] =
            PlayerPrefs.GetInt("bestscore_5" + GameMode.hexa, 0);
        modeHighscores[23] =
            PlayerPrefs.GetInt("bestscore_5" + GameMode.bomb, 0);
        modeHighscores[24] =
            PlayerPrefs.GetInt("bestscore_5" + GameMode.timer, 0);
        modeHighscores[25] =
            PlayerPrefs.GetInt("bestscore_6" + GameMode.plus, 0);
        modeHighscores[26] =
            PlayerPrefs.GetInt("bestscore_6" + GameMode.borders, 0);
        modeHighscores[27] =
            PlayerPrefs.GetInt("bestscore_6" + GameMode.hexa, 0);
        modeHighscores[28] =
            PlayerPrefs.GetInt("bestscore_6" + GameMode.bomb, 0);
        modeHighscores[29] =
            PlayerPrefs.GetInt("bestscore_6" + GameMode.timer, 0);
    }

    /// <summary>
    /// Counts unlocked modes. The count starts at 1 and gains one for each leading slot whose score
    /// meets its requirement. It stops at the first slot that falls short, so a later slot that
    /// passes adds nothing after a miss.
    /// </summary>
    public void CheckForProgress() {
        // Reads the stored scores again first, so the count reflects PlayerPrefs even when this is
        // called from outside.
        GetHighScores();
        modesUnlocked = 1;
        // Checks at most totalModes - 1 slots, so the count can reach totalModes. Example:
        // requirements 10, 20, 30, scores 15, 5, 40 and totalModes 4 give 2, because slot 1 fails
        // and the loop breaks before reaching slot 2.
        for (int i = 0; i < totalModes - 1; i++)
        {
            if (modeHighscores[i] >= modeUnlockRequirements[i])
            {
                modesUnlocked += 1;
            }
            else {
                break;
            }
        }
    }

    //Gets the highscore for the given mode and difficulty
    public int GetHighScore(int _mode, int _difficulty) {
        // Accepts modes 1 to totalModes and difficulties 1 to 6. For mode 3 at difficulty 2 the
        // slot is (3 - 1) + (2 - 1) * 5 = 7, the bestscore_2 hexa entry. Anything outside the
        // range returns -1 without indexing.
        if (_mode > 0 && _mode < totalModes + 1 && _difficulty >0 && _difficulty<7) {
            return modeHighscores[((_mode - 1) + ((_difficulty - 1) * 5))];
        }
        else{   
            return -1;
        }
    }

    //Gets the required score for the given mode and difficulty to unlock the next mode
    public int GetUnlockScore(int _mode, int _difficulty)
    {
        // Only the mode is range-checked here. The difficulty goes into the index formula as
        // given, and the resulting slot is checked against the length of modeUnlockRequirements
        // instead.
        if (_mode > 0 && _mode < totalModes + 1)
        {
            // Same layout as GetHighScore, so a mode and difficulty find the requirement that
            // matches their cached score.
            int _index = ((_mode - 1) + ((_difficulty - 1) * 5));
            if (_index < modeUnlockRequirements.Length)
            {
                return modeUnlockRequirements[_index];
            }
            else
            {
                // The -1 result also covers a slot that lies past the configured requirements.
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Reports whether the cached score meets the requirement for the same mode and difficulty, and
    /// logs both arguments on every call. Both lookups return -1 when out of range. So when only
    /// the requirement is -1, any non-negative score counts as reached, and when both are -1 the
    /// comparison is true as well.
    /// </summary>
    public bool GetIfGoalReached(int _mode, int _difficulty) {
        Debug.Log("Mode = " + _mode + ", Difficulty = " + _difficulty);
        return (GetHighScore(_mode, _difficulty) >= GetUnlockScore(_mode, _difficulty));
    }

    /// <summary>
    /// Writes zero to 36 keys, six modes including classic under each of the six difficulty
    /// prefixes, then refreshes the cache and the unlock count. The classic keys are written here
    /// but GetHighScores never reads them back.
    /// </summary>
    public void ResetHighscores() {
        PlayerPrefs.SetInt("bestscore_" + GameMode.classic, 0);
        PlayerPrefs.SetInt("bestscore_" + GameMode.plus, 0);
        PlayerPrefs.SetInt("bestscore_" + GameMode.borders, 0);
        PlayerPrefs.SetInt("bestscore_" + GameMode.hexa, 0);
        PlayerPrefs.SetInt("bestscore_" + GameMode.bomb, 0);
        PlayerPrefs.SetInt("bestscore_" + GameMode.timer, 0);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.classic, 0);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.plus, 0);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.borders, 0);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.hexa, 0);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.bomb, 0);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.timer, 0);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.classic, 0);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.plus, 0);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.borders, 0);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.hexa, 0);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.bomb, 0);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.timer, 0);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.classic, 0);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.plus, 0);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.borders, 0);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.hexa, 0);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.bomb, 0);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.timer, 0);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.classic, 0);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.plus, 0);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.borders, 0);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.hexa, 0);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.bomb, 0);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.timer, 0);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.classic, 0);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.plus, 0);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.borders, 0);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.hexa, 0);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.bomb, 0);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.timer, 0);
        GetHighScores();
        CheckForProgress();
    }

    /// <summary>
    /// Adds i to each of the same 36 keys, treating a missing key as 0, then refreshes the cache
    /// and unlock count; a negative i lowers the scores. The addition is plain int arithmetic, so a
    /// value near int.MaxValue wraps around to a negative one.
    /// </summary>
    public void IncrementHighscores(int i) {
        
        PlayerPrefs.SetInt("bestscore_" + GameMode.classic, PlayerPrefs.GetInt("bestscore_" + GameMode.classic, 0) + i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.plus, PlayerPrefs.GetInt("bestscore_" + GameMode.plus, 0) + i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.borders, PlayerPrefs.GetInt("bestscore_" + GameMode.borders, 0) + i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_" + GameMode.hexa, 0) + i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_" + GameMode.bomb, 0) + i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.timer, PlayerPrefs.GetInt("bestscore_" + GameMode.timer, 0) + i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.classic, PlayerPrefs.GetInt("bestscore_2" + GameMode.classic, 0) + i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.plus, PlayerPrefs.GetInt("bestscore_2" + GameMode.plus, 0) + i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.borders, PlayerPrefs.GetInt("bestscore_2" + GameMode.borders, 0) + i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_2" + GameMode.hexa, 0) + i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_2" + GameMode.bomb, 0) + i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.timer, PlayerPrefs.GetInt("bestscore_2" + GameMode.timer, 0) + i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.classic, PlayerPrefs.GetInt("bestscore_3" + GameMode.classic, 0) + i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.plus, PlayerPrefs.GetInt("bestscore_3" + GameMode.plus, 0) + i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.borders, PlayerPrefs.GetInt("bestscore_3" + GameMode.borders, 0) + i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_3" + GameMode.hexa, 0) + i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_3" + GameMode.bomb, 0) + i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.timer, PlayerPrefs.GetInt("bestscore_3" + GameMode.timer, 0) + i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.classic, PlayerPrefs.GetInt("bestscore_4" + GameMode.classic, 0) + i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.plus, PlayerPrefs.GetInt("bestscore_4" + GameMode.plus, 0) + i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.borders, PlayerPrefs.GetInt("bestscore_4" + GameMode.borders, 0) + i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_4" + GameMode.hexa, 0) + i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_4" + GameMode.bomb, 0) + i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.timer, PlayerPrefs.GetInt("bestscore_4" + GameMode.timer, 0) + i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.classic, PlayerPrefs.GetInt("bestscore_5" + GameMode.classic, 0) + i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.plus, PlayerPrefs.GetInt("bestscore_5" + GameMode.plus, 0) + i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.borders, PlayerPrefs.GetInt("bestscore_5" + GameMode.borders, 0) + i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_5" + GameMode.hexa, 0) + i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_5" + GameMode.bomb, 0) + i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.timer, PlayerPrefs.GetInt("bestscore_5" + GameMode.timer, 0) + i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.classic, PlayerPrefs.GetInt("bestscore_6" + GameMode.classic, 0) + i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.plus, PlayerPrefs.GetInt("bestscore_6" + GameMode.plus, 0) + i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.borders, PlayerPrefs.GetInt("bestscore_6" + GameMode.borders, 0) + i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_6" + GameMode.hexa, 0) + i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_6" + GameMode.bomb, 0) + i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.timer, PlayerPrefs.GetInt("bestscore_6" + GameMode.timer, 0) + i);
        GetHighScores();
        CheckForProgress();
    }

    /// <summary>
    /// Subtracts i from each of the same 36 keys with no lower bound, so scores can go below zero.
    /// The refresh that follows can then lower the unlock count computed by CheckForProgress.
    /// </summary>
    public void DecrementHighscores(int i)
    {
        PlayerPrefs.SetInt("bestscore_" + GameMode.classic, PlayerPrefs.GetInt("bestscore_" + GameMode.classic, 0) - i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.plus, PlayerPrefs.GetInt("bestscore_" + GameMode.plus, 0) - i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.borders, PlayerPrefs.GetInt("bestscore_" + GameMode.borders, 0) - i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_" + GameMode.hexa, 0) - i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_" + GameMode.bomb, 0) - i);
        PlayerPrefs.SetInt("bestscore_" + GameMode.timer, PlayerPrefs.GetInt("bestscore_" + GameMode.timer, 0) - i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.classic, PlayerPrefs.GetInt("bestscore_2" + GameMode.classic, 0) - i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.plus, PlayerPrefs.GetInt("bestscore_2" + GameMode.plus, 0) - i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.borders, PlayerPrefs.GetInt("bestscore_2" + GameMode.borders, 0) - i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_2" + GameMode.hexa, 0) - i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_2" + GameMode.bomb, 0) - i);
        PlayerPrefs.SetInt("bestscore_2" + GameMode.timer, PlayerPrefs.GetInt("bestscore_2" + GameMode.timer, 0) - i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.classic, PlayerPrefs.GetInt("bestscore_3" + GameMode.classic, 0) - i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.plus, PlayerPrefs.GetInt("bestscore_3" + GameMode.plus, 0) - i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.borders, PlayerPrefs.GetInt("bestscore_3" + GameMode.borders, 0) - i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_3" + GameMode.hexa, 0) - i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_3" + GameMode.bomb, 0) - i);
        PlayerPrefs.SetInt("bestscore_3" + GameMode.timer, PlayerPrefs.GetInt("bestscore_3" + GameMode.timer, 0) - i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.classic, PlayerPrefs.GetInt("bestscore_4" + GameMode.classic, 0) - i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.plus, PlayerPrefs.GetInt("bestscore_4" + GameMode.plus, 0) - i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.borders, PlayerPrefs.GetInt("bestscore_4" + GameMode.borders, 0) - i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_4" + GameMode.hexa, 0) - i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_4" + GameMode.bomb, 0) - i);
        PlayerPrefs.SetInt("bestscore_4" + GameMode.timer, PlayerPrefs.GetInt("bestscore_4" + GameMode.timer, 0) - i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.classic, PlayerPrefs.GetInt("bestscore_5" + GameMode.classic, 0) - i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.plus, PlayerPrefs.GetInt("bestscore_5" + GameMode.plus, 0) - i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.borders, PlayerPrefs.GetInt("bestscore_5" + GameMode.borders, 0) - i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_5" + GameMode.hexa, 0) - i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_5" + GameMode.bomb, 0) - i);
        PlayerPrefs.SetInt("bestscore_5" + GameMode.timer, PlayerPrefs.GetInt("bestscore_5" + GameMode.timer, 0) - i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.classic, PlayerPrefs.GetInt("bestscore_6" + GameMode.classic, 0) - i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.plus, PlayerPrefs.GetInt("bestscore_6" + GameMode.plus, 0) - i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.borders, PlayerPrefs.GetInt("bestscore_6" + GameMode.borders, 0) - i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.hexa, PlayerPrefs.GetInt("bestscore_6" + GameMode.hexa, 0) - i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.bomb, PlayerPrefs.GetInt("bestscore_6" + GameMode.bomb, 0) - i);
        PlayerPrefs.SetInt("bestscore_6" + GameMode.timer, PlayerPrefs.GetInt("bestscore_6" + GameMode.timer, 0) - i);
        GetHighScores();
        CheckForProgress();
    }
    

}
