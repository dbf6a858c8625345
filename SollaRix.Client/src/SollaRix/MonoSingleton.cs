using UnityEngine;

/// <summary>
/// A component of which one instance lives in the scene. The first one to wake up becomes Instance;
/// later copies destroy themselves.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T Instance { get; private set; }

    /// <summary>
    /// True only on the surviving instance.
    /// </summary>
    protected bool IsInstance
    {
        get { return Instance == this; }
    }

    protected virtual void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this);
            return;
        }

        Instance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (IsInstance)
            Instance = null;
    }
}
