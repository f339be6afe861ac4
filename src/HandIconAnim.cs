/*
 * Pulses an object's scale while enabled. It records the scale on enable, then tweens linearly to
 * that scale times the scale factor and back, each leg lasting time seconds and starting the other
 * through its completion callback.
 */
using UnityEngine;

public class HandIconAnim : MonoBehaviour
{
    private Vector3 startScale;
    public float time;
    public float scale;

    private void OnEnable() {
        startScale = gameObject.transform.localScale;
        ScaleInAnim();
    }

    private void OnDisable() {
        iTween.Stop(gameObject);
        // Restoring the scale makes the next OnEnable record the resting size rather than one
        // caught mid-tween.
        gameObject.transform.localScale = startScale;
    }

    private void ScaleInAnim() {
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", startScale * scale,
            "time", time,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "ScaleOutAnim",
            "oncompletetarget", gameObject
        ));
    }

    private void ScaleOutAnim() {
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", startScale,
            "time", time,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "ScaleInAnim",
            "oncompletetarget", gameObject
        ));
    }
}
