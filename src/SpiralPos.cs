/*
 * Runs in edit mode to gather this object's children into Tpos, sort them by the number at the end
 * of their names, and show or hide every renderer under them. GetPos is a one-shot flag that is
 * cleared after use. isrender is applied on every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpiralPos : MonoBehaviour {
	public bool GetPos;
	public Transform[] Tpos;
	public bool isrender;

	// Update is called once per frame
	void Update () {
		if (GetPos) {
			GetPos=false;
			int count = transform.childCount;
			Tpos = new Transform[count];
			for(int i=0;i<count;i++){
				Tpos[i]=transform.GetChild(i);
			}
			RankPos();
		}
		// Applied every frame, so renderers switched on elsewhere are forced back to this flag's
		// state.
		if (isrender) {
			for(int i=0;i<Tpos.Length;i++){
				Renderer[] arr = Tpos[i].GetComponentsInChildren<Renderer>();
				foreach(Renderer r in arr){
					r.enabled = true;
				}
			}
		} else {
			for(int i=0;i<Tpos.Length;i++){
				Renderer[] arr = Tpos[i].GetComponentsInChildren<Renderer>();
				foreach(Renderer r in arr){
					r.enabled = false;
				}
			}
		}
	}

	void RankPos(){
		Transform tMiddle = null;
		for (int i=0; i<Tpos.Length-1; ++i) {
			for(int j=0;j<Tpos.Length-1-i;j++) {
				// Each name must end in three digits, for example "P012" gives 12; otherwise
				// int.Parse throws.
				int num1 = int.Parse(Tpos[j].name.Substring(Tpos[j].name.Length-3,3));
				int num2 = int.Parse(Tpos[j+1].name.Substring(Tpos[j+1].name.Length-3,3));
				// Bubble sort: after pass i, the last i+1 entries hold the largest numbers.
				if (num1 > num2) {
					tMiddle = Tpos[j+1];
					Tpos[j+1] = Tpos[j];
					Tpos[j] = tMiddle;
				} 
			}
		}
	}
}
