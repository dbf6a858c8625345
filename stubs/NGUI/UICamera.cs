// Stand-in for NGUI's UICamera event delivery. Host API: UICamera.Click(go) sends OnPress(true), OnPress(false), OnClick; UICamera.Press(go, bool) sends OnPress; UICamera.Submit(go) sends OnSubmit. All go through UnityEngine's SendMessage, and only to an active object whose collider and UIButton (if any) are enabled, as NGUI's raycast would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static GameObject selected;

    // Setting it sends OnSelect(false) to the previous object and OnSelect(true) to the new one.
    public static GameObject selectedObject
    {
        get => selected;
        set
        {
            if (selected == value) return;
            var previous = selected;
            selected = value;
            if (previous != null) previous.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            if (value != null) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    static bool Reachable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        var c = go.GetComponent<Collider>();
        var b = go.GetComponent<UIButton>();
        return (c == null || c.enabled) && (b == null || b.isEnabled);
    }

    public static bool Press(GameObject go, bool pressed)
    {
        if (!Reachable(go)) return false;
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    public static bool Click(GameObject go)
    {
        if (!Reachable(go)) return false;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (go != null && go.activeInHierarchy) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    public static bool Submit(GameObject go)
    {
        if (!Reachable(go)) return false;
        go.SendMessage("OnSubmit", null, SendMessageOptions.DontRequireReceiver);
        return true;
    }
}
