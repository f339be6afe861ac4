/*
 * Controls the singleton settings overlay. Opening and closing play staggered iTween scale
 * animations over the menu elements, while two coroutines ramp a background blur and darkening up
 * and down. OpenSettings stops any close still running, resets scales, activates the panel and
 * starts blurOutOverTime. CloseSettings shrinks the elements, hides the panel when the last footer
 * tween completes, and runs blurInOverTime, which switches the background off at the end. Both
 * blur coroutines share timeLeft and signal progress through bluringOut and bluringIn. Button
 * handlers forward sound, purchase, rating and sharing requests, and Purchaser events are handled
 * only while the menu is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Obderex_SettingsMenu : MonoBehaviour
{
    /// <summary>
    /// Single live instance. Awake destroys any later copy, so other code reaches the menu through
    /// this field.
    /// </summary>
    public static Obderex_SettingsMenu instance;

    /// <summary>
    /// True from the moment OpenSettings starts until CloseSettings starts. It guards both against
    /// repeats and is cleared before the close animation ends.
    /// </summary>
    public bool isSettingsOpen;

    #region Variables
    [Header("GameObjects")]
    public GameObject SettingsMenuObject;
    public GameObject BlurBackground;
    public GameObject OpenSettingsBtn;
    public Image SoundToggleImage;

    public GameObject PurchaseSuccessfulPopup;

    public GameObject StartMenu;

    /// <summary>
    /// Shared clock of both blur coroutines. It climbs from 0 to blurTime while opening and falls
    /// from blurTime to below 0 while closing.
    /// </summary>
    [ReadOnly] public float timeLeft;
    /// <summary>
    /// Each flag is set while its coroutine is mid-run. ShowSettingsMenu and HideSettingsMenu read
    /// them to decide which coroutine to stop.
    /// </summary>
    [ReadOnly] public bool bluringOut;
    [ReadOnly] public bool bluringIn;

    /// <summary>
    /// Peak value written to the material's _Size. blurTime is the number of seconds each blur ramp
    /// takes and also divides the clock, so it must be above zero.
    /// </summary>
    public float maxBlurSize = 0.7f;
    public float blurTime = 1f;

    private IEnumerator blurOutCoroutine;
    private IEnumerator blurInCoroutine;

    [Header("Button Intro Anim Vars")]
    public float speed;
    public float delayBetweenAnims;
    public iTween.EaseType easeType;
    public GameObject title;
    public GameObject removeAdsButton;
    public GameObject restorePurchasesButton;
    public List<GameObject> FooterButtons;

    /// <summary>
    /// Scale every animated element is put back to; OnEnable sets it to one.
    /// </summary>
    private Vector3 StartingScale;

    /// <summary>
    /// Handle of the purchase-success popup coroutine.
    /// </summary>
    private IEnumerator coroutine;
    #endregion

    // Awake function from Unity's MonoBehavior
    private void Awake()
    {
        // A second copy destroys itself and returns, so it never overwrites instance.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    // Use this for initialization
    private void OnEnable()
    {
        // The open button shows only outside the main menu. Reset then starts each enable with the
        // panel closed and no blur.
        if (!MainMenuManager.instance.inMainMenu)
        {
            ShowOpenSettingsButton();
        }
        else
        {
            HideOpenSettingsButton();
        }
        Reset();

        // The sprite follows AudioManager's current state, so it matches even if sound was changed
        // elsewhere.
        if (!AudioManager.instance.isSoundEnabled)
        {
            SoundToggleImage.sprite = AudioManager.instance.SoundOffImg;
        }
        else
        {
            SoundToggleImage.sprite = AudioManager.instance.SoundOnImg;
        }

        // Remove Ads is hidden when the stored flag is 1. This code does not show it again when
        // the flag is 0; only OnResetNoAdsPressed does that.
        if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 1)
        {
            removeAdsButton.SetActive(false);
        }

        StartingScale = Vector3.one;

        // Purchase handlers are attached for the enabled lifetime and removed in OnDisable.
        Purchaser.instance.OnPurchaseIsInitiated += ShowPurchaseInitiatedPopup;
        Purchaser.instance.OnPurchaseIsSuccessful += ShowPurchaseSuccessPopup;
        Purchaser.instance.OnPurchaseHasFailed += ShowPurchaseFailedPopup;
    }

    private void OnDisable()
    {
        // Scales return to StartingScale so an animation cut off by disabling does not leave an
        // element shrunk for the next opening.
        title.transform.localScale = StartingScale;
        removeAdsButton.transform.localScale = StartingScale;
        restorePurchasesButton.transform.localScale = StartingScale;
        foreach (GameObject g in FooterButtons)
        {
            g.transform.localScale = StartingScale;
        }

        Purchaser.instance.OnPurchaseIsInitiated -= ShowPurchaseInitiatedPopup;
        Purchaser.instance.OnPurchaseIsSuccessful -= ShowPurchaseSuccessPopup;
        Purchaser.instance.OnPurchaseHasFailed -= ShowPurchaseFailedPopup;
    }

    // Update is called once per frame
    private void Update()
    {
        // Moving to the last sibling every frame keeps this menu drawn above other UI under the
        // same parent.
        transform.SetAsLastSibling();
    }

    #region Reset Methods
    private void Reset()
    {
        // Puts the menu in its closed, hidden state with zero blur. It does not touch running
        // coroutines or tweens.
        isSettingsOpen = false;
        SettingsMenuObject.SetActive(false);

        BlurBackground.SetActive(false);
        BlurBackground.GetComponent<Image>().material.SetFloat("_Size", 0f);
    }
    #endregion

    #region btn functions
    public void OnOpenSettingsPressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        OpenSettings();
    }

    public void OnCloseSettingsPressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        CloseSettings();
    }

    public void OnRemoveAdsPressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        // The flag is checked right after RemoveAds returns, so the button is hidden now only if
        // the flag is already 1. OnEnable hides it on later openings.
        Obderex_ExternalFunctions.instance.RemoveAds();

        if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 1)
        {
            print("Purchased No ads, hiding button");
            removeAdsButton.SetActive(false);
        }
    }

    public void OnRestorePurchasesPressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        Obderex_ExternalFunctions.instance.RestorePurchases();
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
        // When turning sound on, the click plays after enabling so it is heard; turning sound off
        // plays no click.
        if (!AudioManager.instance.isSoundEnabled)
        {
            AudioManager.instance.ToggleSoundStatus(true);
            AudioManager.instance.PlayButtonClickSound();
            SoundToggleImage.sprite = AudioManager.instance.SoundOnImg;
        }
        else
        {
            AudioManager.instance.ToggleSoundStatus(false);
            SoundToggleImage.sprite = AudioManager.instance.SoundOffImg;
        }
    }

    #endregion

    #region Open/Close methods
    private void OpenSettings()
    {
        if (isSettingsOpen)
        {
            print("Settings Already Open");
            return;
        }
        // The flag is set before any animation, so a second press during opening returns early.
        isSettingsOpen = true;
        // A close still animating is stopped and its scales reset, so the open scales to full size.
        iTween.Stop(SettingsMenuObject, true);
        OnSettingsMenuCloseAnimFinished();
        // Panel and background are switched on before the ScaleFrom tweens read each element's
        // scale as its end size.
        SettingsMenuObject.SetActive(true);
        BlurBackground.SetActive(true);
        SettingsMenuOpenAnim();
        ShowSettingsMenu();
    }

    private void CloseSettings()
    {
        if (!isSettingsOpen)
        {
            print("Settings Already Closed");
            return;
        }
        // The flag drops at once, while the panel stays active until the last footer tween
        // finishes.
        isSettingsOpen = false;
        SettingsMenuCloseAnim();
        HideSettingsMenu();
    }
    #endregion

    #region Blur Coroutine Methods
    private void ShowSettingsMenu()
    {
        // Whichever blur ramp is running is stopped. The opening ramp then restarts from zero with
        // the background active.
        if (bluringIn)
        {
            StopCoroutine(blurInCoroutine);
        }
        if (bluringOut)
        {
            StopCoroutine(blurOutCoroutine);
        }
        timeLeft = 0f;

        SetGameInteractable(true);

        blurOutCoroutine = blurOutOverTime();
        StartCoroutine(blurOutCoroutine);
    }

    private void HideSettingsMenu()
    {
        //Stop any coroutines if they are running for any reason
        if (bluringIn)
        {
            StopCoroutine(blurInCoroutine);
        }
        if (bluringOut)
        {
            StopCoroutine(blurOutCoroutine);
        }

        // The closing ramp always starts from full blur, even when the opening ramp was stopped
        // before reaching it.
        timeLeft = blurTime;
        blurInCoroutine = blurInOverTime();
        StartCoroutine(blurInCoroutine);
    }

    IEnumerator blurOutOverTime()
    {
        // Each frame adds the frame time and maps the fraction t = timeLeft / blurTime to a blur
        // size of maxBlurSize × t and a grey level of 1 − 0.5 × t. With blurTime 1 and maxBlurSize
        // 0.7, at 0.5 s the size is 0.35 and the colour is 0.75 grey.
        while (timeLeft < blurTime)
        {
            timeLeft += Time.deltaTime;

            BlurBackground.GetComponent<Image>().material.SetFloat("_Size", maxBlurSize * (timeLeft / blurTime));
            float colorValue = 1.0f - 0.5f * (timeLeft / blurTime);
            Color newColor = new Color(colorValue, colorValue, colorValue, 1.0f);
            BlurBackground.GetComponent<Image>().material.SetColor("_Color", newColor);

            bluringOut = true;
            yield return null;
        }
        bluringOut = false;
    }

    IEnumerator blurInOverTime()
    {
        // Runs the same mapping backwards, from full blur to none. Once the clock falls below
        // zero, the background is switched off.
        while (timeLeft >= 0)
        {
            timeLeft -= Time.deltaTime;

            BlurBackground.GetComponent<Image>().material.SetFloat("_Size", maxBlurSize * (timeLeft / blurTime));
            float colorValue = 1.0f - 0.5f * (timeLeft / blurTime);
            Color newColor = new Color(colorValue, colorValue, colorValue, 1.0f);
            BlurBackground.GetComponent<Image>().material.SetColor("_Color", newColor);

            bluringIn = true;
            yield return null;
        }
        SetGameInteractable(false);
        bluringIn = false;
    }

    private void SetGameInteractable(bool _interactable)
    {
        // Only toggles the blur background's active state.
        BlurBackground.SetActive(_interactable);
    }
    #endregion

    #region Button Anim Methods
    private void SettingsMenuOpenAnim()
    {
        print("Settings Menu Open Anim Start");
        // i counts stagger steps. The title animates at step 0, Remove Ads at the next step only
        // when ads are still on, then Restore Purchases, then all four footer buttons together at
        // the last step. With delayBetweenAnims 0.2 and ads on, the delays are 0, 0.2, 0.4 and
        // 0.6; with ads removed, they are 0, 0.2 and 0.4.
        int i = 0;

        iTween.ScaleFrom(title,
                     iTween.Hash(
                           "scale", Vector3.zero,
                           "speed", speed,
                           "delay", delayBetweenAnims * i,
                           "easetype", easeType));
        i++;
        if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 0)
        {
            iTween.ScaleFrom(removeAdsButton,
                         iTween.Hash(
                               "scale", Vector3.zero,
                               "speed", speed,
                               "delay", delayBetweenAnims * i,
                               "easetype", easeType));
            i++;
        }
        iTween.ScaleFrom(restorePurchasesButton,
                     iTween.Hash(
                           "scale", Vector3.zero,
                           "speed", speed,
                           "delay", delayBetweenAnims * i,
                           "easetype", easeType));
        i++;
        // FooterButtons must hold at least four entries. Only the first four are animated, though
        // OnDisable and the close handler reset the scale of every entry.
        iTween.ScaleFrom(FooterButtons[0],
                       iTween.Hash(
                             "scale", Vector3.zero,
                             "speed", speed,
                             "delay", delayBetweenAnims * i,
                             "easetype", easeType));
        iTween.ScaleFrom(FooterButtons[1],
                     iTween.Hash(
                           "scale", Vector3.zero,
                           "speed", speed,
                           "delay", delayBetweenAnims * i,
                           "easetype", easeType));
        iTween.ScaleFrom(FooterButtons[2],
                     iTween.Hash(
                           "scale", Vector3.zero,
                           "speed", speed,
                           "delay", delayBetweenAnims * i,
                           "easetype", easeType));
        iTween.ScaleFrom(FooterButtons[3],
                     iTween.Hash(
                           "scale", Vector3.zero,
                           "speed", speed,
                           "delay", delayBetweenAnims * i,
                           "easetype", easeType));
    }

    private void SettingsMenuCloseAnim()
    {
        print("Settings Menu Close Anim Start");
        // Shrinks the same elements to zero, with the same stagger as opening.
        int i = 0;

        iTween.ScaleTo(title,
                   iTween.Hash(
                          "scale", Vector3.zero,
                         "speed", speed,
                         "delay", delayBetweenAnims * i,
                         "easetype", easeType));

        i++;
        if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 0)
        {
            iTween.ScaleTo(removeAdsButton,
                       iTween.Hash(
                              "scale", Vector3.zero,
                             "speed", speed,
                             "delay", delayBetweenAnims * i,
                             "easetype", easeType));
            i++;
        }
        iTween.ScaleTo(restorePurchasesButton,
                   iTween.Hash(
                          "scale", Vector3.zero,
                          "speed", speed,
                          "delay", delayBetweenAnims * i,
                          "easetype", easeType));
        i++;
        iTween.ScaleTo(FooterButtons[0],
                     iTween.Hash(
                          "scale", Vector3.zero,
                          "speed", speed,
                          "delay", delayBetweenAnims * i,
                          "easetype", easeType));
        iTween.ScaleTo(FooterButtons[1],
                   iTween.Hash(
                          "scale", Vector3.zero,
                          "speed", speed,
                          "delay", delayBetweenAnims * i,
                          "easetype", easeType));
        iTween.ScaleTo(FooterButtons[2],
                   iTween.Hash(
                          "scale", Vector3.zero,
                          "speed", speed,
                          "delay", delayBetweenAnims * i,
                          "easetype", easeType));
        // Only this last tween carries the completion callback. iTween sends it by name to this
        // object, which then hides the panel and restores scales.
        iTween.ScaleTo(FooterButtons[3],
                   iTween.Hash(
                          "scale", Vector3.zero,
                          "speed", speed,
                          "delay", delayBetweenAnims * i,
                          "easetype", easeType,
                          "oncomplete", "OnSettingsMenuCloseAnimFinished",
                          "oncompletetarget", this.gameObject));
    }

    private void OnSettingsMenuCloseAnimFinished()
    {
        // Hides the panel and restores StartingScale on every element, including footer buttons
        // past the fourth.
        SettingsMenuObject.SetActive(false);

        //Reset scale of obs for next time
        title.transform.localScale = StartingScale;
        removeAdsButton.transform.localScale = StartingScale;
        restorePurchasesButton.transform.localScale = StartingScale;
        foreach (GameObject g in FooterButtons)
        {
            g.transform.localScale = StartingScale;
        }
    }
    #endregion

    #region Buttons Set Visibility

    public void HideOpenSettingsButton()
    {
        OpenSettingsBtn.SetActive(false);
    }

    public void ShowOpenSettingsButton()
    {
        OpenSettingsBtn.SetActive(true);
    }


    public void ShowPurchaseInitiatedPopup()
    {
        // Only logs; no popup is shown for this event.
        print("Purchase Initiated");
    }

    public void ShowPurchaseSuccessPopup()
    {
        print("Purchase Success");
        // A popup still showing finishes on its own, so no animation starts from its partial scale.
        if (PurchaseSuccessfulPopup.activeSelf)
            return;
        coroutine = AnimPurchaseSuccessPopup();
        StartCoroutine(coroutine);
    }
    #endregion

    #region Purchase Anim
    IEnumerator AnimPurchaseSuccessPopup()
    {
        // Remembers the popup's scale, shows it at zero and grows it back over 0.7 s. The 2 s wait
        // counts from the start of that growth, so the shrink begins 2 s in. The popup is switched
        // off 0.4 s later, before the 0.7 s shrink would end, and its scale is restored for the
        // next run.
        Vector3 originalScale = PurchaseSuccessfulPopup.transform.localScale;
        PurchaseSuccessfulPopup.transform.localScale = Vector3.zero;
        PurchaseSuccessfulPopup.gameObject.SetActive(true);

        EGTweenExtentions.ScaleTo(PurchaseSuccessfulPopup.transform.gameObject, EGTween.Hash("X", originalScale.x, "Y", originalScale.y, "Z", originalScale.z, "Time", .7f));
        yield return new WaitForSeconds(2);
        EGTweenExtentions.ScaleTo(PurchaseSuccessfulPopup.transform.gameObject, EGTween.Hash("X", 0, "Y", 0, "Z", 0, "Time", .7f));
        yield return new WaitForSeconds(.4f);

        PurchaseSuccessfulPopup.gameObject.SetActive(false);
        PurchaseSuccessfulPopup.transform.localScale = originalScale;
    }

    public void ShowPurchaseFailedPopup()
    {
        // Only logs; no popup is shown for a failed purchase.
        print("Purchase Failed");
    }
    #endregion

    #region Debug
    public void OnResetNoAdsPressed()
    {
        // Debug path: clears the stored no-ads flag and brings the Remove Ads button back.
        PlayerPrefs.SetInt(Obderex_PrefKeys.HasRemovedAds, 0);
        if (PlayerPrefs.GetInt(Obderex_PrefKeys.HasRemovedAds, 0) == 0)
        {
            removeAdsButton.SetActive(true);
        }
    }
    #endregion
}
