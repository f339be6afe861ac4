/*
 * Holds the current game's score; resetting it writes zero into GamePlay's score text, so
 * GamePlay.instance and its txtScore must already be set.
 */
using UnityEngine;

public class GameDataManager : MonoBehaviour
{
    #region Singleton
    public static GameDataManager instance;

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

    public int score;

    public void ResetGameData()
    {
        score = 0;
        GamePlay.instance.txtScore.text = score.ToString();
    }
}
