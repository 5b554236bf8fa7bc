/*
 * Animates the map material's _r_rate, _b_rate and _g_rate properties. SetAreaRate records start
 * and end values and sets _g_rate at once. Update then blends the red and blue rates toward their
 * targets over about one second. Space and Return call SetAreaRate with fixed values.
 */
using UnityEngine;

public class MapCtrl : MonoBehaviour
{
    public Material Mapmat;
    public float tr;
    public float tg;
    public float tb;
    public float tr_start, tb_start, tr_end, tb_end;
    private float t = 0;

	void Start ()
	{
        // Renderer.material gives this renderer its own material instance.
        if (Mapmat == null)
            Mapmat = this.GetComponent<Renderer>().material;
	}

    public void SetAreaRate(float b_rate, float r_rate, bool isBegin)
    {
        Debug.Log("SetAreaRate: " + b_rate + " " + r_rate+" "+isBegin);
        // Resetting t restarts the blend from its start values.
        t = 0;

        if (Mapmat == null)
            Mapmat = this.GetComponent<Renderer>().material;

        // Start values are read back from the material, so a new call begins wherever the previous
        // blend stopped.
        tr_start = Mapmat.GetFloat("_r_rate");
        tb_start = Mapmat.GetFloat("_b_rate");

        // Rates are remapped as (rate - 0.2) * 2, so 0.2 gives 0, 0.4 gives 0.4 and 0.7 gives 1.
        tr_end = (r_rate - 0.2f) * 2;
        tb_end = (b_rate - 0.2f) * 2;

        tg = isBegin ? 1 : 0;

        Mapmat.SetFloat("_g_rate", tg);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SetAreaRate(0.2f, 0.2f, true);
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SetAreaRate(0.4f, 0.4f, true);
        }

        PlayAreaAnim();
    }

    void PlayAreaAnim()
    {
        // Exact float equality: once both rates reach their targets, the blend stops writing to
        // the material.
        if (tr == tr_end && tb == tb_end)
            return;

        // t counts raw seconds, so the blend takes about one second; Mathf.Lerp clamps any t past
        // 1 to the end value.
        if (t <= 1)
        {
            t += Time.deltaTime;
            tr = Mathf.Lerp(tr_start, tr_end, t);
            tb = Mathf.Lerp(tb_start, tb_end, t);

            Mapmat.SetFloat("_r_rate", tr);
            Mapmat.SetFloat("_b_rate", tb);

        }
    }
}
