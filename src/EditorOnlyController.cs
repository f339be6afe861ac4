/*
 * Keeps a show flag in a singleton. Each time the flag really changes through its property, it
 * activates or deactivates the GameObject of every EditorOnly component to match. The flag is
 * stored before that sweep, so EditorOnly.OnEnable, which reads the same property, does not hide
 * again the objects being shown.
 */
using UnityEngine;

public class EditorOnlyController : MonoBehaviour
{
    public static EditorOnlyController instance;

    /// <summary>
    /// Writing this field directly skips the sweep over EditorOnly objects.
    /// </summary>
    public bool show = true;
    public bool ShowEditorOnlyElements
    {
        set {
            if (value == show)
            {
                //nothing to update - return to avoid unnecessary processing
                return;
            }

            show = value;
            Debug.Log("Show Editor Only Bool changed");
            UpdateEditorOnlyElements();
        }

        get { return show; }
    }

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(this.gameObject);
    }

    public void UpdateEditorOnlyElements()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so hidden elements can be found and
        // shown again.
        EditorOnly[] allObjectsInScene
              = Resources.FindObjectsOfTypeAll(typeof(EditorOnly)) as EditorOnly[];

        Debug.Log("Found " + allObjectsInScene.Length + " Editor Only Objects");

        foreach (EditorOnly eo in allObjectsInScene)
        {
            eo.gameObject.SetActive(ShowEditorOnlyElements);
        }
    }

    public void ToggleShow()
    {
        ShowEditorOnlyElements = !ShowEditorOnlyElements;
    }
}
