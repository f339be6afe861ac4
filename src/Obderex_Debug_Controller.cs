/*
 * Holds the debug mode flag in a single instance; the first copy to wake is kept and any later
 * copy destroys its GameObject.
 */
using UnityEngine;

public class Obderex_Debug_Controller : MonoBehaviour
{
    #region Singleton
    public static Obderex_Debug_Controller instance;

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

    public bool IsInDebugMode;
}
