/*
 * Rotates two child textures about the world Z axis at separate speeds and shows or hides the
 * widget through its alpha. Init caches the widget and children that Update and Show use.
 */
using UnityEngine;

public class chilunanim : MonoBehaviour {
	private UIWidget mwid;
	private Transform tTex1;
	private Transform tTex2;
	public float speed1 = -64;
	/// <summary>
	/// The default speeds have opposite signs, so the two textures turn in opposite directions.
	/// </summary>
	public float speed2 = 100;
	public void Init()
	{
		mwid = GetComponent<UIWidget> ();
		tTex1 = transform.Find ("Tex1");
		tTex2 = transform.Find ("Tex2");
	}
	// Update is called once per frame
	void Update () {
		tTex1.Rotate (Vector3.forward, Time.deltaTime * speed1, Space.World);
		tTex2.Rotate (Vector3.forward, Time.deltaTime * speed2, Space.World);
	}

	public void Show(bool isShow)
	{
		mwid.alpha = isShow? 1:0;
	}
}
