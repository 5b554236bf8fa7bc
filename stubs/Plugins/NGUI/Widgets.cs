// Stand-in for NGUI: the widgets (UIWidget, UILabel, UISprite), UIPanel and UISlider. Nothing is drawn; each keeps
// the state the game sets and reads.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    float m_Alpha = 1f;

    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;

    public float alpha
    {
        get { return m_Alpha; }
        set { m_Alpha = Mathf.Clamp01(value); }
    }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = string.Empty;
}

public class UISprite : UIWidget
{
    Material m_Material;

    // A sprite with no material of its own gets a transparent one on first read.
    public Material material
    {
        get
        {
            if (m_Material == null)
                m_Material = new Material(Shader.Find("Unlit/Transparent")) { renderQueue = 3000 };
            return m_Material;
        }
        set { m_Material = value; }
    }
}

public class UIPanel : MonoBehaviour
{
    float m_Alpha = 1f;

    public int startingRenderQueue { get; set; } = 3000;

    public float alpha
    {
        get { return m_Alpha; }
        set { m_Alpha = Mathf.Clamp01(value); }
    }
}

public class UISlider : MonoBehaviour
{
    float m_Value;

    public float value
    {
        get { return m_Value; }
        set { m_Value = Mathf.Clamp01(value); }
    }
}
