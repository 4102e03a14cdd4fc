/*
 * Blinks an object by handing the toggling to a TickShineRoot on a new sibling object, because the
 * element's own object is switched off during the blink and would stop updating. OnWidgetUpdate
 * starts a blink and OnShine builds and configures the root. The root later calls OnEnd to show
 * the element again. OnStart, OnUpdate and OnEnd are hooks for subclasses.
 */
using UnityEngine;

public class TickShineElement : MonoBehaviour, IWidgetUpdater
{
    public int maxTick = 8;
    public bool isSkipOnce = true;
    public float duration = 0.1f;
    public GameObject target;
    protected UIWidget widget;
    
    // Use this for initialization
    void Start()
    {
        if (target == null)
        {
            target = this.gameObject;
        }
        widget = target.GetComponent<UIWidget>();
        OnStart();
    }

    public void OnWidgetUpdate(UIWidget widget)
    {
        // The first widget update is ignored, so only later updates start a blink.
        if (isSkipOnce)
        {
            isSkipOnce = false;
            return;
        }
        OnShine();
    }

    public void OnShine()
    {
        Transform parent = this.transform.parent;
        // Without a parent no root is made, so nothing blinks and OnUpdate is not called.
        if (parent != null)
        {
            OnUpdate();
            GameObject go = new GameObject("__TSR");
            go.transform.parent = parent;
            TickShineRoot root = go.AddComponent<TickShineRoot>();
            root.MaxTick = maxTick;
            root.Duration = duration;
            root.Element = this;
        }
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    public virtual void OnEnd()
    {
        Utils.SetActive(this.gameObject, true);
    }

}

public class TickShineLabelElement : TickShineElement
{
    private UnityEngine.Color cachedColor;
    public UnityEngine.Color shineColor = Color.yellow;
    private UILabel label;
    protected override void OnStart()
    {
        base.OnStart();
        // This is an exact type check, so a subclass of UILabel fails it.
        if (widget.GetType() == typeof(UILabel))
        {
            if (label == null)
            { 
                label = widget as UILabel;
            }
            cachedColor = label.color;
        }
        else 
        {
            Logger.Error("TickShineLabelElement:::OnStart::Error::type error" + widget);
        }
        
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        label.color = shineColor;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        label.color = cachedColor;
    }
}
