// Stand-in for NGUI: UIRoot (the list of enabled roots and their scaling style) and UICamera (the screen-resize
// event).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        FixedSizeWidth,
        FixedSizeOnMobiles
    }

    public static List<UIRoot> list = new List<UIRoot>();

    /// <summary>
    /// Only stored; NGUI's UIRoot sizes the UI from this style, but this stub scales nothing.
    /// </summary>
    public Scaling scalingStyle = Scaling.FixedSizeOnMobiles;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}

public class UICamera : MonoBehaviour
{
    public delegate void OnScreenResize();

    public static OnScreenResize onScreenResize;

    int m_Width;
    int m_Height;

    void Awake()
    {
        m_Width = Screen.width;
        m_Height = Screen.height;
    }

    void Update()
    {
        if (Screen.width == m_Width && Screen.height == m_Height)
            return;
        m_Width = Screen.width;
        m_Height = Screen.height;
        if (onScreenResize != null)
            onScreenResize();
    }
}
