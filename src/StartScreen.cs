/*
 * Shows how many game modes are unlocked as a fill bar and an "unlocked / total" label, refreshed
 * on enable or through UpdateProgress.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour
{
    private int totalModes;
    private int modesUnlocked;

    public Image progressBarFill;
    public Text progressMadeText;

    private void OnEnable()
    {
        totalModes = ProgressScript.instance.totalModes;
        UpdateProgress();
    }

    public void UpdateProgress()
    {
        modesUnlocked = ProgressScript.modesUnlocked;
        // The float cast avoids integer division: 3 of 8 gives 0.375, not 0.
        progressBarFill.fillAmount = (float)modesUnlocked / totalModes;
        progressMadeText.text = string.Format("{0} / {1}", modesUnlocked, totalModes);
    }
}
