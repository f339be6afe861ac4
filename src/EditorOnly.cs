using UnityEngine;

public class EditorOnly : MonoBehaviour
{
    private void Awake() {
        // Hidden on both Awake and every enable, so only ShowOrHideElement or ShowElement can make
        // it visible.
        gameObject.SetActive(false);
    }

    private void OnEnable() {
        // Any re-enable through SetActive(true) hides it again straight away.
        gameObject.SetActive(false);
    }

    public void ShowOrHideElement() {
        gameObject.SetActive( EditorOnlyController.instance.ShowEditorOnlyElements );
    }

    public void ShowElement(bool _show) {
        gameObject.SetActive(_show);
    }
}
