/*
 * Restores baked lightmaps at startup from serialized data: it builds the lightmap list from the
 * stored textures, points each stored renderer at its lightmap index and scale-offset, then
 * installs the list in LightmapSettings.
 */
using UnityEngine;

public class LoadLightmapData : MonoBehaviour 
{
    public static LoadLightmapData Ins;
    [System.Serializable]
    struct RendererInfo
    {
        public Renderer renderer;
        public string path;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }

    [SerializeField] RendererInfo[] m_RendererInfo;
    [SerializeField]
    Texture2D [] m_Lightmaps;

    void Awake()
    {
        // The instance is published even when the data check below returns early.
        Ins = this;

        // Check that there's no invalid data
        if (m_RendererInfo == null || m_RendererInfo.Length == 0)
            return;

        LightmapData[] lightmaps = new LightmapData[m_Lightmaps.Length];

        for (int i = 0; i < m_Lightmaps.Length; i++)
        {
            lightmaps[i] = new LightmapData();
            lightmaps[i].lightmapColor = m_Lightmaps[i];
        }
        ApplyRendererInfo(m_RendererInfo, 0);
        LightmapSettings.lightmaps = lightmaps;
    }

    static void ApplyRendererInfo(RendererInfo[] infos, int lightmapOffsetIndex)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            var info = infos[i];
            // info is a struct copy, but renderer is a reference, so setting its properties
            // changes the real renderer; Awake passes an offset of 0, so stored indices apply
            // unchanged.
            info.renderer.lightmapIndex = info.lightmapIndex + lightmapOffsetIndex;
            info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
        }
    }
}
