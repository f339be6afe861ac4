using UnityEngine;

public class EditorOnly : MonoBehaviour
{
    private void Awake() {
        // Hidden on Awake, so only ShowOrHideElement, ShowElement or the controller can make it
        // visible.
        gameObject.SetActive(false);
    }

    private void OnEnable() {
        // A re-enable through SetActive(true) is undone while the controller hides editor-only
        // elements.
        if (!EditorOnlyController.instance.ShowEditorOnlyElements)
            gameObject.SetActive(false);
    }

    public void ShowOrHideElement() {
        gameObject.SetActive( EditorOnlyController.instance.ShowEditorOnlyElements );
    }

    public void ShowElement(bool _show) {
        gameObject.SetActive(_show);
    }
}
