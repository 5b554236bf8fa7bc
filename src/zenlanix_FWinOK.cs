/*
 * Confirm dialog with OK and close buttons. CheckUI shows the panel, sets the message and stores
 * both actions. Each button hides the panel and then runs its action. InitUI has to run first to
 * wire the buttons.
 */
using UnityEngine;

public class zenlanix_FWinOK : MonoBehaviour {
	private UIPanel mPanel;
	private UILabel LabelInfo;
	private BoxCollider OKCol;
	private BoxCollider cancelCol;
	private BoxCollider CloseCol;
	
	private System.Action okCallBack;
	private System.Action cancelBack;

	// Use this for initialization
	public void InitUI () {
		mPanel = transform.GetComponent<UIPanel>();
		LabelInfo = transform.Find("Label").GetComponent<UILabel>();
		OKCol = transform.Find("BTOK").GetComponent<BoxCollider>();
		cancelCol = transform.Find("BTClose").GetComponent<BoxCollider>();
		UIButton OKBT = transform.Find("BTOK").GetComponent<UIButton>();
		// Label text comes from Driver.Instance.GetLangF(5).
		OKBT.transform.Find ("Label").GetComponent<UILabel> ().text =Driver.Instance.GetLangF(5);
		EventDelegate.Add (OKBT.onClick, () => {
			ShowUI(false);
			if(okCallBack!=null)
				okCallBack.Invoke();
		});

		GameObject cancel = transform.Find("BTClose").gameObject;
		// The close button gets a UIEventTrigger added here, so each InitUI call adds one more
		// trigger and handler.
		UIEventTrigger cancelTrigger = cancel.AddComponent<UIEventTrigger> ();
		EventDelegate.Add (cancelTrigger.onClick,  () => {
			ShowUI(false);
			if(cancelBack!=null)
				cancelBack.Invoke();
			else
			{
				// With no cancel action, closing the dialog quits the application.
				Application.Quit();
			}
		});

	}

	public void CheckUI(string info,System.Action ok,System.Action cancel)
	{
		ShowUI(true);
		LabelInfo.text = info;
		okCallBack = ok;
		cancelBack = cancel;

	}
	
	public void ShowUI(bool active){
		mPanel.alpha = active?1:0;
	}
}
