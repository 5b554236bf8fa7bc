/*
 * Editor helper that, when the ReName box is ticked, renames every child to the prefix plus its
 * zero-padded index, optionally remapping the first nine indices through a fixed order.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReNameChild : MonoBehaviour {
	public bool ReName;
	public bool isNameTank;
	public int num = 3;
	public string names = string.Empty;
	int[] indexs = new int[]{6,3,0,7,4,1,8,5,2};
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(ReName)
		{
			// Cleared at once, so each tick of the box renames only once.
			ReName = false;
			for(int i = 0; i < transform.childCount; i ++)
			{
				string nums = string.Empty;
				for(int j = 0; j < num; j ++)
				{
					nums += "0";
				}
				int lindex = i;
				if(isNameTank && i < indexs.Length)
				{
					lindex = indexs[i];
				}
				// With num 3, names "slot" and isNameTank set, child 0 maps to 6 and becomes
				// "slot006".
				transform.GetChild(i).name = names + lindex.ToString(nums);
			}
		}
	}
}
