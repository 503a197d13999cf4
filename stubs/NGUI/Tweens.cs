// Stand-in for NGUI's tweens (outside code, not in this repository): a factor moves from 0 to 1
// (or back) over duration once played, and each tween applies its from/to at that factor.
using UnityEngine;

/// <summary>
/// Unlike NGUI's UITweener, this stub has no animation curve, delay or loop style, and playing does
/// not enable the component. Once played, the factor moves in a straight line and stops at 0 or 1.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    float factor;
    int direction;

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }

    public void ResetToBeginning()
    {
        factor = 0;
        Apply(0);
    }

    void Update()
    {
        if (direction == 0)
        {
            return;
        }
        factor = Clamp01(factor + direction * Time.deltaTime / duration);
        Apply(factor);
        if (factor == 0 || factor == 1)
        {
            direction = 0;
        }
    }

    static float Clamp01(float value)
    {
        return value < 0 ? 0 : value > 1 ? 1 : value;
    }

    protected abstract void Apply(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    protected override void Apply(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = from + (to - from) * factor;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Apply(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Apply(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);

    protected override void Apply(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
