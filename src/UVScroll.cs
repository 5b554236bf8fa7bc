/*
 * Scrolls the main texture of this renderer's material along one axis. The offset grows with
 * elapsed time, so the scroll runs at a steady rate.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour {
	private Material mat;
	
	public float speed=1;
	public enum Direc{x,y}
	public Direc mdirec = Direc.y;

	// Use this for initialization
	void Start () {
	
		// Renderer.material gives this object its own material instance, so other objects sharing
		// the material do not scroll.
		mat = GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		if (mat != null) {
			// The offset is absolute rather than added per frame: speed 0.5 at 4 seconds gives 2.
			float realTime = Time.time *speed;

			Vector2 uvOffset = new Vector2(realTime, 0);
			if(mdirec==Direc.y)
			{
				uvOffset = new Vector2(0, realTime);
			}
			
			mat.SetTextureOffset("_MainTex", uvOffset);
		}
	}
}
