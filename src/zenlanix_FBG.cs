/*
 * Info panel with a message label and one optional button whose click runs a caller-supplied
 * action. InitUI caches the parts, wires the click and hides the button. ShowBT then sets the
 * label, visibility and action in one call.
 */
using UnityEngine;

public class zenlanix_FBG : MonoBehaviour {

	private UILabel LabelInfo;
	private System.Action OKCallBack;
	private GameObject BTOK;
	private UILabel BTLabel;
	private GameObject effectObj;
	private UIWidget mWid;
	public void InitUI () {
		mWid = GetComponent<UIWidget>();
		effectObj = transform.Find("HuoxingG3").gameObject;
		LabelInfo = transform.Find("LabelInfo").GetComponent<UILabel>();
		BTOK = transform.Find("BTOK").gameObject;
		BTLabel = transform.Find("BTOK/Label").GetComponent<UILabel> ();
		UIButton OKBT = BTOK.GetComponent<UIButton> ();
		// On click the current callback runs first, and then the button hides itself.
		EventDelegate.Add (OKBT.onClick, () => {
			if(OKCallBack!=null)
				OKCallBack.Invoke();
			BTOK.SetActive(false);
		});
		BTOK.gameObject.SetActive (false);
	}

	public void SetInfo(string msg)
	{
		LabelInfo.text = msg;
	}

	public void ShowBT(bool active,string btName,System.Action okfun)
	{
		BTLabel.text = btName;
		BTOK.SetActive (active);
		// Replaces any earlier callback; passing null makes the click only hide the button.
		OKCallBack = okfun;
	}

	public void ShowUI(bool active){
		mWid.alpha = active?1:0;
	}
}
