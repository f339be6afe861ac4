/*
 * Loops a hand-press animation that turns a demo block, then fades itself out. OnEnable resets
 * scale, alpha and loop count and starts a chain of iTween callbacks: scale in, turn the block -90
 * degrees about z, scale out, repeat. Once the count passes maxAnimLoops a fade runs alongside the
 * chain. When the fade ends the object deactivates, and OnDisable stops the hand tween and resets
 * the gameplay idle timer.
 */
using UnityEngine;

public class RotateReminderScript : MonoBehaviour
{
    public GameObject demoBlock;
    public GameObject hand;

    //Animation Variables

    #region HandScaleAnimation
    public int maxAnimLoops;
    private int numAnimLoops;

    public float fadeOutTime;

    public float hand_scale;
    public float hand_time;
    #endregion

    private void OnEnable()
    {
        hand.transform.localScale = Vector3.one;
        // A previous run may have faded the reminder out before it was hidden.
        GetComponent<CanvasGroup>().alpha = 1f;
        numAnimLoops = 0;
        HandScaleIn();
    }

    private void OnDisable()
    {
        iTween.Stop(hand);

        //Reset Idle timers.
        GamePlay.instance.ResetLastInputTime(new Vector2());
    }

    private void HandScaleIn()
    {
        // The oncomplete names are looked up by string on gameObject, so renaming OnHandScaledIn
        // or HandScaleIn breaks the loop.
        iTween.ScaleTo(hand, iTween.Hash(
            "scale", Vector3.one * hand_scale,
            "time", hand_time,
            "easetype", iTween.EaseType.easeInQuad,
            "oncomplete", "OnHandScaledIn",
            "oncompletetarget", gameObject));
    }

    private void HandScaleOut()
    {
        iTween.ScaleTo(hand, iTween.Hash(
            "scale", Vector3.one,
            "time", hand_time,
            "easetype", iTween.EaseType.easeOutQuad,
            "oncomplete", "HandScaleIn",
            "oncompletetarget", gameObject));

    }

    private void OnHandScaledIn()
    {
        numAnimLoops++;
        RotateBlock();

        // With maxAnimLoops = 2 the fade starts on the third scale-in, and each later scale-in
        // starts FadeOut again until the object is deactivated.
        if(numAnimLoops > maxAnimLoops)
        {
            FadeOut();
        }

        HandScaleOut();
    }

    private void RotateBlock()
    {
        demoBlock.transform.Rotate(0, 0, -90);
    }

    private void FadeOut()
    {
        Debug.Log("Fade Out Rotate");
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1f,
            "to", 0f,
            "time", fadeOutTime,
            "onupdate", (System.Action<object>)((newA) => { gameObject.GetComponent<CanvasGroup>().alpha = (float)newA; }),       

            "oncomplete", "OnFadeOutComplete",
            "oncompletetarget", gameObject
            ));
    }

    private void OnFadeOutComplete()
    {
        gameObject.SetActive(false);
    }
}
