/*
 * Makes a GameObject pulse without end using iTween. It scales up to its starting scale times
 * scaleAmount, then back down, with each tween's completion callback starting the other. EndAnim
 * stops the tweens and restores the scale.
 */
using UnityEngine;

public class PulseScript : MonoBehaviour
{
    Vector3 startingScale;
    public float scaleAmount = 1.5f;
    public float duration = 1f;

    void Awake()
    {
        
        // Captured before Start, so every pulse and EndAnim work from the original scale, not a
        // scale taken mid-tween.
        startingScale = gameObject.transform.localScale;
    }

    void Start()
    {
        StartAnim();
    }

    public void StartAnim()
    {
        StartPulseAnim();
    }

    public void EndAnim()
    {
        gameObject.transform.localScale = startingScale;
        iTween.Stop(gameObject);
    }

    void StartPulseAnim()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", startingScale* scaleAmount, "time", duration, "easetype", iTween.EaseType.easeInOutQuad,
        "oncomplete", "PulseBack", "oncompletetarget", gameObject));
    }

    void PulseBack()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", startingScale, "time", duration, "easetype", iTween.EaseType.easeInOutQuad,
        "oncomplete", "StartPulseAnim", "oncompletetarget", gameObject));
    }
}
