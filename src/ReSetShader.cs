/*
 * On start, reassigns each child renderer's shader by looking it up again by name through
 * Shader.Find.
 */
using UnityEngine;

public class ReSetShader : MonoBehaviour 
{
	
	void Start () 
	{
		Renderer[] models = this.gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer roleRendere in models)
		{
			// Reading material gives the renderer its own material instance, so the change does
			// not touch the shared asset.
			string nameShader = roleRendere.material.shader.name;
			roleRendere.material.shader = Shader.Find(nameShader);	
		}
	}

}
