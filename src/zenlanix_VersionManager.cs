/*
 * Reads version and language XML through Mono's SecurityParser and turns the results into
 * VersionManagerInfo and SourcesInfo objects. VersionManagerInfo walks the top-level children of a
 * version document and stores endpoint strings. From "channel,value;channel,value" lists it picks
 * the version id and td value for zenlanix_SystemConst.ChannelId, and it writes the JumpStep
 * settings straight into zenlanix_SystemConst. SourcesInfo parses one "name,md5,scale,code" line
 * per file into a dictionary keyed by the name with its "__" suffix removed. The manager also
 * builds renamed paths and loads a Hashtable of first language words.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Security;
using Mono.Xml;
using System.Collections.Generic;
public class zenlanix_VersionManager
{
    private static zenlanix_VersionManager instance = null;
    public static zenlanix_VersionManager Instance
    {
        get 
        {
            if (instance == null) 
            {
                instance = new zenlanix_VersionManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Maps the integer ID from ClientLangF to its Word text; ReadLangF clears and refills it.
    /// </summary>
    public Hashtable LangFirst = new Hashtable();

    /// <summary>
    /// 判断本地资源是否正确
    /// </summary>
    /// <returns></returns>
    public bool isNeedExport()
    {
        VersionManagerInfo ver = new VersionManagerInfo(zenlanix_SystemConst.ResourceFolder + "Version.xml");
        if (ver.IsDefault())
        {
            return true;
        }
        return false;

    }
    public SecurityElement LoadXMLPath(string xmlPath)
    {
        // Parse errors are logged and turned into null, which callers treat as a missing document.
        string xmlInfo = ITools.Ins.LoadTxtFile(xmlPath);
        try
        {
            SecurityParser xp = new SecurityParser();
            xp.LoadXml(xmlInfo);
            return xp.ToXml();
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
            return null;
        }
    }

    /// <summary>
    /// 通过xml字符串
    /// </summary>
    /// <param name="xmlInfo"></param>
    /// <returns></returns>
    public SecurityElement LoadXML(string xmlInfo)
    {
        try
        {
            SecurityParser xp = new SecurityParser();
            xp.LoadXml(xmlInfo);
            return xp.ToXml();
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
            return null;
        }
    }

    public void ReadLangF()
    {

        string xmlText = (Resources.Load("ClientLangF") as TextAsset).text;
        var root = Instance.LoadXML(xmlText);
        if (root == null)
        {
            Debug.Log("无法加载xml");
            return;
        }

        // Children are read in order: an ID element sets the current id and the next Word element
        // is stored under it. A Word before any ID, or after ID 0, is skipped. Hashtable.Add
        // throws on a repeated id, so each Word needs its own ID. ClientLangF must exist in
        // Resources as a TextAsset.
        LangFirst.Clear();
        var id = 0;
        foreach (SecurityElement xmlConfig in root.Children)
        {

            if (xmlConfig.Tag == "ID")
            {
                id = int.Parse(xmlConfig.Text);
            }

            else if (xmlConfig.Tag == "Word")
            {
                string word = xmlConfig.Text;
                if (id != 0)
                {
                    LangFirst.Add(id,word);
                }
            }
        }
    }

    /// <summary>
    /// 修改scene名
    /// </summary>
    /// <param name="fromPath"></param>
    /// <param name="toname"></param>
    /// <returns></returns>
    public string getChangeName(string fromPath, string toname)
    {
        // Keeps the folder and swaps the name. With no extension, "a/b/scene" and "x" give "a/b/"
        // + toname and toname. With an extension, "a/b/old.unity" gives "a/b/" + toname +
        // ".unity"; a path with no '/' yields just toname plus the suffix.
        string extension = Path.GetExtension(fromPath);
        //目录
        if (string.IsNullOrEmpty(extension))
        {

            int index = fromPath.LastIndexOf('/');
            string path = fromPath.Substring(0, index + 1);
            string allpath = path + toname;
            return allpath;
        }
        //文件
        int first = fromPath.LastIndexOf('/');
        int last = fromPath.LastIndexOf('.');
        string path2 = fromPath.Substring(0, first + 1);
        int suffixLength = fromPath.Length - last;
        string suffix = fromPath.Substring(last, suffixLength);
        string allpath2 = path2 + toname + suffix;

        return allpath2;



    }

    public string removeCode(string fileName)
    {
        // Cuts at the last "__" and keeps the extension, so "ui/icon__ab12.png" becomes
        // "ui/icon.png". A name without "__" is logged and returned unchanged.
        int index = fileName.LastIndexOf("__");
        if (index == -1)
        {
            Debug.Log("No__:" + fileName);
            return fileName;
        }
        string newName = fileName.Substring(0, index);
        string extension = Path.GetExtension(fileName);
        return newName + extension;
    }

}
public class VersionManagerInfo
{

    private VersionCodeInfo _versionInfo = null;
    public VersionManagerInfo(string path)
    {
        var root = zenlanix_VersionManager.Instance.LoadXMLPath(path);
        if (root == null)
        {
            return;
        }
        AnlysSetFile(root);
    }

    /// <summary>
    /// The bool only selects this overload, which parses XML text directly instead of reading a
    /// file path.
    /// </summary>
    public VersionManagerInfo(string xmlInfo, bool isInfo)
    {
        var root = zenlanix_VersionManager.Instance.LoadXML(xmlInfo);
        if (root == null)
        {
            Debug.Log("无法加载xml");
            return;
        }
        AnlysSetFile(root);
    }

    public VersionCodeInfo VersionInfo
    {
        get
        {
            if (_versionInfo == null)
            {
                _versionInfo = new VersionCodeInfo("0.0.0.0");
            }
            return _versionInfo;
        }
        set { _versionInfo = value; }
    }

    public string Date { get; set; }



    public string Now_HotPath { get; set; }

    public string Now_ServerPath { get; set; }

    public string Now_NoticePath { get; set; }

    public string Now_FilelistPath { get; set; }
    public string Now_activelistPath { get; set; }

    public string Now_AHotPath { get; set; }

    public string Exa_HotPath { get; set; }

    public string Exa_ServerPath { get; set; }

    public string Exa_NoticePath { get; set; }

    public string Exa_FilelistPath { get; set; }

    public string Exa_activelistPath { get; set; }

    public string Exa_AHotPath { get; set; }

    public string AppId { get; set; }

    public string JumpInfo { get; set; }

    public string TokenPath { get; set; }
    public string IOSPayPath { get; set; }

    public string TDID { get; set; }
    void AnlysSetFile(SecurityElement xml)
    {
        // Only direct children are examined, and unknown tags are ignored. If a tag appears twice,
        // the later value overwrites the earlier one.
        foreach (SecurityElement xmlConfig in xml.Children)
        {
            switch (xmlConfig.Tag)
            {
                case "id":
                    string id = GetCurID(xmlConfig.Text);
                    this.VersionInfo = new VersionCodeInfo(id);
                    break;
                case "date":
                    this.Date = xmlConfig.Text;
                    break;

                case "Now_HotPath":
                    Now_HotPath = xmlConfig.Text;
                    break;
                // The lua path tags fill the AHotPath properties, which
                // zenlanix_SystemConst.AHotUpdatePath reads.
                case "Now_luapath":
                    Now_AHotPath = xmlConfig.Text;
                    break;

                case "Now_ServerPath":
                    Now_ServerPath = xmlConfig.Text;
                    break;
                case "Now_NoticePath":
                    Now_NoticePath = xmlConfig.Text;
                    break;
                case "Now_filelistPath":
                    Now_FilelistPath = xmlConfig.Text;
                    break;
                case "Now_activelistPath":
                    Now_activelistPath = xmlConfig.Text;
                    break;
                case "Exa_HotPath":
                    Exa_HotPath = xmlConfig.Text;
                    break;
                case "Exa_luapath":
                    Exa_AHotPath = xmlConfig.Text;
                    break;
                case "Exa_ServerPath":
                    Exa_ServerPath = xmlConfig.Text;
                    break;
                case "Exa_NoticePath":
                    Exa_NoticePath = xmlConfig.Text;
                    break;
                case "Exa_filelistPath":
                    Exa_FilelistPath = xmlConfig.Text;
                    break;
                case "Exa_activelistPath":
                    Exa_activelistPath = xmlConfig.Text;
                    break;
                case "AppId":
                    AppId = xmlConfig.Text;
                    break;
                case "JumpInfo":
                    JumpInfo = xmlConfig.Text;
                    break;
                case "TokenPath":
                    TokenPath = xmlConfig.Text;
                    break;
                case "IOSPayPath":
                    IOSPayPath = xmlConfig.Text;
                    break;
                case "JumpStep1":
                    // These go straight into the global settings, and int.Parse throws on
                    // non-numeric text, aborting the rest of the parse.
                    zenlanix_SystemConst.JumpStep1 =int.Parse( xmlConfig.Text);
                    break;
                case "JumpStep2":
                    zenlanix_SystemConst.JumpStep2 = int.Parse(xmlConfig.Text);
                    break;
                case "JumpStep3":
                    zenlanix_SystemConst.JumpStep3 = int.Parse(xmlConfig.Text);
                    break;
                case "td":
                    this.TDID = GetCurTDID(xmlConfig.Text);
                    break;

            }

        }
    }

    private string GetCurID(string ids)
    {
        var arrayId=ids.Split(';');
        if (arrayId!=null&&arrayId.Length>0)
        {
            for (int i = 0; i < arrayId.Length; i++)
            {
                var arry2= arrayId[i].Split(',');
                string AppIdStr = arry2[0];
                if (arry2.Length<2)
                {
                    return ids;
                }
                string IdStr = arry2[1];
                if (AppIdStr==zenlanix_SystemConst.ChannelId.ToString())
                {
                    return IdStr;
                }
            }
        }
        // No entry for this channel: the version stays the default.
        return "0.0.0.0";
    }
    /// <summary>
    /// Same "channel,value;..." lookup as GetCurID, but an entry without a comma or a missing
    /// channel yields an empty string.
    /// </summary>
    private string GetCurTDID(string tds)
    {
        var arrayId = tds.Split(';');
        if (arrayId != null && arrayId.Length > 0)
        {
            for (int i = 0; i < arrayId.Length; i++)
            {
                var arry2 = arrayId[i].Split(',');
                string AppIdStr = arry2[0];
                if (arry2.Length < 2)
                {
                    return string.Empty;
                }
                string IdStr = arry2[1];
                if (AppIdStr == zenlanix_SystemConst.ChannelId.ToString())
                {
                    return IdStr;
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// 是否读取默认值
    /// </summary>
    /// <returns></returns>
    public bool IsDefault()
    {
        if (this.VersionInfo.Compare(new VersionCodeInfo("0.0.0.0")) == 0)
        {
            return true;
        }
        return false;
    }
    public override string ToString()
    {
        return this.VersionInfo.ToString();
         
    }

}
/// <summary>
/// One file-list entry: the key without its "__" code, the full name used for download, its hash, a
/// scale number and an integer code.
/// </summary>
public class VersionInfo
{
    public string key;

    public string downPath;

    public string md5;

    public float scale;

    public int Code;
}

public class SourcesInfo {

    public Dictionary<string, VersionInfo> VerDic = new Dictionary<string, VersionInfo>();

    public string filetxt = string.Empty;

    public SourcesInfo(string filepath)
    {
        // An empty or missing file is only logged, leaving VerDic empty and filetxt as an empty
        // string.
        string str = ITools.Ins.LoadTxtFile(filepath);
        if (string.IsNullOrEmpty(str)) {
            Debug.Log(filepath+" is null");
            return;
        }
        SetVersionInfo(str);
    }

    public SourcesInfo(string txt,bool isinfo)
    {
        SetVersionInfo(txt);
      
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="txt"></param>
    public void SetVersionInfo(string txt)
    {
        filetxt = txt;
        if (string.IsNullOrEmpty(filetxt)) {
            return;
        }
       

        // Lines are split on '\n' only; a trailing '\r' ends up in the last field, which int.Parse
        // accepts as trailing white space. Blank lines give an empty first field and are skipped.
        // A line with fewer than four fields throws IndexOutOfRangeException.
        var lines=txt.Split('\n'); 
        for (int i = 0; i < lines.Length ; i++)
        {
            VersionInfo info = new VersionInfo();
            var fields=lines[i].Split(',');
         
            if (string.IsNullOrEmpty(fields[0])) {
                continue;
            }
            string key= zenlanix_VersionManager.Instance.removeCode(fields[0]);
            info.key = key;

            info.downPath = fields[0];

            // Only the first 32 characters are kept, and Substring throws if the field is shorter.
            info.md5 = fields[1].Substring(0, 32);

            info.scale = float.Parse(fields[2]);

            info.Code = int.Parse(fields[3]);

            // Dictionary.Add throws if two lines reduce to the same key after removeCode, for
            // example "a__1.png" and "a__2.png".
            VerDic.Add(info.key,info);
        }
    }
}
