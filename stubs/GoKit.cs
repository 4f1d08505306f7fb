// Stand-in for GoKit, the tween library: scale tweens on a transform, played one after another in a
// chain or looped, driven each frame by a Go behaviour that the first tween creates.
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType
{
    Linear,
    Punch
}

public enum GoLoopType
{
    RestartFromBeginning
}

public class GoTweenConfig
{
    internal Vector3 scaleEnd;
    internal bool scaleIsRelative;
    internal int iterations = 1;

    public GoEaseType easeType = GoEaseType.Linear;
    public GoLoopType loopType = GoLoopType.RestartFromBeginning;

    /// <summary>A relative end is added to the scale the tween starts from.</summary>
    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        scaleEnd = endValue;
        scaleIsRelative = isRelative;
        return this;
    }

    /// <summary>-1 loops for ever.</summary>
    public GoTweenConfig setIterations(int iterations)
    {
        this.iterations = iterations;
        return this;
    }
}

public abstract class AbstractGoTween
{
    /// <summary>Advances the tween; returns the time left over once it has finished, else -1.</summary>
    internal abstract float tick(float deltaTime);

    public void play()
    {
        Go.addTween(this);
    }
}

public class GoTween : AbstractGoTween
{
    private readonly Transform target;
    private readonly float duration;
    private readonly GoTweenConfig config;
    private bool begun;
    private Vector3 startScale;
    private float elapsed;

    public GoTween(Transform target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
    }

    internal override float tick(float deltaTime)
    {
        Begin();
        elapsed += deltaTime;
        if (config.iterations >= 0 && elapsed >= duration * config.iterations)
        {
            Apply(1);
            return elapsed - duration * config.iterations;
        }
        Apply(duration > 0 ? elapsed % duration / duration : 1);
        return -1;
    }

    private void Begin()
    {
        if (!begun)
            startScale = target.localScale;
        begun = true;
    }

    private void Apply(float t)
    {
        Vector3 end = config.scaleIsRelative ? startScale + config.scaleEnd : config.scaleEnd;
        float eased = config.easeType == GoEaseType.Punch ? (float)(System.Math.Sin(t * System.Math.PI * 6) * (1 - t)) : t;
        target.localScale = startScale + (end - startScale) * eased;
    }

    /// <summary>Puts the target at the end state and stops.</summary>
    public void complete()
    {
        Begin();
        Apply(1);
        Go.removeTween(this);
    }

    /// <summary>
    /// skipDelay is ignored in this stub, which has no delays and starts again at once, unlike
    /// GoKit, where passing false makes the restarted tween wait out its delay again.
    /// </summary>
    public void restart(bool skipDelay)
    {
        Begin();
        elapsed = 0;
        Apply(0);
        play();
    }

    public void destroy()
    {
        Go.removeTween(this);
    }
}

public class GoTweenChain : AbstractGoTween
{
    private readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
    private int current;

    public GoTweenChain append(AbstractGoTween tween)
    {
        tweens.Add(tween);
        return this;
    }

    internal override float tick(float deltaTime)
    {
        while (current < tweens.Count)
        {
            float left = tweens[current].tick(deltaTime);
            if (left < 0)
                return -1;
            deltaTime = left;
            current++;
        }
        return deltaTime;
    }
}

public class Go : MonoBehaviour
{
    private static Go instance;
    private readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    private static Go Instance
    {
        get
        {
            if (!instance)
            {
                GameObject go = new GameObject("GoKit");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Go>();
            }
            return instance;
        }
    }

    public static GoTween to(Transform target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        addTween(tween);
        return tween;
    }

    public static void addTween(AbstractGoTween tween)
    {
        if (!Instance.tweens.Contains(tween))
            Instance.tweens.Add(tween);
    }

    public static bool removeTween(AbstractGoTween tween)
    {
        return instance && instance.tweens.Remove(tween);
    }

    void Update()
    {
        foreach (AbstractGoTween tween in tweens.ToArray())
            if (tweens.Contains(tween) && tween.tick(Time.deltaTime) >= 0)
                tweens.Remove(tween);
    }
}
