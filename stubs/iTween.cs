// Stand-in for iTween: MoveTo and MoveFrom add an iTween behaviour to the target that moves its
// position over the frames, then removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad
    }

    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;
    private EaseType easeType;

    /// <summary>Takes "position", "time" (seconds) and "easeType" from args.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, target.transform.position, (Vector3)args["position"]);
    }

    /// <summary>Puts the target at "position", then moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.position;
        target.transform.position = (Vector3)args["position"];
        Launch(target, args, target.transform.position, to);
    }

    private static void Launch(GameObject target, Hashtable args, Vector3 from, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = from;
        tween.to = to;
        tween.duration = System.Convert.ToSingle(args["time"]);
        tween.easeType = (EaseType)args["easeType"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? System.Math.Min(1f, elapsed / duration) : 1;
        float eased = easeType == EaseType.easeOutQuad ? t * (2 - t) : t;
        transform.position = Vector3.LerpUnclamped(from, to, eased);
        if (t >= 1)
            Destroy(this);
    }
}
