// Stand-in for NGUI's UITweener, TweenPosition and UIPlayTween: a played tween runs for its duration on the engine stand-in's unscaled clock, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    int direction;   // +1 forward, -1 reverse, 0 stopped

    public void AddOnFinished(EventDelegate del) => onFinished.Add(del);
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        enabled = true;
    }

    void Update()
    {
        if (direction == 0) return;
        factor = duration > 0f ? Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration) : (direction > 0 ? 1f : 0f);
        OnUpdate(factor);
        if ((direction > 0 && factor >= 1f) || (direction < 0 && factor <= 0f))
        {
            direction = 0;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor) => transform.localPosition = from + (to - from) * factor;
}

// Plays the tweens on tweenTarget (or this object) and, with includeChildren, on its children; runs onFinished
// once they have all finished (at once when there are none).
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    int playing;

    public void Play(bool forward)
    {
        var go = tweenTarget != null ? tweenTarget : gameObject;
        var tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        playing = tweens.Length;
        foreach (var t in tweens)
        {
            EventDelegate.Add(t.onFinished, OnTweenFinished);
            t.Play(forward);
        }
        if (playing == 0) EventDelegate.Execute(onFinished);
    }

    void OnTweenFinished()
    {
        if (--playing == 0) EventDelegate.Execute(onFinished);
    }
}
