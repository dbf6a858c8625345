// Stand-in for NGUI's controls (UIWidgetContainer, UIProgressBar, UISlider, UIButtonColor, UIButton, UIToggle, UIPopupList, UIInput, UIGrid, UITable, UIScrollView): they keep their values and fire onChange/onSubmit as NGUI does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    [SerializeField] float mValue = 1f;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // Clamped to 0..1; a change runs onChange with UIProgressBar.current set to this bar.
    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIButtonColor : UIWidgetContainer
{
    public Color defaultColor { get; set; } = Color.white;
}

// A disabled button also disables its collider, so UICamera.Click no longer reaches it.
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }

    public bool isEnabled
    {
        get { var c = collider; return enabled && (c == null || c.enabled); }
        set { var c = collider; if (c != null) c.enabled = value; else enabled = value; }
    }
}

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;

    [SerializeField] bool mValue;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get => mValue;
        set
        {
            if (mValue == value) return;
            mValue = value;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    [SerializeField] string mSelectedItem;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get => mSelectedItem;
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

// Host API: Submit() runs onSubmit (as pressing Enter does), with UIInput.current set.
public class UIInput : MonoBehaviour
{
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }

    public static UIInput current;

    [SerializeField] string mValue = "";
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int characterLimit;
    public Validation validation = Validation.None;
    // The label that shows what is typed.
    public UILabel label;

    public bool isSelected { get; set; }

    // Values longer than characterLimit (when set) are cut to it; a change runs onChange. Like NGUI's
    // typing, the Username validation keeps only lowercase letters and digits, and lowers capitals.
    public string value
    {
        get => mValue;
        set
        {
            var v = value ?? "";
            if (validation == Validation.Username)
                v = new string(v.Select(char.ToLowerInvariant).Where(c => (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9')).ToArray());
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (mValue == v) return;
            mValue = v;
            if (label != null) label.text = v;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }


    public string text => mValue;

    public void Submit()
    {
        var previous = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = previous;
    }
}

public class UIGrid : UIWidgetContainer
{
    public bool repositionNow;

    public void Reposition() => repositionNow = false;

    public void AddChild(Transform t)
    {
        if (t == null) return;
        t.parent = transform;
        Reposition();
    }
}

public class UITable : UIWidgetContainer
{
    public bool repositionNow;
    public Vector2 padding = Vector2.zero;

    public void Reposition() => repositionNow = false;
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    public UIPanel panel => GetComponent<UIPanel>();
    public bool canMoveHorizontally => movement == Movement.Horizontal || movement == Movement.Unrestricted;
    public bool canMoveVertically => movement == Movement.Vertical || movement == Movement.Unrestricted;

    public void ResetPosition() { }
    public bool RestrictWithinBounds(bool instant) => false;

    // Moves the content (this object) by the given local offset.
    public void MoveRelative(Vector3 relative) => transform.localPosition += relative;
}
