/*
 * Moves the object along its local Z axis, between the Z values of MinPos and MaxPos. Each round
 * it picks a random target, tweens there with an ease-in-out position tween, and sometimes pauses
 * before the next round. The loop runs as a coroutine that starts on enable and never ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Anim_Move : MonoBehaviour {

    public  Transform MinPos;
    public  Transform MaxPos;
    public  float MoveSpeed=1;
    private bool RotaDirec = true;

    void OnEnable()
    {        
        StartCoroutine(AnimRepeat());
    }

    IEnumerator AnimRepeat()
    {
        while (true)
        {
            float ranZ = Random.Range(MinPos.localPosition.z, MaxPos.localPosition.z);

            float dis = transform.localPosition.z - ranZ;

            // A target less than 4 units ahead is pushed 4 further, wrapping to MinPos if that
            // passes MaxPos. Example: at z 10, a ranZ of 12 gives dis -2, so ranZ becomes 16.
            if (dis < 0 && dis > -4)
            {
                ranZ += 4;
                if (ranZ > MaxPos.localPosition.z)
                {
                    ranZ = MinPos.localPosition.z;
                }
            }
            else if (dis > 0 && dis < 4)
            {
                // This is the mirror case: a target less than 4 units behind is moved 4 further
                // back, wrapping to MaxPos if it falls below MinPos.
                ranZ -= 4;
                if (ranZ < MinPos.localPosition.z)
                {
                    ranZ = MaxPos.localPosition.z;
                }
            }

         

            Vector3 Rpos = new Vector3(transform.localPosition.x, transform.localPosition.y, ranZ);
                                  
                 // MoveSpeed 2 gives a 10-second move.
                 float speedTime = 20 / MoveSpeed;
                 TweenPosition TP = TweenPosition.Begin(gameObject, speedTime, Rpos, transform.localPosition);
                 TP.method = UITweener.Method.EaseInOut;
                
               
                // Waiting out the tween duration keeps the next target from starting before this
                // move ends.
                yield return new WaitForSeconds(speedTime);


            // Half the time, the loop pauses for 1 to 3 seconds, shortened by MoveSpeed.
            if (Random.value > 0.5f)
            {
                yield return new WaitForSeconds(Random.Range(1f, 3f) / MoveSpeed);
            }
        }
    }

   
}
