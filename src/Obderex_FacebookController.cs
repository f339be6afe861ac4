using UnityEngine;
using Facebook.Unity;

public class Obderex_FacebookController : MonoBehaviour
{
    /// <summary>
    /// Last instance to run Awake wins; there is no duplicate check as PauseMenu has.
    /// </summary>
    public static Obderex_FacebookController instance;

	private void Awake()
	{
		instance = this;
	}

	// Start is called before the first frame update
	void Start()
    {
        Debug.Log("fb controller start", this.gameObject);
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(OnInitComplete,null);
        }
        else
        {
            // Already initialized, signal an app activate App Event
            FB.ActivateApp();
        }
    }

	/// <summary>
	/// Fires with false on return to foreground, so activation is logged per resume, and init is
	/// retried if it had not finished.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		// Check the pauseStatus to see if we are in the foreground
		// or background
		if (!pauseStatus)
		{
			//app resume
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
			}
			else
			{
				//Handle FB.Init
				FB.Init(OnInitComplete, null);
			}
		}
	}

	/// <summary>
	/// Activation is sent only after init completes, because the SDK must be initialized before App
	/// Events can be sent.
	/// </summary>
	private void OnInitComplete()
    {
        Debug.Log("FB init complete for " + FB.AppId, this.gameObject);
        // Signal an app activate App Event
        FB.ActivateApp();
    }
}
