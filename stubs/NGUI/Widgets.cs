// Stand-in for NGUI's UIRect (anchors), UIWidget, UILabel, UIBasicSprite, UISprite, UIPanel, UIAtlas, UISpriteData and NGUIText: widgets keep the values set on them and lay out nothing.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public Transform cachedTransform => transform;

    public void SetAnchor(Transform t)
    {
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
    }

    public void SetAnchor(GameObject go) => SetAnchor(go != null ? go.transform : null);

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        SetAnchor(go);
        leftAnchor.absolute = left; bottomAnchor.absolute = bottom; rightAnchor.absolute = right; topAnchor.absolute = top;
    }

    public void ResetAnchors() { }
    public void UpdateAnchors() { }
    public void ResetAndUpdateAnchors() { }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public delegate void OnDimensionsChanged();

    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mDepth;
    [SerializeField] int mWidth = 100;

    // Raised when the widget's dimensions are laid out: at the end of the frame it is enabled in, and when its
    // width changes.
    public OnDimensionsChanged onChange;

    public Color color { get => mColor; set => mColor = value; }
    public float alpha { get => mColor.a; set => mColor.a = value; }
    public int depth { get => mDepth; set => mDepth = value; }
    public int width { get => mWidth; set { if (mWidth == value) return; mWidth = value; onChange?.Invoke(); } }

    void OnEnable() => StartCoroutine(LaidOut());

    System.Collections.IEnumerator LaidOut()
    {
        yield return new WaitForEndOfFrame();
        onChange?.Invoke();
    }
    public bool isVisible => enabled && gameObject.activeInHierarchy && mColor.a > 0.001f;

    public void ResizeCollider() { }
    public void SetDirty() { }
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public bool supportEncoding = true;

    public string text { get => mText; set => mText = value ?? ""; }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    [SerializeField] Type mType = Type.Simple;
    [SerializeField] float mFillAmount = 1f;

    public Type type { get => mType; set => mType = value; }
    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
    public string spriteName { get => mSpriteName; set => mSpriteName = value; }
}

public class UIPanel : UIRect
{
    // The panel's area in world space (bottom-left, top-left, top-right, bottom-right): a 1x1 square around the panel.
    public Vector3[] worldCorners
    {
        get
        {
            var t = transform;
            return new[] { t.TransformPoint(new Vector3(-0.5f, -0.5f)), t.TransformPoint(new Vector3(-0.5f, 0.5f)), t.TransformPoint(new Vector3(0.5f, 0.5f)), t.TransformPoint(new Vector3(0.5f, -0.5f)) };
        }
    }
}

[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
}

// Holds the sprite list it is given (spriteList); GetSprite finds one by name.
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name) => spriteList.Find(s => s.name == name);
}

public static class NGUIText
{
    static readonly Regex symbols = new Regex(@"\[(?:[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}|-|/?(?:b|i|u|s|c|sub|sup|url(?:=[^\]]*)?))\]");

    // Removes NGUI markup: colours [rrggbb], [-], and [b] [i] [u] [s] [c] [sub] [sup] [url=...] with their closing tags.
    public static string StripSymbols(string text) => text == null ? null : symbols.Replace(text, "");
}
