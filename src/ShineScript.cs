using UnityEngine;

public class ShineScript : MonoBehaviour
{
    public float duration = 0.1f;
    public int count = 10;
    public GameObject target;
    public Color[] shineColor;
    private Color tColor;
    private UIWidget widget;
    // Use this for initialization
    void Start()
    {
        // The widget and its tint are looked up only when no target is assigned, so an assigned
        // target blinks without any colour change.
        if (target == null)
        {
            target = this.gameObject;
            widget = target.GetComponentInChildren<UIWidget>();
            if (widget != null)
            {
                tColor = widget.color;
            }
        }
    }

    // Update is called once per frame
    private bool startFlag = false;
    float last;
    int _count;
    void Update()
    {
        if (startFlag)
        {
            if (Time.time >= last + duration)
            {
                last = Time.time;
                _count++;
                // With count 10 and duration 0.1 the blink ends after about one second, leaving
                // the target visible in its original tint.
                if (_count >= count)
                {
                    Utils.SetActive(target, true);
                    startFlag = false;
                    if (widget != null)
                    {
                        widget.enabled = true;
                        widget.color = tColor;
                    }
                }
                else
                {
                    // Odd steps hide the target and use shineColor[1], even steps show it with
                    // shineColor[0], so shineColor needs two entries. A script that blinks its own
                    // object hides its widget instead, as a hidden object gets no more updates.
                    int a = _count % 2;
                    if (widget != null)
                    {
                        widget.enabled = (a==0);
                    }
                    else
                    {
                        Utils.SetActive(target, (a==0));
                    }
                    if (widget != null && shineColor != null)
                    {
                        widget.color = shineColor[a];
                    }
                }
            }
        }
    }

    void OnShine()
    {
        startFlag = true;
        _count = 0;
    }
}
