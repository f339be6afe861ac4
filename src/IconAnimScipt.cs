/*
 * Runs one of four looping iTween animations on an icon when StartAnim is called, chosen by
 * animationType, and halts it on StopAnim or on disable. Enabling the object alone starts nothing.
 * PULSE loops through two methods that name each other as completion callbacks, while the other
 * animations use iTween's loop type. StopAnim returns the icon to a fixed scale and to the
 * rotation recorded at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconAnimScipt : MonoBehaviour
{
    public float duration = 0.5f;
    public float delay = 0.5f;
    public AnimType animationType = AnimType.PULSE;
    public float rotationAmount = 1.2f;
    public float scaleAmount = 1.2f;

    private Vector3 startingScale;
    private Quaternion startingRotation;

    public enum AnimType
    {
        PUNCH,
        SHAKE,
        SPIN,
        PULSE
    }

    private void Awake()
    {
        // The scale is fixed rather than read from the transform, and its z is 0; StopAnim applies
        // it on every stop.
        startingScale = new Vector3(0.9f,0.9f,0);
        // This is the world rotation, and StopAnim restores it as a world rotation.
        startingRotation = transform.rotation;
    }

    private void OnEnable() {
    }

    private void OnDisable() {
        StopAnim();
    }

    public virtual void StartAnim()
    {
        if (animationType == AnimType.PULSE)
        {
            StartIconPulseAnim();
        }
        else if (animationType == AnimType.SHAKE) {
            StartIconShakeAnim();
        }
        else if (animationType == AnimType.SPIN) {
            StartIconSpinAnim();
        }
        else if (animationType == AnimType.PUNCH) {
            StartIconPunchAnim();
        }
    }

    public void StopAnim()
    {
        iTween.Stop(gameObject);
        transform.localScale = startingScale;
        transform.rotation = startingRotation;
    }

    private void StartIconSpinAnim()
    {
        // RotateBy counts whole turns, so a z of 1 spins one full revolution per duration.
        iTween.RotateBy(gameObject, iTween.Hash(
            "amount", new Vector3(0, 0, 1),
            "time", duration,
            "delay", delay,
            "easetype", iTween.EaseType.easeOutQuad,
            "looptype", iTween.LoopType.loop
        ));
    }

    private void StartIconShakeAnim()
    {
        // Shakes about z by up to rotationAmount degrees; only this animation reads
        // rotationAmount.
        iTween.ShakeRotation(gameObject, iTween.Hash(
            "z", rotationAmount,
            "time", duration,
            "delay", delay,
            "looptype", iTween.LoopType.loop
        ));
    }

    private void StartIconPulseAnim()
    {
        // With the defaults, the scale goes from (0.9, 0.9, 0) to 0.9 × 1.2 = (1.08, 1.08, 0) and
        // back, with no delay.
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", startingScale * scaleAmount,
            "time", duration,
            "easetype", iTween.EaseType.easeInOutQuad,
            "oncomplete", "IconPulseBack",
            "oncompletetarget", gameObject
        ));
    }

    private void IconPulseBack()
    {
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", startingScale,
            "time", duration,
            "easetype", iTween.EaseType.easeInOutQuad,
            "oncomplete", "StartIconPulseAnim",
            "oncompletetarget", gameObject
        ));
    }

    private void StartIconPunchAnim()
    {
        // The punch uses scaleAmount on x and y only, so z is not punched.
        iTween.PunchScale(gameObject, iTween.Hash(
            "amount", new Vector3(scaleAmount, scaleAmount, 0),
            "time", duration,
            "delay", delay,
            "looptype", iTween.LoopType.loop
        ));
    }
}
