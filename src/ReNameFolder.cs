/*
 * On start, scans a fixed asset folder and parses the name of each file ending in png as an
 * integer, counting the matches.
 */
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
		string[] files = Directory.GetFiles(folderPath);
		Debug.Log(files.Length);
		if (files.Length > 0)
			Debug.Log(files[0]);
		int size = 0;
		for (int i = 0; i < files.Length; i++)
        {
			// The test is on the last three characters and is case-sensitive, so .PNG files are
			// skipped.
			string extension = files[i].Substring(files[i].Length - 3, 3);
			if(extension == "png")
            {
				int startPos = files[i].LastIndexOf("/");
				int endPos = files[i].LastIndexOf(".");
				// The text between the last '/' and the last '.' must be a number, for example 12
				// from .../12.png, or int.Parse throws.
				startPos = int.Parse(files[i].Substring(startPos + 1, endPos - startPos - 1));
				size++;
            }
        }
    }

    

}
