using UnityEngine;
using Facebook.Unity;

public class FacebookInitialisation : MonoBehaviour
{
    private void Awake() {
        Debug.Log("Facebook Init", gameObject);
        if (!FB.IsInitialized) {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        } else {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback ()
    {
        if (FB.IsInitialized)
        {
            Debug.Log("Initialized the Facebook SDK", gameObject);
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK", gameObject);
        }
    }

    private void OnHideUnity (bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }
}
