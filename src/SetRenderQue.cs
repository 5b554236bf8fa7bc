/*
 * Sets the render queue of every child renderer's material: on enable from the panel's starting
 * queue when a panel is assigned, else from renderQue; ticking isSet reapplies renderQue alone,
 * even when a panel is set.
 */
using UnityEngine;

public class SetRenderQue : MonoBehaviour 
{
	public UIPanel Panel;
	public bool isSet;
	public int renderQue = 4200;

	void OnEnable () 
	{
		Renderer[] models = this.GetComponentsInChildren<Renderer>();
		foreach (Renderer roleRendere in models)
		{
			if(Panel != null)
			{
				roleRendere.material.renderQueue = Panel.startingRenderQueue;
			}
			else
			{
				roleRendere.material.renderQueue = renderQue;
			}
		}
	}

	void Update () 
	{
		if(isSet)
		{
			// Cleared at once, so ticking the box applies the queue only once.
			isSet = false;
			Renderer[] models = this.GetComponentsInChildren<Renderer>();
			foreach (Renderer roleRendere in models)
			{
				roleRendere.material.renderQueue =  renderQue;
            }
		}
	}
}
