/*
 * Exposes a clear percentage, 70 unless set in the Inspector, through a singleton whose later
 * duplicates destroy their GameObject.
 */
using UnityEngine;

public class ClearByPercent : MonoBehaviour
{
    public static ClearByPercent instance;
    public int ClearPercent = 70;
    public int GetPercent()
    {
        return ClearPercent;
    }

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
