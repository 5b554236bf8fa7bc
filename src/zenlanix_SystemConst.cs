/*
 * Holds process-wide static settings and derives file-system and network paths from them. Local
 * paths depend on Application.platform. Editors and other platforms use a folder beside the data
 * folder, and Android and iOS use persistentDataPath, each with a subfolder named after
 * VersionCodeApp. Server endpoints are read from ServerVersion, choosing the Exa_ or Now_ value by
 * isUseExamine. ServerVersion must therefore be assigned, typically from a parsed
 * VersionManagerInfo, before those getters run, or they throw NullReferenceException.
 */
using UnityEngine;
public class zenlanix_SystemConst
{

    /// <summary>
    /// Used in every versioned resource path and in nVersion, so changing it moves all local
    /// resource folders.
    /// </summary>
    public static string VersionCodeApp = "1.0.0.1";   //渠道包

    public static int BuildType = 1;
    /// <summary>
    /// SDK 类型
    /// </summary>
    public static SType sdkType = SType.OneStore;

    /// <summary>
    /// 综合SDK ID
    /// </summary>
    public static int U8AppID = 2;

    /// <summary>
    /// 综合SDK key
    /// </summary>
    public static string U8AppKey = "YOUR_U8_APP_KEY";
    public static string GetU8AppKey
    {
        get { return U8AppKey; }
    }

    /// <summary>
    /// 当前版本，返回int类型
    /// </summary>
    public static int nVersion 
    {
        get
        {
            return int.Parse(VersionCodeApp.Replace(".", string.Empty));
        }
    }
    /// <summary>
    /// 服务器号码
    /// </summary>
    public static string VersionSource = "0";
    /// <summary>
    /// 是否使用网络判断
    /// </summary>
    public static bool isUseNetSum = true;

    //是否使用SDK log
    public static bool isUseLog = true;

    //是否使用 .pack
    public static bool isUsePack = true;

    public static bool isUsePush;

    public static bool isUseTD;

    public static bool isInitSuc;

    /// <summary>
    /// JumpStep1 to JumpStep3 are overwritten by VersionManagerInfo whenever a parsed version XML
    /// contains the matching tag.
    /// </summary>
    public static int JumpStep1;

    public static int JumpStep2;

    public static int JumpStep3;

    public static bool isTestDebug;

    public static bool isTestBakLua = true;

    public static byte[] CodeStream
    {
        get
        {
            // On Android the bytes come from U8SDKInterface; on every other platform they come
            // from CodeEditor.
            if (Application.platform == RuntimePlatform.Android)
            {
                return U8SDKInterface.Instance.getCodebytes();
            }
            return CodeEditor;

        }

    }
    /// <summary>
    /// 编辑版本code
    /// </summary>
    public static byte[] CodeEditor
    {
        get
        {
            // A new array is built on each access, so callers may modify what they receive without
            // affecting later reads.
            byte[] data = System.Text.UTF8Encoding.UTF8.GetBytes("justtestcode");
            return data;
        }

    }
   /// <summary>
    /// 读取地址
   /// </summary>
    public static string xmlPath = string.Empty;


    public static string IOSPath
    {
        get
        {
            // IOSPath and AndroidPath produce the same text; both live under persistentDataPath so
            // downloaded resources survive app restarts.
            return Application.persistentDataPath + "/AssetsResources/" + VersionCodeApp + "/";
        }
    }
    public static string AndroidPath
    {
        get
        {
            return Application.persistentDataPath + "/AssetsResources/" + VersionCodeApp + "/";
        }
    }

    public static string PCPath
    {
        get
        {
            // Goes up one level from the data folder, placing resources next to it rather than
            // inside it.
            return Application.dataPath + "/../AssetsResources/" + VersionCodeApp + "/";
        }
    }


    public static string ResourceFolder
    {

        get
        {

            // Editors and the Windows player use PCPath, Android and iOS their own getters, and
            // any other platform also falls back to PCPath.
            if (
                Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor)
            {
                return PCPath;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return AndroidPath;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return IOSPath;
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                return PCPath;
            }
            return PCPath;
        }
    }

