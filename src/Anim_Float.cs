/*
 * Swings the object back and forth each time it is enabled, by adding a ping-pong rotation tween
 * that eases in and out.
 */
using UnityEngine;

public class Anim_Float : MonoBehaviour {

    public float Fangle = 45;
	public float Fspeed = 1;
    public float FRange=20;

    void OnEnable()
    {
        // Ten divided by Fspeed gives the tween duration, so Fspeed 2 gives a 5-second sweep from
        // one end to the other.
        float speedTime = 10 / Fspeed;

        TweenRotation TR = gameObject.AddComponent<TweenRotation>();
        TR.method = UITweener.Method.EaseInOut;
        TR.style=UITweener.Style.PingPong;
        // Y and Z swing together between plus and minus Fangle, while X stays at 0.
        TR.from = new Vector3(0,Fangle, Fangle);
        TR.to = new Vector3(0,-Fangle, -Fangle);
        TR.duration = speedTime;

    }
	
	// Update is called once per frame
	void Update () {
    
	}
}
