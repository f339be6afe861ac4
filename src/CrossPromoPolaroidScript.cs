/*
 * Pressing the button opens current_promo's Play Store link, SetAsCurrentPromo copies that promo's
 * sprite into the Image, and Start destroys the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
public class CrossPromoPolaroidScript : MonoBehaviour
{
    private Image image_component;
    private CrossPromoObject current_promo;
    
    void Start()
    {
        Destroy(gameObject);
    }

    void SetAsCurrentPromo()
    {
        image_component.sprite = current_promo.Image;
    }

    public void OnCrossPromoPressed()
    {
        Application.OpenURL(current_promo.StoreLinkAndroid);
    }
}
