// Stand-in for EasyTouch (Hedgehog Team): the static gesture events, the Gesture data they carry, SwipeType, and the instance settings.
using UnityEngine;

public enum SwipeType { None, Left, Right, Up, Down }

public class Gesture
{
    public Vector2 position;
    public int touchCount = 1;
    public SwipeType swipe;
    public Vector2 swipeVector;
}

// Host API: add one to the scene (new GameObject("EasyTouch").AddComponent<EasyTouch>()) so EasyTouch.instance is set;
// EasyTouch.Raise*(gesture) raises the matching event (only while enabled, as real input would).
public class EasyTouch : MonoBehaviour
{
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);
    public delegate void SimpleTapHandler(Gesture gesture);
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchDownHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);

    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;
    public static event SimpleTapHandler On_SimpleTap;
    public static event TouchStartHandler On_TouchStart;
    public static event TouchDownHandler On_TouchDown;
    public static event TouchUpHandler On_TouchUp;

    static EasyTouch current;
    static bool isEnabled = true;

    public float longTapTime = 1f;
    public bool enabledNGuiMode;

    // The EasyTouch object of the scene, if one was added.
    public static EasyTouch instance => current;

    public static bool GetEnabled() => isEnabled;
    public static void SetEnabled(bool enable) => isEnabled = enable;

    void Awake() { if (current == null) current = this; }
    void OnDestroy() { if (current == this) current = null; }

    public static void RaiseSwipe(Gesture g) { if (isEnabled) On_Swipe?.Invoke(g); }
    public static void RaiseSwipeEnd(Gesture g) { if (isEnabled) On_SwipeEnd?.Invoke(g); }
    public static void RaiseSimpleTap(Gesture g) { if (isEnabled) On_SimpleTap?.Invoke(g); }
    public static void RaiseTouchStart(Gesture g) { if (isEnabled) On_TouchStart?.Invoke(g); }
    public static void RaiseTouchDown(Gesture g) { if (isEnabled) On_TouchDown?.Invoke(g); }
    public static void RaiseTouchUp(Gesture g) { if (isEnabled) On_TouchUp?.Invoke(g); }
}
