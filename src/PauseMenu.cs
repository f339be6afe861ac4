/*
 * Runs an in-game pause screen. Pausing freezes gameplay through GamePlay at once, shows the menu,
 * grows its buttons in with staggered iTween scales and fades a blur background up. Resuming
 * shrinks the buttons and fades the blur down, and gameplay is unpaused only when that fade ends.
 * The shared timeLeft value and the bluringIn/bluringOut flags let a running fade be stopped and
 * replaced by the opposite one. While enabled, it listens to Purchaser events to animate a
 * purchase-success popup, and it hides the remove-ads button whenever the stored HasRemovedAds
 * flag is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Set by the first PauseMenu to wake; see Awake.
    /// </summary>
    public static PauseMenu instance;
    public bool isGamePaused;

    public GameObject PauseMenuObject;
    public GameObject BlurBackground;
    public float maxBlurSize = 0.7f;
    public float blurTime = 1f;
    public Image SoundToggleImage;
    public GameObject PurchaseSuccessfulPopup;

    /// <summary>
    /// These handles let ShowPauseMenu and HidePauseMenu stop a fade that is still running before
    /// they start the opposite one.
    /// </summary>
    IEnumerator blurOutCoroutine;
    IEnumerator blurInCoroutine;

    /// <summary>
    /// Elapsed fade time shared by both fades: blurOutOverTime counts it up from 0 to blurTime, and
    /// blurInOverTime counts it down from blurTime to below 0.
    /// </summary>
    [ReadOnly] public float timeLeft;
    [ReadOnly] public bool bluringOut;
	[ReadOnly] public bool bluringIn;

	[Header("Button Intro Anim Vars")]
	public float speed;
	public float delayBetweenAnims;
	public iTween.EaseType easeType;

	public GameObject title;
	public GameObject restartButton;
	public GameObject quitButton;
	public GameObject removeAdsButton;
	public List<GameObject> FooterButtons;

	/// <summary>
	/// Resting scale the animated elements are restored to; OnEnable sets it to one, so a different
	/// scale set in the editor is not kept after an animation.
	/// </summary>
	Vector3 StartingScale;

	IEnumerator coroutine;

    private void Awake()
	{
        // A second PauseMenu destroys its whole GameObject and returns before touching instance,
        // so the first one stays registered.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }

	private void OnEnable()
	{
		// Each time the component is enabled, the menu starts closed with zero blur.
		Reset();
		if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 1)
		{
			Debug.Log("Has Previously Purchased No ads, hiding button");
			removeAdsButton.SetActive(false);
		}

		StartingScale = Vector3.one;


		// These subscriptions are paired with the removals in OnDisable; Purchaser.instance is
		// dereferenced here, so it has to be set before this component is enabled.
		Purchaser.instance.OnPurchaseIsInitiated += ShowPurchaseInitiatedPopup;
		Purchaser.instance.OnPurchaseIsSuccessful += ShowPurchaseSuccessPopup;
		Purchaser.instance.OnPurchaseHasFailed += ShowPurchaseFailedPopup;
	}

	private void OnDisable()
	{
		// Disabling mid-animation can leave elements at zero or part-way, so every animated
		// element is put back to its resting scale.
		title.transform.localScale = StartingScale;
		restartButton.transform.localScale = StartingScale;
		quitButton.transform.localScale = StartingScale;
		removeAdsButton.transform.localScale = StartingScale;

		foreach (GameObject item in FooterButtons)
		{
			item.transform.localScale = StartingScale;
		}


		Purchaser.instance.OnPurchaseIsInitiated -= ShowPurchaseInitiatedPopup;
		Purchaser.instance.OnPurchaseIsSuccessful -= ShowPurchaseSuccessPopup;
		Purchaser.instance.OnPurchaseHasFailed -= ShowPurchaseFailedPopup;
	}


	// Update is called once per frame
	void Update()
    {
        // Moving this transform to the end of its parent's child list every frame keeps it drawn
        // over siblings added later in the canvas.
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Closes the menu at once with no animation and clears isGamePaused; it makes no call to
    /// GamePlay.
    /// </summary>
    void Reset()
    {
        isGamePaused = false;
        PauseMenuObject.SetActive(false);
        BlurBackground.SetActive(false);
        BlurBackground.GetComponent<Image>().material.SetFloat("_Size", 0);
    }

    public void OnPausePressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		PauseGame();
    }

    public void OnReturnToPlayPressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		ResumeGame();
    }

    public void OnRestartPressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		RestartGame();
    }

    public void OnQuitPressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		QuitGame();
    }

	public void OnRemoveAdsPressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		// If the flag is not yet 1 right after RemoveAds, the button stays visible until the
		// checks in OnEnable or PauseGame hide it.
		Obderex_ExternalFunctions.instance.RemoveAds();
		if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 1)
		{
			Debug.Log("Purchased No ads, hiding button");
			removeAdsButton.SetActive(false);
		}
	}

	public void OnRatePressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		Obderex_ExternalFunctions.instance.OpenStorePage();

	}

	public void OnFacebookPressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		Obderex_ExternalFunctions.instance.OpenFacebookLink();
	}

	public void OnSharePressed()
	{
		AudioManager.instance.PlayButtonClickSound();
		Obderex_ExternalFunctions.instance.ShareGame();
	}

	public void OnToggleSoundPressed()
	{
		//To Enable Sound
		if (!AudioManager.instance.isSoundEnabled)
		{
			// Sound is switched on before the click plays so that the click is heard; turning
			// sound off plays no click.
			AudioManager.instance.ToggleSoundStatus(true);
			AudioManager.instance.PlayButtonClickSound();
			SoundToggleImage.sprite = AudioManager.instance.SoundOnImg;
		}

		//To Disable Sound
		else
		{
			AudioManager.instance.ToggleSoundStatus(false);
			SoundToggleImage.sprite = AudioManager.instance.SoundOffImg;
		}
	}

	void PauseGame()
	{
        // Extra pause presses while already paused are ignored.
        if (isGamePaused)
        {
            Debug.Log("Already Paused");
            return;
        }
        isGamePaused = true;

		if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 1)
		{
			Debug.Log("Has Previously Purchased No ads, hiding button");
			removeAdsButton.SetActive(false);
		}

		// Gameplay freezes here at once, but ResumeGame unfreezes it only when the blur-in fade
		// completes.
		GamePlay.instance.TogglePauseGame(true);

		PauseMenuObject.SetActive(true);
		BlurBackground.SetActive(true);

		// ScaleFrom starts each element at zero and grows it to its current scale.
		PauseMenuOpenAnim();
        ShowPauseMenu();
    }

    void ResumeGame()
	{
        if (!isGamePaused)
        {
            Debug.Log("Already Resumed");
            return;
        }
        isGamePaused = false;

		// The close animation and the blur fade run side by side. The animation's oncomplete
		// deactivates the menu, and the end of the fade resumes gameplay.
		PauseMenuCloseAnim();
        HidePauseMenu();
    }

    void RestartGame()
	{
        if (!isGamePaused)
		{
            Debug.Log("Game Not Paused, cannot restart");
            return;
        }

        Reset();
        if (GamePlay.instance.isDaily)
        {
            // The reseed happens before the managers reset, so any random draws they make follow
            // the daily seed.
            DailySeedController.SeedRandomForDaily();
        }
		BlockTrayManager.instance.ResetGame();
		GameDataManager.instance.ResetGameData();
		GamePlay.instance.isFirstTry = true;
    }

    void QuitGame()
	{
        if (!isGamePaused)
        {
            Debug.Log("Game Not Paused, cannot quit");
            return;
        }

        // Quit resets the same state as restart, then hides the pause objects and loads the main
        // menu.
        Reset();
		BlockTrayManager.instance.ResetGame();
		GameDataManager.instance.ResetGameData();
		PauseMenuController.instance.HidePauseObjects();
        Obderex_GameController.instance.LoadMainMenu();
    }

    void ShowPauseMenu()
	{
		// Whichever fade is still running is stopped, so the two coroutines never change timeLeft
		// at the same time.
		if (bluringIn)
		{
			StopCoroutine(blurInCoroutine);
		}
		if (bluringOut)
		{
			StopCoroutine(blurOutCoroutine);
		}
		// Starting from 0 makes the blur jump back to none, even if a blur-in had stopped
		// part-way.
		timeLeft = 0f;
		SetGameInteractable(true);
        blurOutCoroutine = blurOutOverTime();
        StartCoroutine(blurOutCoroutine);

		// The banner stays hidden while the menu is open; OnPauseMenuCloseAnimFinished may show it
		// again.
		Obderex_adsController_Applovin.instance.HideBanner();
	}

	void HidePauseMenu()
	{
		if (bluringIn)
		{
			StopCoroutine(blurInCoroutine);
		}
		if (bluringOut)
		{
			StopCoroutine(blurOutCoroutine);
		}
		// Starting from blurTime means a half-finished blur-out jumps to full blur before fading
		// down.
		timeLeft = blurTime;
		blurInCoroutine = blurInOverTime();
		StartCoroutine(blurInCoroutine);

	}

	IEnumerator blurOutOverTime()
	{
		while (timeLeft < blurTime)
		{
			timeLeft += Time.deltaTime;
			// For example, with blurTime 1 and maxBlurSize 0.7, at timeLeft 0.5 the size is 0.35
			// and the colour is 0.75 grey; at the end the size is 0.7 and the colour is 0.5.
			BlurBackground.GetComponent<Image>().material.SetFloat("_Size", maxBlurSize * (timeLeft / blurTime));
			float colorValue = 1f - 0.5f * (timeLeft / blurTime);
			Color newColor = new Color(colorValue, colorValue, colorValue, 1);
			BlurBackground.GetComponent<Image>().material.SetColor("_Color", newColor);
			bluringOut = true;
			yield return null;
		}
		bluringOut = false;

	}

	IEnumerator blurInOverTime()
	{
		// The loop runs until timeLeft drops below zero, so its last frame writes a slightly
		// negative size and a colour just above 1.
		while (timeLeft >= 0)
		{
			timeLeft -= Time.deltaTime;
			BlurBackground.GetComponent<Image>().material.SetFloat("_Size", maxBlurSize * (timeLeft / blurTime));
			float colorValue = 1f - 0.5f * (timeLeft / blurTime);
			Color newColor = new Color(colorValue, colorValue, colorValue, 1);
			BlurBackground.GetComponent<Image>().material.SetColor("_Color", newColor);
			bluringIn = true;
			yield return null;
		}
		// These steps run only if the fade completes; if ShowPauseMenu stops this coroutine first,
		// gameplay stays paused.
		SetGameInteractable(false);
		GamePlay.instance.TogglePauseGame(false);
		bluringIn = false;

	}

	void SetGameInteractable(bool _interactable)
	{
		BlurBackground.SetActive(_interactable);
	}

	#region PauseMenuAnimationMethods
	void PauseMenuOpenAnim()
	{
		Debug.Log("Pause Menu Open Anim Start");
		// i counts the elements animated so far, and each element is delayed by delayBetweenAnims
		// * i. With 0.1, the title starts at 0, restart at 0.1, quit at 0.2, remove-ads at 0.3 and
		// the footer at 0.4.
		int i = 0;
		iTween.ScaleFrom(title, iTween.Hash("scale", Vector3.zero,
		                                         "speed", speed,
		                                        "delay", delayBetweenAnims * i,
		                                        "easetype", easeType));
		i += 1;
		iTween.ScaleFrom(restartButton, iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		i += 1;
		iTween.ScaleFrom(quitButton, iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		i += 1;
		// The remove-ads button takes a slot only while ads are not removed; without it, the
		// footer starts at 0.3 in the example above.
		if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 0)
		{
			iTween.ScaleFrom(removeAdsButton, iTween.Hash("scale", Vector3.zero,
													 "speed", speed,
													"delay", delayBetweenAnims * i,
													"easetype", easeType));
			i += 1;

		}

		// All four footer buttons share one delay and start together; FooterButtons needs at least
		// four entries, and entries past index 3 are not animated.
		iTween.ScaleFrom(FooterButtons[0], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));

		iTween.ScaleFrom(FooterButtons[1], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		iTween.ScaleFrom(FooterButtons[2], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		iTween.ScaleFrom(FooterButtons[3], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
	}

	void PauseMenuCloseAnim()
	{
		Debug.Log("Pause Menu Close Anim Start");
		int i = 0;
		// ScaleTo shrinks each element to zero, using the same staggered delays as the open
		// animation.
		iTween.ScaleTo(title, iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		i += 1;
		iTween.ScaleTo(restartButton, iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		i += 1;
		iTween.ScaleTo(quitButton, iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		i += 1;
		if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 0)
		{
			iTween.ScaleTo(removeAdsButton, iTween.Hash("scale", Vector3.zero,
													 "speed", speed,
													"delay", delayBetweenAnims * i,
													"easetype", easeType));
			i += 1;
		}

		iTween.ScaleTo(FooterButtons[0], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));

		iTween.ScaleTo(FooterButtons[1], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		iTween.ScaleTo(FooterButtons[2], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType));
		// Only this last tween has an oncomplete, which is sent by name to
		// OnPauseMenuCloseAnimFinished on this GameObject.
		iTween.ScaleTo(FooterButtons[3], iTween.Hash("scale", Vector3.zero,
												 "speed", speed,
												"delay", delayBetweenAnims * i,
												"easetype", easeType, "oncomplete", "OnPauseMenuCloseAnimFinished", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// ScaleFrom grows elements toward their current scale, so restoring them from zero here is
	/// what lets the next open animation reach full size.
	/// </summary>
	void OnPauseMenuCloseAnimFinished()
	{
		PauseMenuObject.SetActive(false);

		title.transform.localScale = StartingScale;
		restartButton.transform.localScale = StartingScale;
		quitButton.transform.localScale = StartingScale;
		removeAdsButton.transform.localScale = StartingScale;
		// The banner returns only if ads were not removed and the device is online.
		if (!Obderex_adsController_Applovin.instance.HasRemovedAds && Obderex_adsController_Applovin.instance.isOnline())
		{
			Obderex_adsController_Applovin.instance.ShowBanner();
		}
		foreach (GameObject item in FooterButtons)
		{
			item.transform.localScale = StartingScale;
		}

	}

	#endregion

	#region Store
	public void ShowPurchaseInitiatedPopup()
	{
		Debug.Log("Purchase Initiated");
	}

	public void ShowPurchaseSuccessPopup()
	{
		Debug.Log("Purchase Success");
		// A popup still showing finishes on its own, so no animation starts from its partial scale.
		if (PurchaseSuccessfulPopup.activeSelf)
			return;

		coroutine = AnimPurchaseSuccessPopup();
		StartCoroutine(coroutine);
	}
	IEnumerator AnimPurchaseSuccessPopup()
	{
		// The popup's own scale is saved before it is zeroed and restored at the end, so each
		// showing grows to the same size.
		Vector3 originalScale = PurchaseSuccessfulPopup.transform.localScale;
		PurchaseSuccessfulPopup.transform.localScale = Vector3.zero;
		PurchaseSuccessfulPopup.gameObject.SetActive(true);

		EGTweenExtentions.ScaleTo(PurchaseSuccessfulPopup.transform.gameObject, EGTween.Hash("X", originalScale.x, "Y", originalScale.y, "Z", originalScale.z, "Time", 0.7f));

		// The popup stays up for 2 s after the 0.7 s grow begins, then shrinks. It is deactivated
		// 0.4 s into the 0.7 s shrink.
		yield return new WaitForSeconds(2f);
		EGTweenExtentions.ScaleTo(PurchaseSuccessfulPopup.transform.gameObject, EGTween.Hash("X", 0, "Y", 0, "Z", 0, "Time", 0.7f));
		yield return new WaitForSeconds(0.4f);
		PurchaseSuccessfulPopup.gameObject.SetActive(false);
		PurchaseSuccessfulPopup.transform.localScale = originalScale;
	}

	public void ShowPurchaseFailedPopup()
	{
		Debug.Log("Purchase Failed");
	}

	public void OnResetNoAdsPressed()
	{
		// Writes the flag back to 0 and shows the button again; the check reads back the value
		// just written.
		PlayerPrefs.SetInt(Obderex_PrefKeys.HasRemovedAds, 0);
		if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 0)
		{
			removeAdsButton.SetActive(true);
		}
	}
	#endregion
}
