/*
 * Holds per-mode board colour arrays filled in the Inspector behind a singleton whose later
 * duplicates destroy their GameObject; nothing in this class reads them.
 */
using UnityEngine;

public class BoardColourController : MonoBehaviour
{
    public static BoardColourController instance;

    public Color[] squaresColours;
    public Color[] bordersColours;
    public Color[] hexaColours;
    public Color[] bombsColours;
    public Color[] timedColours;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
