/*
 * Tracks whether the player has rated through an int PlayerPrefs flag, where 1 means rated and any
 * other value does not. It also holds a per-session HasClosedRatings flag that the rating screen
 * sets when dismissed.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour
{
    public bool HasUserRated
    {
        get
        {
            if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRated, 0) == 1)
                return true;

            return false;
        }
    }

    #region Singleton
    public static RatingManager instance;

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

    public bool HasClosedRatings;

    // Start is called before the first frame update
    void Start()
    {
        // Writes 0 only when the key is absent, so a stored 1 survives restarts.
        if(!PlayerPrefs.HasKey(Obderex_PrefKeys.HasRated))
        {
            PlayerPrefs.SetInt(Obderex_PrefKeys.HasRated, 0);
        }
    }

    public void HasRated()
    {
        PlayerPrefs.SetInt(Obderex_PrefKeys.HasRated, 1);
    }
}
