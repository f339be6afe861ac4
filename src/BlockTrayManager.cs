using UnityEngine;

public class BlockTrayManager : MonoBehaviour
{
    #region Singleton
    public static BlockTrayManager instance;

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
    /// Starts the game again: empty board, not over, not paused, the clock full.
    /// </summary>
    public void ResetGame()
    {
        BlockManager.instance.ClearBoard();
        GamePlay.instance.IsGameOver = false;
        GamePlay.instance.TogglePauseGame(false);
        GamePlay.instance.RestartTimer(GamePlay.instance.TotalTimerValue);
    }
}
