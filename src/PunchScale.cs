/*
 * Plays an endless punch-scale pulse on its transform with a Go tween, finishing it when disabled
 * and restarting it when enabled.
 */
using UnityEngine;

public class PunchScale : MonoBehaviour
{
    public Vector3 scale;

    GoTween tween;

    void Start()
    {
        GoTweenConfig config = new GoTweenConfig();
        config.scale(scale, false);
        // Setting -1 iterations loops forever, and each 0.5-second cycle restarts from the
        // beginning.
        config.setIterations(-1);
        config.easeType = GoEaseType.Punch;
        config.loopType = GoLoopType.RestartFromBeginning;

        tween = Go.to(transform, 0.5f, config);
        tween.play();
    }

    void OnDisable()
    {
        if(tween != null)
            tween.complete();
    }

    void OnEnable()
    {
        // OnEnable runs before Start on the first enable, while tween is still null, so this only
        // affects later re-enables.
        if (tween != null)
            tween.restart(true);
    }

    void OnDestroy()
    {
        if (tween != null)
        {
            Go.removeTween(tween);
            tween.destroy();
        }
    }
}
