/*
 * Keeps an iTweenPath and three marker transforms in step with a set of child path points, and
 * turns those points into CurveMeshBuilder ribbon meshes. Because the class runs in edit mode, the
 * public flags Reset, Oppsite and CreatMesh work as one-shot inspector buttons: Update acts on
 * each flag and then clears it, while OnDraw rebuilds every frame. Start caches the iTweenPath,
 * which Update then relies on. Mesh building reads the points' local positions, while the path
 * nodes use world positions.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]  
public class PathCtrl : MonoBehaviour {
	public bool Reset = false;
	public bool OnDraw;
	/// <summary>
	/// Filled by hand or by FindPoint; every entry is used without a null check.
	/// </summary>
	public Transform[] PathPoint=new Transform[0];
	private iTweenPath itween;

	public Transform Wpos1;
	public Transform Wpos2;
	public Transform Wpos3;

	public float Wpos1rate;
	public float Wpos2rate;
	public float Wpos3rate;
	public bool Oppsite;
	public float OpX;
	public float lenPercent=0.02f;
	public float MeshWidth=0.04f;
	public bool CreatMesh = false;
	public bool isPositive = true;

	// Use this for initialization
	void Start () {
		// Update dereferences itween, so Start has to run first.
		itween = GetComponent<iTweenPath> ();
		for(int i=0;i<PathPoint.Length;i++)
		{
			PathPoint[i].GetComponent<Renderer>().enabled = false;
		}
		if(Wpos1==null)
			return;
		// Wpos2 and Wpos3 are expected to be set whenever Wpos1 is.
		Wpos1.GetComponent<Renderer>().enabled = false;
		Wpos2.GetComponent<Renderer>().enabled = false;
		Wpos3.GetComponent<Renderer>().enabled = false;
	}
	void Update(){
		if (Oppsite) {
			Oppsite=false;
			for(int i=0;i<PathPoint.Length;i++)
			{
				// Mirrors each point across the plane x = OpX: with OpX 1 and x 0.5 the new x is
				// 1.5.
				PathPoint[i].localPosition = new Vector3(OpX*2 - PathPoint[i].localPosition.x, PathPoint[i].localPosition.y, PathPoint[i].localPosition.z);
			}
			// Forces the rebuild below to run in this same frame with the mirrored positions.
			Reset= true;
		}
		if (CreatMesh) {
			CreatMesh=false;
			SendPointToCurveMesh(0);
		}

		// Reset fires once; OnDraw keeps the path and markers following the points every frame.
		if (Reset || OnDraw) {
			Reset = false;
			itween.nodes.Clear();
			for(int i=0;i<PathPoint.Length;i++)
			{
				if(PathPoint[i].GetComponent<Collider>())
				{
					// Colliders on the points are switched off while the path is rebuilt.
					PathPoint[i].GetComponent<Collider>().enabled = false;
				}
				itween.nodes.Add(PathPoint[i].position);
			}
			Vector3[] nodes = itween.nodes.ToArray ();
			if(Wpos1==null)
				return;
			// Each rate is a fraction along the path, so 0.5 puts the marker halfway along the
			// nodes.
			Wpos1.position = iTween.PointOnPath (nodes, Wpos1rate);
			Wpos2.position = iTween.PointOnPath (nodes, Wpos2rate);
			Wpos3.position = iTween.PointOnPath (nodes, Wpos3rate);
		}
	}
	public Vector3[] GetCurPath()
	{
		Vector3[] pp = new Vector3[PathPoint.Length];
		for(int i=0;i<PathPoint.Length;i++)
		{
			pp[i]=PathPoint[i].position;
		}
		return pp;
	}
	public void FindPoint(int num)
	{
		PathPoint = new Transform[num];
		for(int i=0;i<PathPoint.Length;i++)
		{
			// Looks up children named with a three-digit index, so i = 7 looks for "Note007"; a
			// missing child leaves a null entry.
			PathPoint[i] =  transform.Find("Note" + i.ToString("000"));
		}
	}

	public void SendPointToCurveMesh(int Curindex)
	{
		// Reuses the child named RoadLine if one exists, so repeated calls rebuild one mesh
		// instead of adding more.
		Transform roadLine =  transform.Find ("RoadLine");
		if(roadLine==null)
		{
			GameObject road = new GameObject ();
			roadLine = road.transform;
			roadLine.parent = transform;
			roadLine.localPosition = Vector3.zero;
			roadLine.localScale = Vector3.one;
		}
		roadLine.name = "RoadLine";
		roadLine.localEulerAngles = new Vector3(90,0,0);
		// Curindex 1 lowers the mesh by 1.9 and, further down, uses a fixed width of 0.3 instead
		// of MeshWidth.
		if(Curindex==1)
		{
			roadLine.transform.localPosition = new Vector3(0, -1.9f, 0);
		}
		else{
			roadLine.transform.localPosition = new Vector3(0, 0, 0);
		}
		CurveMeshBuilder build = roadLine.GetComponent<CurveMeshBuilder> ();
		if(build==null)
		{
			build = roadLine.gameObject.AddComponent<CurveMeshBuilder>();
		}
		build.ClearNodes ();
		if (isPositive) {
			for(int i=0;i<PathPoint.Length;i++)
			{
				// The X/Z plane becomes the builder's 2D plane, and the negated Y is passed as the
				// height.
				Vector2 p1 = new Vector2(PathPoint[i].localPosition.x,PathPoint[i].localPosition.z);
				build.AddNode(p1);
				build.AddHeight(-PathPoint[i].localPosition.y );
			}
		} else {
			// With isPositive false the same nodes are added in reverse order.
			for(int i=PathPoint.Length-1;i>=0;i--)
			{
				Vector2 p1 = new Vector2(PathPoint[i].localPosition.x,PathPoint[i].localPosition.z);
				build.AddNode(p1);
				build.AddHeight(-PathPoint[i].localPosition.y );
			}
		}

		if (Curindex == 1) {
			build.width = 0.3f;
		} else {
			build.width = MeshWidth;
		}
		build.lenPercent = lenPercent;
		build.BuildMesh ();

		StartCoroutine (yieldSetShader (build.gameObject));
	}

	public void SendPointToCurveMesh2(int mIndex)
	{
		Transform roadLine1 =  transform.Find ("RoadLine1");
		if (roadLine1 == null) {
			GameObject road1 = new GameObject ();
			roadLine1 = road1.transform;
			roadLine1.parent = transform;
			roadLine1.localPosition = Vector3.zero;
			roadLine1.localScale = Vector3.one;
			roadLine1.name = "RoadLine1";
			roadLine1.localEulerAngles = new Vector3 (90, 0, 0);
		}
		roadLine1.gameObject.SetActive(true);
		Transform roadLine2 =  transform.Find ("RoadLine2");
		if (roadLine2 == null) {
			GameObject road2 = new GameObject ();
			roadLine2 = road2.transform;
			roadLine2.parent = transform;
			roadLine2.localPosition = Vector3.zero;
			roadLine2.localScale = Vector3.one;
			roadLine2.name = "RoadLine2";
			roadLine2.localEulerAngles = new Vector3 (90, 0, 0);
		}
		roadLine2.gameObject.SetActive(false);
		if (roadLine2.GetComponent<Renderer> () != null)
			StartCoroutine (yieldSetShader (roadLine2.gameObject));
		for(int j=0;j<1;j++)
		{
			CurveMeshBuilder build = j==0?roadLine1.GetComponent<CurveMeshBuilder> ():roadLine2.GetComponent<CurveMeshBuilder> ();
			if(build==null)
			{
				build = j==0?roadLine1.gameObject.AddComponent<CurveMeshBuilder>():roadLine2.gameObject.AddComponent<CurveMeshBuilder>();
			}
			build.ClearNodes ();
			if (j == 0) {
				// Takes the first (mIndex+1)*3 points: mIndex 0 uses points 0 to 2 and mIndex 1
				// uses 0 to 5, so PathPoint must hold at least that many.
				for (int i = 0; i < (mIndex+1)*3; i++) {
					Vector2 p1 = new Vector2 (PathPoint [i].localPosition.x, PathPoint [i].localPosition.z);
					build.AddNode (p1);

					build.AddHeight (-PathPoint [i].localPosition.y);
				}
			} else {
				for (int i = PathPoint.Length - 1 ; i >= (mIndex+1)*3-1; i--) {
					Vector2 p1 = new Vector2 (PathPoint [i].localPosition.x, PathPoint [i].localPosition.z);
					build.AddNode (p1);

					build.AddHeight (-PathPoint [i].localPosition.y);
				}
			}

			build.width = 0.06f;
			build.lenPercent = 10;
			build.Speed = 1f;
			build.Test = true;
			build.BuildMesh ();
			build.gameObject.GetComponent<Renderer> ().material.shader = Shader.Find (build.gameObject.GetComponent<Renderer> ().material.shader.name);
			StartCoroutine (yieldSetShader (build.gameObject));
		}
	}

	IEnumerator yieldSetShader(GameObject obj)
	{
		// Waits until the end of the frame, then reassigns the renderer's shader by looking it up
		// again under its own name.
		yield return new WaitForEndOfFrame ();
		obj.GetComponent<Renderer> ().material.shader = Shader.Find (obj.GetComponent<Renderer> ().material.shader.name);
	}
}
