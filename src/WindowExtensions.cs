using UnityEngine;

/// <summary>
/// Steps Obderex_GameController runs on every window it creates, after parenting it to the canvas.
/// </summary>
public static class WindowExtensions
{
    /// <summary>
    /// Puts the new window in front of the windows already on the canvas.
    /// </summary>
    public static void Init(this GameObject _window)
    {
        _window.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Slides the window in from x = StartMovePos to its place over TransitionTime.
    /// </summary>
    public static void OnWindowLoad(this GameObject _window)
    {
        Vector3 place = _window.transform.localPosition;
        _window.transform.localPosition = new Vector3(Obderex_GameController.instance.StartMovePos, place.y, place.z);

        iTween.ValueTo(_window, iTween.Hash("from", Obderex_GameController.instance.StartMovePos, "to", place.x,
            "time", Obderex_GameController.instance.TransitionTime, "easetype", iTween.EaseType.easeOutQuad,
            "onupdate", (System.Action<object>)((newX) => {
                _window.transform.localPosition = new Vector3((float)newX, place.y, place.z);
            })));
    }
}
