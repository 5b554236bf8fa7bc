using UnityEngine;
using System.IO;
using LitJson;

public class ReNameFolder : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		SetReName();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    private void SetReName()
    {
		string folderPath = "Assets/_Game/Source/UI/RankIcon/";
		if (!Directory.Exists(folderPath))
			return;
		string[] mfs = Directory.GetFiles(folderPath);
		Debug.Log(mfs.Length);
		if (mfs.Length > 0)
			Debug.Log(mfs[0]);
		int size = 0;
		for (int i = 0; i < mfs.Length; i++)
        {
			string k = mfs[i].Substring(mfs[i].Length - 3, 3);
			if(k == "png")
            {
				int startPos = mfs[i].LastIndexOf("/");
				int endPos = mfs[i].LastIndexOf(".");
				startPos = int.Parse(mfs[i].Substring(startPos + 1, endPos - startPos - 1));
				size++;
            }
        }
    }

    

}
