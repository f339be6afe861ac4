/*
 * Derives a per-day seed and date labels from today's date, or from DateOverrideScript's stored
 * values when an instance exists with its override flag on. SeedRandomForDaily feeds the seed to
 * UnityEngine.Random, so every run on the same day draws the same sequence. UnseedRandom reseeds
 * from the tick count to leave that fixed sequence.
 */
using System;

public static class DailySeedController
{
    public static void SeedRandomForDaily() {
        UnityEngine.Debug.Log("Seeding for Daily");
        int seed;
        if(DateOverrideScript.instance!=null && DateOverrideScript.instance.override_date) {
            seed = DateOverrideScript.instance.GetOverrideSeed;
        } else {
            DateTime dt = DateTime.Today;
            // Packs the date as the decimal digits YYYYMMDD: month 3 and day 5 add 300 + 5 = 305
            // below the year times 10000.
            seed = (dt.Year*10000) + (dt.Month * 100) + dt.Day;
        }
        UnityEngine.Debug.Log("\tSeed: "+seed);
        UnityEngine.Random.InitState(seed);
    }

    public static void UnseedRandom() {
        // Environment.TickCount is the milliseconds since system start, so the seed differs from
        // run to run.
        UnityEngine.Random.InitState(Environment.TickCount);
    }

    public static int GetDailySeed() {
        int seed;
        if(DateOverrideScript.instance!=null && DateOverrideScript.instance.override_date) {
            seed = DateOverrideScript.instance.GetOverrideSeed;
        } else {
            DateTime dt = DateTime.Today;
            seed = (dt.Year*10000) + (dt.Month * 100) + dt.Day;
        }

        return seed;
    }

    public static string GetMonthString() {
        if(DateOverrideScript.instance!=null && DateOverrideScript.instance.override_date) {
            // An override month outside 1 to 12 leaves this "nul" label.
            string month = "nul";
            switch(DateOverrideScript.instance.override_month) {
                case 1: month = "jan"; break;
                case 2: month = "feb"; break;
                case 3: month = "mar"; break;
                case 4: month = "apr"; break;
                case 5: month = "may"; break;
                case 6: month = "jun"; break;
                case 7: month = "jul"; break;
                case 8: month = "aug"; break;
                case 9: month = "sep"; break;
                case 10: month = "oct"; break;
                case 11: month = "nov"; break;
                case 12: month = "dec"; break;
            }
            return month;
        } else {
            DateTime dt = DateTime.Today;
            // The "MMM" format gives the current culture's abbreviated month name.
            return dt.ToString("MMM");
        }
    }

    public static string GetDayString() {
        if(DateOverrideScript.instance!=null && DateOverrideScript.instance.override_date) {
            return DateOverrideScript.instance.override_day.ToString();
        } else {
            DateTime dt = DateTime.Today;
            return dt.Day.ToString();
        }
    }
}
