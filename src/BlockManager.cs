using System.Collections.Generic;
using UnityEngine;

public class BlockManager : MonoBehaviour
{
    #region Singleton
    public static BlockManager instance;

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
    /// The board's cells; true where a block stands.
    /// </summary>
    public bool[] cells = new bool[64];

    public void ClearBoard()
    {
        System.Array.Clear(cells, 0, cells.Length);
    }

    public bool HasFreeCell()
    {
        return System.Array.IndexOf(cells, false) >= 0;
    }

    /// <summary>
    /// Empties that share of the filled cells, picked at random; 70 of 10 filled cells clears 7.
    /// </summary>
    public void ClearPercentOfBlocks(int _percent)
    {
        List<int> filled = new List<int>();
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i])
            {
                filled.Add(i);
            }
        }

        int toClear = filled.Count * _percent / 100;
        for (int i = 0; i < toClear; i++)
        {
            int pick = Random.Range(0, filled.Count);
            cells[filled[pick]] = false;
            filled.RemoveAt(pick);
        }
    }
}
