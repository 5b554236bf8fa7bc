/*
 * Builds the launcher's user interface in code as a fixed tree of GameObjects under one "UIRoot"
 * object, and keeps the components it adds in public fields so a host can read labels, the slider
 * and the dialog directly. Build makes the whole tree in one pass using two helpers: Child creates
 * a bare named child, and Add creates a named child carrying one component. CloseClick reads the
 * click list of a UIEventTrigger on the close button, and Build itself never adds that trigger.
 */
using UnityEngine;

/// <summary>
/// The launcher's objects as the scene holds them, for a host that has no scene file: a UIRoot with the
/// Panel (background, download and warning windows, logo) and the PanelOK dialog.
/// </summary>
public class LauncherScene
{
    /// <summary>
    /// Each field holds the component Build added, not its GameObject. CloseButton is the
    /// exception: it carries only a BoxCollider, so it is kept as a GameObject.
    /// </summary>
    public UIRoot Root;
    public UIPanel Panel;
    public UIWidget WinBG;
    public UILabel InfoLabel;
    public UIButton RetryButton;
    public UILabel RetryLabel;
    public UIWidget WinDownLoad;
    public UISlider Slider;
    public UILabel ProgressLabel;
    public UIWidget WinWarning;
    public UIWidget Logo;
    public UIPanel PanelOK;
    public UILabel OKText;
    public UIButton OKButton;
    public UILabel OKButtonLabel;
    public GameObject CloseButton;

    public static LauncherScene Build()
    {
        LauncherScene s = new LauncherScene();
        GameObject root = new GameObject("UIRoot");
        s.Root = root.AddComponent<UIRoot>();
        s.Panel = Add<UIPanel>(root, "Panel");
        s.WinBG = Add<UIWidget>(s.Panel.gameObject, "WinBG");
        // WinBG and WinDownLoad both start at alpha 0, so they are hidden. Program prints the
        // download text only after WinDownLoad's alpha rises above 0.
        s.WinBG.alpha = 0;
        // Created by name only; no field keeps a reference to it.
        Child(s.WinBG.gameObject, "HuoxingG3");
        s.InfoLabel = Add<UILabel>(s.WinBG.gameObject, "LabelInfo");
        s.RetryButton = Add<UIButton>(s.WinBG.gameObject, "BTOK");
        s.RetryLabel = Add<UILabel>(s.RetryButton.gameObject, "Label");
        s.WinDownLoad = Add<UIWidget>(s.Panel.gameObject, "WinDownLoad");
        s.WinDownLoad.alpha = 0;
        s.Slider = Add<UISlider>(s.WinDownLoad.gameObject, "Slider");
        s.ProgressLabel = Add<UILabel>(s.Slider.gameObject, "LabelPro");
        s.WinWarning = Add<UIWidget>(s.Panel.gameObject, "WinWarning");
        s.Logo = Add<UIWidget>(s.Panel.gameObject, "WidLogo");
        s.PanelOK = Add<UIPanel>(root, "PanelOK");
        s.OKText = Add<UILabel>(s.PanelOK.gameObject, "Label");
        // This BTOK is built with Child rather than Add because it needs two components. It gets a
        // BoxCollider ahead of its UIButton, unlike the BTOK under WinBG, which gets only a
        // UIButton.
        GameObject ok = Child(s.PanelOK.gameObject, "BTOK");
        ok.AddComponent<BoxCollider>();
        s.OKButton = ok.AddComponent<UIButton>();
        s.OKButtonLabel = Add<UILabel>(ok, "Label");
        s.CloseButton = Child(s.PanelOK.gameObject, "BTClose");
        s.CloseButton.AddComponent<BoxCollider>();
        return s;
    }

    /// <summary>
    /// The close button's click list, which the dialog adds when it starts.
    /// </summary>
    public System.Collections.Generic.List<EventDelegate> CloseClick
    {
        get { return CloseButton.GetComponent<UIEventTrigger>().onClick; }
    }

    /// <summary>
    /// Parents through transform.parent, so the child sits in the parent's hierarchy under the
    /// given name.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }
}
