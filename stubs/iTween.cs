// Stand-in for the iTween animation asset: a small tween component that moves, turns and scales its object over time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutSine
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    private enum Kind
    {
        Move,
        Rotate,
        Scale
    }

    private Kind kind;
    private Vector3 amount;
    private Vector3 startScale;
    private float time;
    private EaseType easeType;
    private LoopType loopType;
    private float elapsed;
    private float lastEased;
    private bool backward;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        // With an odd number of arguments this stub drops the last one, where iTween logs an error
        // and returns null.
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, Axes(args), args);
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, Axes(args) * 360f, args);
    }

    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        RotateBy(target, Hash("x", amount.x, "y", amount.y, "z", amount.z, "time", time));
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, Axes(args), args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, scale, Hash("time", time));
    }

    private static Vector3 Axes(Hashtable args)
    {
        return new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
    }

    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    private static void Launch(GameObject target, Kind kind, Vector3 amount, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.amount = amount;
        tween.startScale = target.transform.localScale;
        // "speed" is degrees or units per second; it sets the time from the distance.
        tween.time = args.ContainsKey("speed") ? System.MathF.Sqrt(amount.x * amount.x + amount.y * amount.y + amount.z * amount.z) / Number(args, "speed", 1) : Number(args, "time", 1);
        // Without "easetype" this stub eases linearly, where iTween defaults to easeOutExpo; an
        // ease type given as a string name, which iTween accepts, fails this cast.
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp(elapsed / time, 0, 1) : 1;
        float eased = Ease(backward ? 1 - t : t);
        Apply(eased);

        if (t < 1)
        {
            return;
        }

        elapsed = 0;
        if (loopType == LoopType.pingPong)
        {
            backward = !backward;
        }
        else if (loopType == LoopType.loop)
        {
            // Back to the start, as the loop replays from there.
            Apply(0);
        }
        else
        {
            Destroy(this);
        }
    }

    private void Apply(float eased)
    {
        if (kind == Kind.Scale)
        {
            transform.localScale = startScale + (amount - startScale) * eased;
        }
        else if (kind == Kind.Rotate)
        {
            transform.Rotate(amount * (eased - lastEased), Space.Self);
        }
        else
        {
            transform.position += transform.TransformDirection(amount * (eased - lastEased));
        }
        lastEased = eased;
    }

    private float Ease(float t)
    {
        if (easeType == EaseType.easeInOutSine)
        {
            return -0.5f * (System.MathF.Cos(System.MathF.PI * t) - 1);
        }
        return t;
    }
}
