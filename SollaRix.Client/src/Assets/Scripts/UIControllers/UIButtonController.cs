using System;
using SollaRix.Client.Extensions;
using UnityEngine;

/// <summary>
/// Wraps an NGUI button. NGUI's OnClick and OnPress messages become the Click and Pressed events,
/// and the button's label, sprite and UIButton are reached through it. While this component is
/// disabled no Click or Pressed is raised, even though NGUI still sends the messages.
/// </summary>
public class UIButtonController : MonoBehaviour
{
    [SerializeField]
    private UILabel _label;

    [SerializeField]
    private UISprite _sprite;

    [SerializeField]
    private UIButton _button;

    public event Action<UIButtonController> Click;
    public event Action<UIButtonController, bool> Pressed;

    /// <summary>
    /// The caption label; when none is linked, the first active label on or under this object.
    /// </summary>
    public UILabel Label
    {
        get { return _label != null ? _label : (_label = GetComponentInChildren<UILabel>()); }
    }

    /// <summary>
    /// The button's background sprite; when none is linked, the sprite on this object.
    /// </summary>
    public UISprite Sprite
    {
        get { return _sprite != null ? _sprite : (_sprite = GetComponent<UISprite>()); }
    }

    public UIButton Button
    {
        get { return _button != null ? _button : (_button = GetComponent<UIButton>()); }
    }

    /// <summary>
    /// The caption; an empty string when the button has no label, and a set is then dropped.
    /// </summary>
    public string Text
    {
        get { return Label != null ? Label.text : string.Empty; }
        set
        {
            if (Label != null)
            {
                Label.text = value;
            }
        }
    }

    /// <summary>
    /// A disabled NGUI button is drawn greyed out and no longer takes clicks.
    /// </summary>
    public bool Enabled
    {
        get { return Button.isEnabled; }
        set { Button.isEnabled = value; }
    }

    private void OnClick()
    {
        if (!enabled)
        {
            return;
        }

        Click.SafeInvoke(this);
    }

    private void OnPress(bool isPressed)
    {
        if (!enabled)
        {
            return;
        }

        Pressed.SafeInvoke(this, isPressed);
    }
}
