/*
 * On each enable, writes the daily date as a lowercase month and day, such as "mar 5".
 */
using UnityEngine;
using UnityEngine.UI;

public class DateBubbleScript : MonoBehaviour
{
    public Text dateText;

    private void OnEnable() {
        string m = DailySeedController.GetMonthString();
        string d = DailySeedController.GetDayString();
        string date = m+" "+d;

        dateText.text = date.ToLower();
    }
}
