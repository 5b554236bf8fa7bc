/*
 * Loads a plain key-value text file into a dictionary whose keys are stored lowercased, so lookups
 * through GetNode ignore case. Load must run before GetNode can find anything, and each call adds
 * to or overwrites the same dictionary. Bracketed section headers are skipped and not recorded, so
 * equal keys in different sections share one entry and the later line wins.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
public class Config
{
    Dictionary<string, string> lines = null;
    public Config()
    {
        lines = new Dictionary<string, string>();
    }
    public void Load(string fileName)
    {
        ReadFile(fileName);
    }

    /// <summary>
    /// Lowercases the key to match how ReadFile stored it, and returns null rather than an empty
    /// string when no entry exists.
    /// </summary>
    public string GetNode(string key)
    {
        string value = string.Empty;
        lock (lines)
        {
            if (lines.TryGetValue(key.ToLower(), out value))
                return value;
        }
        return null;
    }


    private void ReadFile(string FileName)
    {
        StringReader tr = null;

        if (Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            string path = Application.dataPath;

            // Cutting at the last '/' drops the data folder itself, so the file is read from its
            // parent folder with ".txt" appended; other platforms load it from Resources by bare
            // name.
            int index = path.LastIndexOf("/");

            path = path.Substring(0, index);

            path = path + "/" + FileName + ".txt";

            string txt = File.ReadAllText(path);
            tr = new StringReader(txt);
        }
        else
        {
            TextAsset config = (TextAsset)Resources.Load(FileName, typeof(TextAsset));
            tr = new StringReader(config.text);
        }

        string current_line = string.Empty;
        while (true)
        {
         
            current_line = tr.ReadLine();
            if (current_line == null)
                break;
            current_line = current_line.Trim();
            // A line under three characters cannot hold a key, a separator and a value, so it is
            // dropped before the first-character checks.
            if (current_line.Length < 3)
                continue;
                     if (current_line.Substring(0,1)=="#"||current_line.Substring(0,1)==";")
            {
                continue;
            }
            if (isSection(current_line))
            {

                continue;
            }
            // Splits at the first ':' or '=' only, so "Url=a:b" gives key "url" and value "a:b";
            // neither part is trimmed, so spaces around the separator stay in both.
            string[] node = splitNode(current_line);
            if (node.Length < 2)
            {
                continue;
            }
            lines[node[0].ToLower()] = node[1];

        }

        tr.Close();

    }

    private bool isSection(string line)
    {
        if (line.Substring(0, 1) == "[" && line.Substring(line.Length - 1, 1) == "]")
            return true;
        return false;
    }

    private string getSection(string line)
    {
        return line.Substring(1, line.Length - 2);
    }

    private string[] splitNode(string line)
    {
        return line.Split(new char[] { ':', '=' }, 2);
    }
}
