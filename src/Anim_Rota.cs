/*
 * Turns the object about its local Y axis by a random angle between MinRota and MaxRota each
 * round. It uses an ease-in-out rotation tween starting from the current rotation, with an
 * occasional pause between rounds. The coroutine starts on enable and loops forever.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Anim_Rota : MonoBehaviour {

    //旋转速度
    public  float RotaSpeed = 1;
    //最小旋转角度
    public float MinRota = 50;
    //最大旋转角度
    public float MaxRota = 270;

    private bool RotaDirec = true;

    void OnEnable()
    {
        StartCoroutine(AnimRepeat());
    }

    // Update is called once per frame
    void Update () {
	
	}

    IEnumerator AnimRepeat()
    {
        while (true)
        {
            //获取旋转角度
            float rota = Random.Range(MinRota, MaxRota);
            Quaternion Rgap = Quaternion.Euler(new Vector3(0, rota, 0));

            // RotaDirec is only ever true here, so the angle is always negated.
            if (RotaDirec)
            {
                //如果为反方向，则取相反量 
                Rgap = Quaternion.Euler(new Vector3(0, -rota, 0));             
            }

            // Multiplying on the right applies the turn relative to the object's current local
            // rotation, so the turns add up from round to round.
            Quaternion Drota = transform.localRotation * Rgap;

            // RotaSpeed 1 gives a 20-second turn.
            float speedTime = 20 / RotaSpeed;

                TweenRotation TR = TweenRotation.Begin(gameObject, speedTime, Drota, transform.localRotation);
                TR.method = UITweener.Method.EaseInOut;


                yield return new WaitForSeconds(speedTime);


            // Half the time, the loop pauses for 1 to 3 seconds divided by RotaSpeed.
            if (Random.value > 0.5f)
            {
                yield return new WaitForSeconds(Random.Range(1f, 3f)/ RotaSpeed);
            }

        }
    }
}
