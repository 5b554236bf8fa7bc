/*
 * Holds a skybox material reference that ClearModel drops.
 */
using UnityEngine;


public class SceneRenderAssets : MonoBehaviour {
	
	public Material skybox;
	
	public void ClearModel(){
		skybox = null;
	}
}
