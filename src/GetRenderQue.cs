/*
 * Acts as an editor-time inspection helper. Ticking isget refills ModelQue with render-queue
 * numbers as strings, taking only the first source that applies: the UIPanel's starting render
 * queue, else the UISprite's material queue, else one entry per Renderer in children. Separately,
 * pressing Space sets every child renderer's material to queue 3006.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GetRenderQue : MonoBehaviour {

    public bool isget = false;

    public List<string> ModelQue = new List<string>() ;
	// Use this for initialization
	void Start () {	    
	}

    void Update()
    {
        if (isget)
        {
            // The list is emptied first so it shows only the values from this request.
            ModelQue.Clear();
            isget = false;

            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null)
            {
                ModelQue.Add(panel.startingRenderQueue.ToString());
                return;
            }

            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                ModelQue.Add(sprite.material.renderQueue.ToString());
                return;
            }

            Renderer[] renders = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renders)
            {                
                // sharedMaterial is read so that no per-renderer material copy is created just to
                // inspect it.
                ModelQue.Add(r.sharedMaterial.renderQueue.ToString());
            }           
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            GameObject obj = this.transform.gameObject;
            Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renders)
            {
                // Renderer.material gives this renderer its own material instance, so the queue
                // change does not alter the shared material asset.
                r.material.renderQueue = 3006;                
            }
        }
    }
}
