/*
 * Provides parameterless UI actions: opening the Facebook and store pages, sharing a message that
 * links both store pages, and passing ad-removal purchase and restore requests to Purchaser. Awake
 * keeps the first instance as the static singleton and destroys the GameObject of any later one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

public class Obderex_ExternalFunctions : MonoBehaviour
{
    #region Singleton
    public static Obderex_ExternalFunctions instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

    public Image PurchaseSuccessImg;

    public String ShareMessage = "Check out Bloxy! \n" +
                                "On iOS (" + Obderex_URLs.StorePage_iOS + ") and Android (" + Obderex_URLs.StorePage_Android + ")!";

    // Start is called before the first frame update
    void Start() {

        // Rebuilt in Start so the text from code replaces any value Unity deserialized into this
        // public field.
        ShareMessage = "Check out Bloxy! \n" +
                        "On iOS (" + Obderex_URLs.StorePage_iOS + ") and Android (" + Obderex_URLs.StorePage_Android + ")!";
    }

    public void OpenFacebookLink()
    {
        Application.OpenURL(Obderex_URLs.ObderexFacebook);
    }

    ////////////
    /// Remember to update the IDS
    /// 
    public void OpenStorePage()
    {
        // StorePage returns the Android link on every platform.
        Application.OpenURL(Obderex_URLs.StorePage);
    }
    
    public void ShareGame()
    {
       NativeShare.Share(ShareMessage, null, null, "", "text/html", false, "Select sharing app");
    }

    public void RemoveAds()
    {
        Purchaser.instance.BuyNoAds();
    }

    public void RestorePurchases()
    {
        Purchaser.instance.RestorePurchases();
    }
}
