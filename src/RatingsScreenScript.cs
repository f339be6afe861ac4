/*
 * Rating screen buttons: Rate plays a click, opens the store page and records the rating; Rate and
 * Skip both set HasClosedRatings and destroy the screen.
 */
using UnityEngine;

public class RatingsScreenScript : MonoBehaviour
{


    public void OnRatePressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        Obderex_ExternalFunctions.instance.OpenStorePage();

        RatingManager.instance.HasRated();

        //Hide Ratings Screen
        RatingManager.instance.HasClosedRatings = true;
        Destroy(gameObject);
    }

    public void OnSkipPressed()
    {
        //Hide Ratings Screen
        RatingManager.instance.HasClosedRatings = true;
        Destroy(gameObject);
    }
}
