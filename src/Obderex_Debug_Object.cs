/*
 * Adds a CanvasGroup in Awake and uses it to show or hide this object, matching debug mode each
 * time it is enabled.
 */
using UnityEngine;

public class Obderex_Debug_Object : MonoBehaviour
{
    private CanvasGroup thisCanvasGroup;

    private void Awake()
    {
        thisCanvasGroup = gameObject.AddComponent(typeof(CanvasGroup)) as CanvasGroup;
    }

    private void OnEnable()
    {
        SetVisible(Obderex_Debug_Controller.instance.IsInDebugMode);
    }

    public void SetVisible(bool _visible)
    {
        if (_visible)
        {
            thisCanvasGroup.alpha = 1; 
            thisCanvasGroup.interactable = true;
        }
        else
        {
            // Hiding only fades the object and disables interaction; blocksRaycasts is not
            // changed.
            thisCanvasGroup.alpha = 0;
            thisCanvasGroup.interactable = false;
        }
    }
}
