/*
 * Drives a download progress display: a slider plus a percentage label. InitUI must run before
 * SetValue or ShowUI, since it caches the widgets they use.
 */
using UnityEngine;

public class zenlanix_DownLoad : MonoBehaviour {
	private UISlider mSlider;
	private UILabel LabelProgress;
	private UIWidget mWid;
	// Use this for initialization
	public void InitUI () {
		mWid = GetComponent<UIWidget>();
		mSlider =transform.Find("Slider").GetComponent<UISlider>();
		mSlider.value = 0;
		LabelProgress = transform.Find("Slider/LabelPro").GetComponent<UILabel>();
	}

	public void SetValue(float rate)
	{
		mSlider.value = rate;
		// Truncates rather than rounds: 0.456 shows as 45%.
		int rates = (int)(rate*100);
		LabelProgress.text = rates + "%";
	}

	public void ShowUI(bool active)
	{
		mWid.alpha = active?1:0;
		// Passes the opposite flag to Driver.Instance.ShowWarning, so showing this UI sends false.
		Driver.Instance.ShowWarning (!active);
	}
}
