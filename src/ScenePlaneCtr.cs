/*
 * Spins a child transform every frame and, at random intervals, sends this object on a straight
 * flight between two randomized points on the MinPos and MaxPos lines. FlyBegin picks the
 * endpoints and sets the start position. Update then moves the object toward EndPos and turns it
 * to face along the flight.
 */
using UnityEngine;

public class ScenePlaneCtr : MonoBehaviour {
	public Transform Tlxj;
	public Vector3 StartPos=Vector3.zero;
	public Vector3 EndPos=Vector3.zero;
	public Transform MaxPos;
	public Transform MinPos;
	public float Speed = 10;
	private bool begin = false;
	// Use this for initialization
	void Start () {
		int randomVal = Random.Range(0, 20);
		int max = Random.Range(30,50);
		// The first flight starts after 0 to 19 seconds and repeats every 30 to 49 seconds, since
		// the integer Random.Range excludes its upper bound.
		InvokeRepeating("FlyBegin", randomVal, max);
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at 1600 degrees per second, even before the first flight.
		Tlxj.Rotate (Vector3.forward * Time.deltaTime * 1600);
		if (!begin)
			return;
		transform.position = Vector3.MoveTowards (transform.position, EndPos, Time.deltaTime*Speed);
		if (StartPos != EndPos) {
			transform.rotation = Quaternion.LookRotation(EndPos-StartPos);
		}
	}

	void FlyBegin()
	{
		begin = true;
		int index = Random.value<0.5f?0:1;
		// Both endpoints get a random x within the MinPos to MaxPos span; with MinPos.x 0 and
		// MaxPos.x 10 each x falls somewhere in 0 to 10.
		Vector3 max = new Vector3 (MaxPos.position.x-Random.Range(0,MaxPos.position.x-MinPos.position.x), MaxPos.position.y, MaxPos.position.z);

		Vector3 min = new Vector3 (MinPos.position.x+Random.Range(0,MaxPos.position.x-MinPos.position.x), MinPos.position.y, MinPos.position.z);

		if (index == 0) {
		
			StartPos = max;

			EndPos = min;
			
		} else if (index == 1) {
		
			StartPos = min;
			
			EndPos = max;
			
		}

		transform.position = StartPos;
	}
}
