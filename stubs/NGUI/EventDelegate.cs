// Stand-in for NGUI's EventDelegate: a callback kept in List<EventDelegate> with Add/Remove/Execute list semantics.
// One set in a scene names its target component and method, and a cloned object's delegates call the clone.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public EventDelegate(Callback call) { callback = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (callback != null) callback();
        else if (mTarget != null) mTarget.GetType().GetMethod(mMethodName).Invoke(mTarget, null);
    }

    // Runs every delegate of the list, in order, over a copy (a callback may change the list).
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d?.Execute();
    }

    // Adds the callback unless the list already holds it; returns the list's delegate for it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (var d in list)
            if (d != null && d.callback == callback) return d;
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback) =>
        list != null && list.RemoveAll(d => d != null && d.callback == callback) > 0;

    public override bool Equals(object obj) =>
        obj is EventDelegate d ? d.callback == callback : obj is Callback c && c == callback;

    public override int GetHashCode() => callback?.GetHashCode() ?? 0;
}
