// Small working replacement of the NGUI members that the scripts call (not NGUI itself).
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
}

public class UILabel : UIWidget
{
    private string mText = string.Empty;

    /// <summary>A new text tells each IWidgetUpdater on the same object.</summary>
    public string text
    {
        get { return mText; }
        set
        {
            if (mText == value) return;
            mText = value;
            foreach (Component c in gameObject.parts.ToArray())
            {
                IWidgetUpdater updater = c as IWidgetUpdater;
                if (updater != null) updater.OnWidgetUpdate(this);
            }
        }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UITexture : UIWidget
{
    public Material material;
}

public class UIAtlas : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
    public string text = string.Empty;
}

public class UIGrid : MonoBehaviour
{
    /// <summary>Lays the active children out one under another.</summary>
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform.kids)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -200f * row++, 0f);
    }
}

public class UIDraggablePanel : MonoBehaviour
{
    /// <summary>Scrolls back to the start of the contents.</summary>
    public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

/// <summary>Moves localPosition from `from` to `to` over `duration`, from its first update on.</summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1f;
    private float begin = -1f;

    void Update()
    {
        if (begin < 0f) begin = Time.time;
        float f = duration > 0f ? Math.Min(1f, (Time.time - begin) / duration) : 1f;
        transform.localPosition = Vector3.Lerp(from, to, f);
        if (f >= 1f) enabled = false;
    }
}

public static class NGUITools
{
    public static void AddWidgetCollider(GameObject go)
    {
        if (go.collider == null) go.AddComponent<Collider>();
    }
}
