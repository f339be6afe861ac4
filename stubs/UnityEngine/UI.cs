// Stand-in for the Unity engine's components and UI (not rebuilt here): Canvas, CanvasGroup,
// Collider, AudioSource and AudioClip, Sprite, Material, and UnityEngine.UI's Text, Image and Button.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    public class Collider : Component { }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playedAt = float.NegativeInfinity;

        /// <summary>
        /// Here "playing" only means that less than the clip's length has passed since Play; no
        /// sound is made.
        /// </summary>
        public bool isPlaying => clip != null && Time.time < playedAt + clip.length;

        public void Play() => playedAt = Time.time;
    }

    /// <summary>A blank placeholder picture: only its name.</summary>
    public sealed class Sprite : Object { }

    public sealed class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var v) ? v : Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) l();
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        Material ownMaterial;

        public Material material
        {
            // Each image makes its own material on first read, unlike Unity, where an image with
            // none set gives the shared default material.
            get => ownMaterial ??= new Material { name = "Material" };
            set => ownMaterial = value;
        }
    }

    public sealed class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public sealed class ButtonClickedEvent : Events.UnityEvent { }
    }
}
