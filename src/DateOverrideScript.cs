/*
 * Keeps an override day, month and year in a singleton, packs them at Awake into a YYYYMMDD seed
 * for DailySeedController, and labels the screen while overriding is on.
 */
using UnityEngine;

public class DateOverrideScript : MonoBehaviour
{
    [Header("Properties")]
    public bool override_date = false;
    public int override_day;
    public int override_month;
    public int override_year;
    private int override_seed;

    public static DateOverrideScript instance;

    public int GetOverrideSeed => override_seed;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            override_seed = (override_year*10000) + (override_month*100) + (override_day);
            // Awake leaves the flag off whatever the Inspector says, so overriding starts only
            // when something sets it at runtime.
            override_date = false;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnGUI() {
        if(DateOverrideScript.instance.override_date) {
            Rect textRect = new Rect(5,25,200,20);
            GUI.Label(textRect, "Overriding Date");
        }
    }
}
