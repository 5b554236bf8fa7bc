// Stand-in for NGUI: UITweener and the tweens the game uses (TweenAlpha, TweenRotation, TweenPosition,
// TweenHeight). A tween advances in its Update, in the engine's frame loop, by Time.deltaTime / duration.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseInOut
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;

    // Time through the tween in durations: 0 to 1 for Once and Loop, 0 to 2 (there and back) for PingPong.
    float m_Phase;

    void Update()
    {
        float delta = duration > 0f ? Time.deltaTime / duration : 1f;
        m_Phase += delta;
        if (style == Style.Once)
        {
            if (m_Phase >= 1f)
            {
                Sample(1f);
                enabled = false;
                return;
            }
            Sample(m_Phase);
        }
        else if (style == Style.Loop)
        {
            if (m_Phase > 1f)
                m_Phase -= (float)Math.Floor(m_Phase);
            Sample(m_Phase);
        }
        else
        {
            m_Phase %= 2f;
            Sample(m_Phase <= 1f ? m_Phase : 2f - m_Phase);
        }
    }

    void Sample(float factor)
    {
        if (method == Method.EaseInOut)
            factor = 0.5f - 0.5f * Mathf.Cos(factor * Mathf.PI);
        OnUpdate(factor);
    }

    protected abstract void OnUpdate(float factor);

    // The tween of that type on the object, added when missing, restarted from its start; the caller sets the
    // values and then calls Restart.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
            tween = go.AddComponent<T>();
        tween.duration = duration;
        return tween;
    }

    protected void Restart()
    {
        m_Phase = 0f;
        Sample(0f);
        enabled = true;
    }
}

public class TweenAlpha : UITweener
{
    float m_From;
    float m_To = 1f;

    protected override void OnUpdate(float factor)
    {
        float a = m_From + (m_To - m_From) * factor;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = a;
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.alpha = a;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float to, float from)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.m_From = from;
        tween.m_To = to;
        tween.Restart();
        return tween;
    }
}

public class TweenRotation : UITweener
{
    // Euler angles, lerped component by component.
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }

    // Each angle of to is taken within 180 degrees of from, so the turn goes the short way.
    public static TweenRotation Begin(GameObject go, float duration, Quaternion to, Quaternion from)
    {
        TweenRotation tween = Begin<TweenRotation>(go, duration);
        Vector3 f = from.eulerAngles;
        Vector3 t = to.eulerAngles;
        tween.from = f;
        tween.to = new Vector3(f.x + ShortAngle(t.x - f.x), f.y + ShortAngle(t.y - f.y), f.z + ShortAngle(t.z - f.z));
        tween.Restart();
        return tween;
    }

    static float ShortAngle(float a)
    {
        a %= 360f;
        if (a > 180f)
            a -= 360f;
        else if (a < -180f)
            a += 360f;
        return a;
    }
}

public class TweenPosition : UITweener
{
    Vector3 m_From;
    Vector3 m_To;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(m_From, m_To, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 to, Vector3 from)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.m_From = from;
        tween.m_To = to;
        tween.Restart();
        return tween;
    }
}

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;
    // Kept for the scripts; there is no table here to reposition.
    public bool updateTable;

    UIWidget m_Widget;

    public UIWidget cachedWidget
    {
        get
        {
            if (m_Widget == null)
                m_Widget = GetComponent<UIWidget>();
            return m_Widget;
        }
    }

    public int value
    {
        get { return cachedWidget.height; }
        set { cachedWidget.height = value; }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.RoundToInt(from + (to - from) * factor);
    }

    public void SetStartToCurrentValue()
    {
        from = value;
    }

    public void SetEndToCurrentValue()
    {
        to = value;
    }

    public static TweenHeight Begin(UIWidget widget, float duration, int height)
    {
        TweenHeight tween = Begin<TweenHeight>(widget.gameObject, duration);
        tween.from = widget.height;
        tween.to = height;
        tween.Restart();
        return tween;
    }
}