    public static string ResourceParentFolder
    {
        get
        {

            // Same platform split as ResourceFolder, but stops at the shared AssetsResources
            // folder without the version subfolder.
            if (
             Application.platform == RuntimePlatform.WindowsEditor ||
             Application.platform == RuntimePlatform.OSXEditor)
            {
                return Application.dataPath + "/../AssetsResources/";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return Application.persistentDataPath + "/AssetsResources/";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Application.persistentDataPath + "/AssetsResources/";
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                return Application.dataPath + "/../AssetsResources/";
            }
            return Application.dataPath + "/../AssetsResources/";
        }
    }

    public static string dataBinPath
    {
        get
        {
            return ResourceFolder + "databin/";
        }
    }

    public static string LuaPath
    {
        get
        {
            return ResourceFolder + "lua/";
        }
    }

    public static string AppStreamPath
    {
        get
        {
            return Application.streamingAssetsPath + "/AssetsResources/";
        }
    }
    public static string FileStreamPath
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return Application.streamingAssetsPath + "/AssetsResources/";
            }
            return "file://" + Application.streamingAssetsPath + "/AssetsResources/";

        }
    }
    public static string NoticePath
    {
        get
        {
            // When isUseExamine is true the Exa_ value is used, otherwise the Now_ value; the same
            // choice is repeated in the getters below.
            if (isUseExamine)
            {
                return ServerVersion.Exa_NoticePath;
            }

            return ServerVersion.Now_NoticePath;
        }
    }
    public static string ServerXmlPath
    {
        get
        {

            if (isUseExamine)
            {

                    return ServerVersion.Exa_ServerPath;
            }
            return ServerVersion.Now_ServerPath;
        }
    }

    public static string HotUpdatePath
    {
        get
        {
            if (isUseExamine)
            {

                    return ServerVersion.Exa_HotPath;
            }
            return ServerVersion.Now_HotPath;


        }
    }
    public static string AHotUpdatePath
    {
        get
        {
            if (isUseExamine)
            {

                    return ServerVersion.Exa_AHotPath;

            }
            return ServerVersion.Now_AHotPath;

        }
    }

    /// <summary>
    /// 网络下载xml
    /// </summary>
    public static string VersionPath
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (BuildType == 1)
                {
                    return xmlPath;
                }
               
            }
            else if (Application.platform == RuntimePlatform.Android)
            {

                if (BuildType == 1)
                {
                    return "http://resource.example/nocache/Android/Version_"+ VersionCodeApp +".xml";
                }
                else
                {
                    return "http://resource.example/nocache/Android/Version_" + VersionCodeApp + ".xml";
                }

            }
            return "http://resource.example/nocache/Android/Version_1.0.0.1.xml";
        }
    }

    public static string netFileListPath
    {
        get
        {
            if (isUseExamine)
            {

                    return ServerVersion.Exa_FilelistPath;

            }
            return ServerVersion.Now_FilelistPath;

        }
    }

    public static string netActiveListPath
    {
        get
        {
            if (isUseExamine)
            {

                    return ServerVersion.Exa_activelistPath;

            }
            return ServerVersion.Now_activelistPath;

        }
    }

    public static string TokenPath
    {
        get
        {
            // TokenPath and IOSPayPath ignore isUseExamine and take a single value from
            // ServerVersion.
            return ServerVersion.TokenPath;
        }
    }

    public static string IOSPayPath
    {
        get
        {
            return ServerVersion.IOSPayPath;
        }
    }

    public static string ChatResourceFolder
    {
        get
        {
            return ResourceFolder + "/ChatData/";
        }
    }

    /// <summary>
    /// 渠道号
    /// </summary>
    public static int ChannelId = 30000;

    public static string DeviceID = string.Empty;


    /// <summary>
    /// 是否使用审核地址
    /// </summary>
    public static bool isUseExamine = false;

    public static bool isSDKLogin = true;
    /// <summary>
    /// 是否使用服务器路径
    /// </summary>
    public static bool isUseLocalServer = false;



    /// <summary>
    /// 服务端版本信息
    /// </summary>
    public static VersionManagerInfo ServerVersion;

    
    public static bool isUseHotPath = true;
    public static string logintype = string.Empty;
    public static string bundleCode = "zenlanix";
    public static int AvailableSize;

}
