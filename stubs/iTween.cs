// Stand-in for the iTween animation library (outside code, not served here): each tween is a
// component on the object it moves and runs frame by frame in the engine stand-in's Update.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutBack }
    public enum LoopType { none, loop, pingPong }

    static readonly System.Random shake = new System.Random();

    string kind, tweenName, oncomplete;
    Hashtable args;
    float time = 1, delay, speed, clock;
    bool begun, isLocal;
    /// <summary>
    /// Tweens ease linearly by default here, unlike iTween, whose default ease is easeOutExpo.
    /// </summary>
    EaseType ease = EaseType.linear;
    LoopType loop = LoopType.none;
    Vector3 from, to;
    Action<object> onupdate;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        // An odd last argument is dropped here, unlike iTween, which logs an error and gives null
        // for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale");
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, "rotate");
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, "rotateby");
    public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, args, "shake");
    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, "punch");
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value");

    /// <summary>Jumps to the given scale at once and tweens back to the object's own.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        var own = target.transform.localScale;
        target.transform.localScale = (Vector3)args["scale"];
        var tween = Launch(target, args, "scale");
        tween.from = target.transform.localScale;
        tween.to = own;
        tween.Begin(false);
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in Tweens(target))
            Engine.Forget(tween);
    }

    public static void Stop(GameObject target, bool includechildren)
    {
        Stop(target);
        if (includechildren)
            foreach (var child in target.transform.children.ToArray())
                Stop(child.gameObject, true);
    }

    public static void StopByName(string name)
    {
        foreach (var go in Engine.AllObjects())
            foreach (var tween in Tweens(go))
                if (tween.tweenName == name) Engine.Forget(tween);
    }

    static iTween[] Tweens(GameObject go) => go.components.OfType<iTween>().ToArray();

    static iTween Launch(GameObject target, Hashtable args, string kind)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.tweenName = args["name"] as string;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.speed = args.ContainsKey("speed") ? Convert.ToSingle(args["speed"]) : 0;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
        tween.isLocal = args.ContainsKey("isLocal") ? (bool)args["isLocal"] : kind == "rotateby";
        if (args["easetype"] is EaseType e) tween.ease = e;
        if (args["looptype"] is LoopType l) tween.loop = l;
        tween.onupdate = args["onupdate"] as Action<object>;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        return tween;
    }

    Vector3 Euler => isLocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles;

    /// <summary>Takes the start and end values once the delay has passed.</summary>
    void Begin(bool capture = true)
    {
        begun = true;
        if (capture)
            switch (kind)
            {
                case "scale": from = transform.localScale; to = (Vector3)args["scale"]; break;
                case "punch": from = to = transform.localScale; break;
                case "value": from.x = Convert.ToSingle(args["from"]); to.x = Convert.ToSingle(args["to"]); break;
                case "rotateby": from = Euler; to = from + (Vector3)args["amount"] * 360; break;
                case "shake": from = to = Euler; break;
                case "rotate":
                    from = Euler;
                    var target = (Vector3)args["rotation"];
                    to = from + new Vector3(Shortest(target.x - from.x), Shortest(target.y - from.y), Shortest(target.z - from.z));
                    break;
            }
        if (speed > 0) time = (to - from).magnitude / speed;
    }

    static float Shortest(float degrees) => ((degrees % 360) + 540) % 360 - 180;

    void Update()
    {
        clock += Time.deltaTime;
        if (clock < delay) return;
        if (!begun) Begin();
        float t = time <= 0 ? 1 : Math.Min((clock - delay) / time, 1);
        Apply(t);
        if (t < 1) return;
        if (loop == LoopType.loop) clock = delay;
        else if (loop == LoopType.pingPong)
        {
            clock = delay;
            (from, to) = (to, from);
        }
        else
        {
            Engine.Forget(this);
            if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
        }
    }

    void Apply(float t)
    {
        float e = Ease(t);
        float fade = 1 - t;
        switch (kind)
        {
            case "scale": transform.localScale = Vector3.Lerp(from, to, e); break;
            case "value": onupdate?.Invoke(from.x + (to.x - from.x) * e); break;
            case "punch": transform.localScale = from + (Vector3)args["amount"] * (float)Math.Sin(t * Math.PI * 3) * fade; break;
            case "shake":
                var amount = args.ContainsKey("z") ? new Vector3(0, 0, Convert.ToSingle(args["z"])) : (Vector3)args["amount"];
                SetEuler(from + amount * (float)(shake.NextDouble() * 2 - 1) * fade);
                break;
            default: SetEuler(Vector3.Lerp(from, to, e)); break;
        }
    }

    void SetEuler(Vector3 euler)
    {
        if (isLocal) transform.localRotation = Quaternion.Euler(euler);
        else transform.rotation = Quaternion.Euler(euler);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            case EaseType.easeOutBack: return 1 + 2.70158f * (float)Math.Pow(t - 1, 3) + 1.70158f * (float)Math.Pow(t - 1, 2);
            default: return t;
        }
    }
}

/// <summary>Stand-in for EGTween's hash builder (outside code, not served here).</summary>
public static class EGTween
{
    public static Hashtable Hash(params object[] args) => iTween.Hash(args);
}

/// <summary>Stand-in for EGTween's scale tween: the X, Y and Z to reach over Time seconds.</summary>
public static class EGTweenExtentions
{
    public static void ScaleTo(GameObject target, Hashtable args) => iTween.ScaleTo(target, iTween.Hash(
        "scale", new Vector3(Convert.ToSingle(args["X"]), Convert.ToSingle(args["Y"]), Convert.ToSingle(args["Z"])),
        "time", Convert.ToSingle(args["Time"])));
}
