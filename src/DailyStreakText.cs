/*
 * Shows the stored daily streak, or 0 when none is saved, each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyStreakText : MonoBehaviour
{
    public Text streakText;

    private void OnEnable() {
        streakText.text = PlayerPrefs.GetInt(Obderex_PrefKeys.DailyStreak,0).ToString();
    }
}
