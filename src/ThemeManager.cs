/*
 * Holds one app-wide dark-theme flag in a single instance and raises a static event with the new
 * value whenever the flag actually flips. Setting the current value again returns early, so
 * setting true twice raises the event only once.
 */
using UnityEngine;

public class ThemeManager : MonoBehaviour
{
    #region Singleton
    public static ThemeManager instance;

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

    public delegate void ThemeChangedHandler(bool isDarkTheme);

    /// <summary>
    /// Raised whenever isDarkTheme changes, with the new value.
    /// </summary>
    public static event ThemeChangedHandler OnThemeChangedEvent;

    private bool darkTheme;

    public bool isDarkTheme
    {
        get { return darkTheme; }
        set
        {
            if (value == darkTheme)
            {
                return;
            }
            darkTheme = value;
            // The event field is null when there are no subscribers, and the check keeps the raise
            // from failing in that case.
            if (OnThemeChangedEvent != null)
            {
                OnThemeChangedEvent(darkTheme);
            }
        }
    }
}
