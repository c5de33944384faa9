// Stand-in for the iTween plugin (plain C# replacement, not iTween): each tween is an iTween component on its target that runs and then removes itself.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three ease types exist here, while iTween offers many more. Any other name passed as
    /// easetype makes Enum.Parse in Launch throw.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutExpo,
        easeInBack
    }

    enum Kind
    {
        Value,
        Scale,
        Fade,
        Punch
    }

    Kind kind;
    Hashtable args;
    float time = 1f;
    float delay;
    EaseType easeType = EaseType.easeOutExpo;
    float elapsed;
    bool running;
    bool stopped;
    float fromValue;
    float toValue;
    Vector3 fromVector;
    Vector3 toVector;
    Graphic[] graphics;
    SpriteRenderer[] sprites;
    float[] startAlphas;

    // Pairs of key and value: Hash("time", 1f, "delay", 0.5f).
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        // With an odd number of arguments the last key is dropped silently, whereas iTween logs an
        // error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    // "from", "to", "time", "delay", "easetype"; "onupdate" gets each value, "oncomplete" the end.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, Hash("scale", scale, "time", time));
    }

    // Fades the UI graphics and sprites of target and its children to "alpha".
    public static void FadeTo(GameObject target, float alpha, float time)
    {
        Launch(target, Kind.Fade, Hash("alpha", alpha, "time", time));
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Fade, args);
    }

    // Shakes the local position by amount, dying out over time, and returns it to where it was.
    public static void PunchPosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Punch, Hash("amount", amount, "time", time));
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (!tween.stopped)
            {
                tween.stopped = true;
                Destroy(tween);
            }
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // Only time, delay and easetype are read here, plus the keys each kind reads in Begin.
        // Keys such as speed or looptype, which iTween honours, are ignored.
        if (args.ContainsKey("time"))
            tween.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay"))
            tween.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype"))
            tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
    }

    void Update()
    {
        if (stopped)
            return;
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay)
                return;
            elapsed -= delay;
            running = true;
            Begin();
        }
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            stopped = true;
            Destroy(this);
            Send("oncomplete", "oncompletetarget", args["oncompleteparams"]);
        }
    }

    // Start values are read when the delay is over.
    void Begin()
    {
        switch (kind)
        {
            case Kind.Value:
                fromValue = Convert.ToSingle(args["from"]);
                toValue = Convert.ToSingle(args["to"]);
                break;
            case Kind.Scale:
                fromVector = transform.localScale;
                toVector = (Vector3)args["scale"];
                break;
            case Kind.Fade:
                toValue = Convert.ToSingle(args["alpha"]);
                graphics = GetComponentsInChildren<Graphic>();
                sprites = GetComponentsInChildren<SpriteRenderer>();
                startAlphas = new float[graphics.Length + sprites.Length];
                for (int i = 0; i < graphics.Length; i++)
                    startAlphas[i] = graphics[i].color.a;
                for (int i = 0; i < sprites.Length; i++)
                    startAlphas[graphics.Length + i] = sprites[i].color.a;
                break;
            case Kind.Punch:
                fromVector = Vector3.zero;
                toVector = (Vector3)args["amount"];
                break;
        }
    }

    void Apply(float t)
    {
        float e = Ease(easeType, t);
        switch (kind)
        {
            case Kind.Value:
                Send("onupdate", "onupdatetarget", fromValue + (toValue - fromValue) * e);
                break;
            case Kind.Scale:
                transform.localScale = fromVector + (toVector - fromVector) * e;
                break;
            case Kind.Fade:
                for (int i = 0; i < graphics.Length; i++)
                {
                    Color color = graphics[i].color;
                    color.a = startAlphas[i] + (toValue - startAlphas[i]) * e;
                    graphics[i].color = color;
                }
                for (int i = 0; i < sprites.Length; i++)
                {
                    Color color = sprites[i].color;
                    float start = startAlphas[graphics.Length + i];
                    color.a = start + (toValue - start) * e;
                    sprites[i].color = color;
                }
                break;
            case Kind.Punch:
                // Three swings whose size falls to nothing at the end; moved by the change since the last frame.
                Vector3 offset = toVector * (Mathf.Sin(t * Mathf.PI * 6f) * (1f - t));
                transform.localPosition += offset - fromVector;
                fromVector = offset;
                break;
        }
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInBack:
                return t * t * (2.70158f * t - 1.70158f);
            default:
                return t;
        }
    }

    // Sends the message named by args[key] to args[targetKey], or to this tween's object.
    void Send(string key, string targetKey, object value)
    {
        if (!args.ContainsKey(key))
            return;
        GameObject receiver = args.ContainsKey(targetKey) ? (GameObject)args[targetKey] : gameObject;
        receiver.SendMessage((string)args[key], value, SendMessageOptions.DontRequireReceiver);
    }
}
