// Stand-in for the UI Extensions library's HorizontalScrollSnap and VRInputModule (outside code,
// not served here); the rest of that library already stands in src/.
using System;

namespace UnityEngine.UI.Extensions
{
    /// <summary>Pages through the children of its first child, one screen width each.</summary>
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int StartingScreen;
        int currentPage;

        public int CurrentPage() => currentPage;

        /// <summary>Moves to that page, clamped to the active pages there are.</summary>
        public void GoToScreen(int screenIndex)
        {
            var content = (RectTransform)transform.GetChild(0);
            int pages = 0;
            foreach (var page in content.children)
                if (page.gameObject.activeSelf) pages++;
            currentPage = Math.Clamp(screenIndex, 0, Math.Max(pages - 1, 0));
            content.anchoredPosition = new Vector2(-currentPage * Screen.width, 0);
        }
    }

    /// <summary>Takes the VR cursor's pointer: the object under it, and its submit as a click.</summary>
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;
        public static GameObject targetObject { get; private set; }

        public static void PointerEnter(GameObject obj) => targetObject = obj;

        public static void PointerExit(GameObject obj)
        {
            if (targetObject == obj) targetObject = null;
        }

        public static void PointerSubmit(GameObject obj) => Engine.Click(obj.GetComponent<Button>());
    }
}
