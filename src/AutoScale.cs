/*
 * Scales this transform evenly to match the screen's aspect ratio against a 1.7778 (16:9) base. It
 * runs once in Start and again whenever NGUI's UICamera reports a resize. The handler is
 * subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class AutoScale : MonoBehaviour
{
    Transform mTrans;
    float lastscale = 1f;
    public float screenrate = 1.778f;
    public bool isBG = false;
    public float AddScaleRate = 1;


    void Awake()
    {
        mTrans = transform;
        // lastscale starts at 1, so the transform's own x scale is read only when the field holds
        // 0 at this point.
        if (lastscale == 0)
            lastscale = mTrans.localScale.x;
        UICamera.onScreenResize += ScreenSizeChanged;
    }

    void Start()
    {
        ScreenSizeChanged();
    }

    void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
    }

    void ScreenSizeChanged()
    {
        screenrate = (float)Screen.width / Screen.height;
        if (screenrate > 1.778f) //1136 640是1.778  2048 1536是1.333 
        {
            // For example, a 2436×1125 screen gives about 2.165, so scale ≈ 1.218, multiplied by
            // AddScaleRate.
            float scale = screenrate / 1.7778f;
            mTrans.localScale = AddScaleRate * Vector3.one * scale;
            return;
        }

        // For example, a 4:3 screen gives rX = 1.7778 / 1.3333 ≈ 1.333, so the scale becomes
        // lastscale × 1.333.
        float rX = 1.7778f / screenrate;

        float curscalex = lastscale * rX;

        float curscaley = lastscale * rX;
        float screenscale = Mathf.Max(curscalex, curscaley);

        mTrans.localScale = new Vector3(screenscale, screenscale, screenscale);
    }
}
