// Stand-in for the NGUI interface library's button colour tint, written for this project:
// hovering and pressing tween the target widget toward hover or pressed, and back after.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover;
    public Color pressed;
    const float duration = 0.2f;

    protected Color mColor;
    protected bool mStarted = false;

    /// <summary>The target widget's colour when Init ran.</summary>
    public Color defaultColor
    {
        get { return mColor; }
        set { mColor = value; }
    }

    protected virtual void Init()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null) mColor = widget.color;
    }

    void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            Init();
        }
    }

    protected virtual void OnEnable()
    {
        if (mStarted && tweenTarget != null) TweenColor.Begin(tweenTarget, duration, defaultColor);
    }

    public virtual void OnHover(bool isOver)
    {
        if (mStarted && tweenTarget != null) TweenColor.Begin(tweenTarget, duration, isOver ? hover : defaultColor);
    }

    public virtual void OnPress(bool isPressed)
    {
        if (mStarted && tweenTarget != null) TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : defaultColor);
    }
}

/// <summary>Tweens the widget's colour toward a colour over a duration in game time.</summary>
public class TweenColor : MonoBehaviour
{
    Color from, to;
    float duration, elapsed;

    public Color color
    {
        get { return GetComponent<UIWidget>().color; }
        set { GetComponent<UIWidget>().color = value; }
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>();
        if (tween == null) tween = go.AddComponent<TweenColor>();
        tween.from = tween.color;
        tween.to = color;
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        if (duration <= 0f) tween.Finish();
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= duration) Finish();
        else color = Color.Lerp(from, to, elapsed / duration);
    }

    void Finish()
    {
        color = to;
        enabled = false;
    }
}
