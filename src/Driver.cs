/*
 * Boots the game client. It sets build flags from the platform, shows a logo and loading screen,
 * and copies bundled resources to the writable folder on a fresh install. It then either loads a
 * local version file or runs a hot update against a server. The hot update runs as chained
 * coroutines and callbacks: yieldCheckVersion fetches the version and file list, CheckPackFirst
 * may download and unpack a single pack archive, UpdateSource downloads changed files with md5
 * checks, and LoadScript loads the game assemblies by reflection. Shared state lives in
 * netFileData, fileMd5Map, NeedDownCount and the PlayerPrefs keys LastVersion and LocalPackmd5.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using SevenZip;
using BestHTTP;

//游戏启动入口
public class Driver : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static isAndroid and isIOS read NowPlatform through it in the editor, so
    /// Awake must have run before they are called there.
    /// </summary>
    public static Driver Instance;
    public Action gameEnter;
    /// <summary>
    /// Passed as the cancel callback of every confirm dialog in this class (version jump, storage
    /// and mobile-data prompts). It is only invoked here, never assigned.
    /// </summary>
    public Action gameQuit;
    private zenlanix_FBG UIBG;
    private zenlanix_DownLoad UIDownload;
    private zenlanix_FWinOK UIOK;
    private GameObject BTyk,BTwx;
    private UIWidget WidWarning,WidLogo;
    /// <summary>
    /// Number of DownFileHttp requests still in flight. It is raised when one is sent and lowered
    /// in DownOver, and yieldFixSource waits for it to reach zero.
    /// </summary>
    private int NeedDownCount;
    /// <summary>
    /// Set true once the server file list is parsed and false after UpdateSource finishes. Nothing
    /// in this class reads it.
    /// </summary>
    private bool isDownLoad;
    public SourcesInfo netFileData;
    private GameObject GlobalObj;
    public Assembly AScript;
    public Assembly Tankdll;
    //是否用assetbundle
    public bool isUseBundle;
    /// <summary>
    /// Snapshot of NeedDownCount taken during the yieldFixSource scan. It is the denominator for
    /// the last 20% of that progress bar.
    /// </summary>
    private int LastDownCount;
    private DateTime beginTime;
    //下载文件对应的md5
    private Dictionary<string, string> fileMd5Map = new Dictionary<string, string>();

    //是否安卓IOS的编辑模式
    public EditorPlatform NowPlatform = EditorPlatform.isIOS;

    /// <summary>
    /// Sets up screen scaling, language texts, the SDK and logging, then fixes the build flags. The
    /// editor branch and BuildType 0 both select the local server with hot update, SDK login and
    /// the active-list check off; any other BuildType on a device turns them on.
    /// </summary>
    void Awake()
    {
        beginTime = DateTime.Now;
        Debug.Log("App Version:" + zenlanix_SystemConst.VersionCodeApp);
        Instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Width over height as a float. For example, 1920x1080 gives about 1.777, below 1.78, so
        // the root scales by fixed width; 2340x1080 gives about 2.17 and uses FixedSizeOnMobiles.
        float scr = (float)Screen.width/ Screen.height;
        Debug.Log("screenrate="+scr+" W: "+Screen.width+" H: "+Screen.height);
        if (scr < 1.78f)
        {
            UIRoot.list[0].scalingStyle = UIRoot.Scaling.FixedSizeWidth;
        }
        else
        {
            UIRoot.list[0].scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
        }
        // Runs in Awake, ahead of Start where the first GetLangF texts are shown.
        zenlanix_VersionManager.Instance.ReadLangF();
        U8SDKCallback.InitCallback();//初始化游戏界面的回调事件
        U8SDKInterface.Instance.Init();
        //写日志
        Debug.Log("isUseLog:" + zenlanix_SystemConst.isUseLog);
        Debugs.DebugsInit(zenlanix_SystemConst.isUseLog,false);
        // With this value the storage checks in yieldCheckVersion and UpdateSource pass. Only
        // their dialog callbacks replace it with the SDK's figure.
        zenlanix_SystemConst.AvailableSize = 9999999;
        // isPC returns false on every platform, so isEditor alone decides this branch, and
        // isEditor also counts the Windows standalone player.
        if (isEditor() || isPC())
        {
            zenlanix_SystemConst.BuildType = 0;
            zenlanix_SystemConst.isUseLocalServer = true;
            zenlanix_SystemConst.isUseHotPath = false;
            zenlanix_SystemConst.isSDKLogin = false;
            zenlanix_SystemConst.isTestBakLua = false;
            zenlanix_SystemConst.isUsePack = false;
            // isInitSuc is set true only on the two local-server branches; the hot-update branch
            // leaves it as it was.
            zenlanix_SystemConst.isInitSuc = true;
        }
        else
        {
            if (isIOS())
            {
                // On iOS the frame rate is capped and pack use is switched off. isCanLoadPack
                // already returns false on iOS in any case.
                Application.targetFrameRate = 60;//目标帧率限制
                zenlanix_SystemConst.isUsePack = false;
            }

            if (zenlanix_SystemConst.BuildType == 0)
            {
                zenlanix_SystemConst.isUseLocalServer = true;
                zenlanix_SystemConst.isUseHotPath = false;
                zenlanix_SystemConst.isSDKLogin = false;
                zenlanix_SystemConst.isTestBakLua = false;
                zenlanix_SystemConst.isInitSuc = true;
            }
            else
            {
                zenlanix_SystemConst.isUseLocalServer = false;
                zenlanix_SystemConst.isUseHotPath = true;
                zenlanix_SystemConst.isSDKLogin = true;
                zenlanix_SystemConst.isTestBakLua = true;
            }
        }
        
        
        

        Debugs.Log("isUseLocalServer: " + zenlanix_SystemConst.isUseLocalServer);
        Debugs.Log("isUseHotPath: " + zenlanix_SystemConst.isUseHotPath);
        Debugs.Log("isSDKLogin: " + zenlanix_SystemConst.isSDKLogin);
        Debugs.Log("isTestBakLua: " + zenlanix_SystemConst.isTestBakLua);
        Debugs.Log("isUsePack: " + zenlanix_SystemConst.isUsePack);
        Debugs.Log("isUseBundle: " + isUseBundle);
    }

    //初始化界面
    void Start()
    {
        // InitUI must run first because yieldShowLogo tweens WidLogo and writes to UIBG.
        InitUI();
        this.StartCoroutine(yieldShowLogo());
    }

    private void InitUI()
    {
        // Each window component is fetched from a fixed child path and added if absent, then
        // initialised. These child paths must exist under the first UIRoot.
        Transform UI = UIRoot.list[0].transform;
        UI.Find("Panel").GetComponent<UIPanel>().alpha = 1;
        UIBG = UI.Find("Panel/WinBG").GetComponent<zenlanix_FBG>();
        if (UIBG == null) UIBG = UI.Find("Panel/WinBG").gameObject.AddComponent<zenlanix_FBG>();
        UIBG.InitUI();
        UIDownload = UI.Find("Panel/WinDownLoad").GetComponent<zenlanix_DownLoad>();
        if (UIDownload == null) UIDownload = UI.Find("Panel/WinDownLoad").gameObject.AddComponent<zenlanix_DownLoad>();
        UIDownload.InitUI();
        UIOK = UI.Find("PanelOK").GetComponent<zenlanix_FWinOK>();
        if (UIOK == null) UIOK = UI.Find("PanelOK").gameObject.AddComponent<zenlanix_FWinOK>();
        UIOK.InitUI();
        // The confirm panel starts hidden and the warning widget transparent. ShowBG later shows
        // the warning together with the background.
        UIOK.ShowUI(false);
        WidWarning = UI.Find("Panel/WinWarning").GetComponent<UIWidget>();
        ShowWarning(false);
        WidLogo = UI.Find("Panel/WidLogo").GetComponent<UIWidget>();
    }

    /// <summary>
    /// Runs two alpha tweens on the logo, separated by waits of 0.6 s and 0.4 s, then shows the
    /// background and the SDK account view. After one more frame it starts CheckNewPack, whose
    /// callback launches yieldCheckVersion. The version check therefore never starts before the
    /// bundled resources are exported.
    /// </summary>
    private IEnumerator yieldShowLogo()
    {
        TweenAlpha.Begin(WidLogo.gameObject, 0.4f, 1, 0);
        yield return new WaitForSeconds(0.6f);
        TweenAlpha.Begin(WidLogo.gameObject, 0.4f, 0f, 1);
        yield return new WaitForSeconds(0.4f);
        ShowBG(true);
        UIBG.SetInfo(GetLangF(7));
        U8ExtraGameData data = new U8ExtraGameData();
        data.dataType = U8ExtraGameData.View_Author;
        U8SDKInterface.Instance.ShowAccountCenter(data);
        yield return new WaitForEndOfFrame();
        CheckNewPack(()=> {
            StartCoroutine(yieldCheckVersion());
        });
        
    }
    /// <summary>
    /// On a fresh install or a version change, it deletes the resource parent folder, re-exports
    /// the bundled files and only then records LastVersion. A copy that is cut short is therefore
    /// redone on the next launch. Otherwise it calls over at once.
    /// </summary>
    void CheckNewPack(Action over)
    {
        if (isNewClient())
        {
            string path = zenlanix_SystemConst.ResourceParentFolder;
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                // ResetPack runs before the delete so that LocalPackmd5 goes back to "0" and
                // isCanLoadPack will ask for a fresh pack.
                ResetPack();
                dir.Delete(true);
            }
            StartCoroutine(ExAllResource(()=> {
                PlayerPrefs.SetString("LastVersion",zenlanix_SystemConst.VersionCodeApp);
                if (over != null)
                {
                    over();
                }
            }));
        }
        else
        {
            if (over != null)
            {
                over();
            }
        }
    }
    //检测是否有新包
    IEnumerator yieldCheckVersion()
    {
        yield return new WaitForEndOfFrame();//强制等待一帧，让上面带酷炫动画的提示消失
        // Without hot update, the version comes from the bundled Version text asset and scripts
        // load straight away. No file list is fetched and UpdateSource is skipped.
        if (!zenlanix_SystemConst.isUseHotPath)
        {
            string vers = ((TextAsset)Resources.Load("Version")).text;
            Debugs.Log(vers);
            zenlanix_SystemConst.ServerVersion = new VersionManagerInfo(vers, true);
            LoadScript();
        }
        else//走热更服
        {
            // With no network the screen shows a message and a retry button. Pressing it starts
            // this coroutine again from the top.
            NetState netState = GetNet();
            if (netState == NetState.NoNet)
            {
                UIBG.SetInfo(GetLangF(2));
                ShowReBT();
            }
            else
            {
                UIBG.SetInfo(GetLangF(3) + "...");
                string verPath = zenlanix_SystemConst.VersionPath;
                Debugs.Log("VersionPath:" + verPath);
                Uri uri = new Uri(verPath);
                var request = new HTTPRequest(uri);
                request.DisableCache = true;
                request.Send();
                // Yielding on the request waits until BestHTTP finishes it. A null response or an
                // empty body falls to the final else branch, which offers a retry.
                yield return StartCoroutine(request);
                if (request.Response != null && !string.IsNullOrEmpty(request.Response.DataAsText))
                {
                    string vers = request.Response.DataAsText;
                    Debugs.Log(vers);
                    zenlanix_SystemConst.ServerVersion = new VersionManagerInfo(vers, true);
                    yield return new WaitForEndOfFrame();
                    VersionCodeInfo netcode  = zenlanix_SystemConst.ServerVersion.VersionInfo;
                    VersionCodeInfo localcode = new VersionCodeInfo(zenlanix_SystemConst.VersionCodeApp);

                    // Compares the app's own version code with the server's. Per the list below, 1
                    // forces a store jump, -1 enters review mode, and any other value continues
                    // normally.
                    int verResult = localcode.isNeedDownApp(netcode);
                    //1大版本需要跳转，0 必须小版本跳转；-1审核状态，-2 小版本可跳转，3 正常
                    if (verResult == 1)//大版本需要跳转
                    {
                        zenlanix_SystemConst.isUseExamine = false;
                        // Confirm opens the store page and cancel quits. The endless loop that
                        // follows parks this coroutine so the update never proceeds on an outdated
                        // app.
                        UIOK.CheckUI(zenlanix_SystemConst.ServerVersion.JumpInfo, JumpDownApp, gameQuit);
                        while (true)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                    }
                    else if (verResult == -1)
                    {
                        // With isUseExamine true, UpdateSource keeps the download window hidden
                        // even for large downloads.
                        zenlanix_SystemConst.isUseExamine = true;
                    }
                    else
                    {
                        zenlanix_SystemConst.isUseExamine = false;
                    }


                    string netlistPath = zenlanix_SystemConst.netFileListPath;//从新线路下载
                    Debugs.Log("netlistPath:" + netlistPath);
                    zenlanix_SystemConst.ServerVersion = new VersionManagerInfo(vers, true);
                    string netLists = string.Empty;
                    // Retries until a non-empty body arrives, with no delay or limit. Both a
                    // failed request and an empty file repeat the loop.
                    while(netLists == string.Empty)
                    {
                        Uri listuri = new Uri(netlistPath);
                        var listrequest = new HTTPRequest(listuri);
                        listrequest.DisableCache = true;
                        listrequest.Send();
                        yield return StartCoroutine(listrequest);
                        if (listrequest.Response != null)
                        {
                            netLists = listrequest.Response.DataAsText;
                        }
                    }
                    // netFileData is the parsed server list that isCanLoadPack, CheckPackFirst and
                    // UpdateSource all read, so it must be set before any of them runs.
                    netFileData = new SourcesInfo(netLists, true);
                    Debugs.Log("netFileData:" + netFileData.VerDic.Count);
                    isDownLoad = true;
                    //判断是否使用pack
                    if (isCanLoadPack())
                    {
                        // When a new pack is due, its size is checked first. scale is divided by
                        // 1024 for MB, so scale 20480 gives 20.00 MB.
                        UIBG.SetInfo(GetLangF(18)+"...");
                        VersionInfo PackInfo = netFileData.VerDic["pack/pack.pack"];
                        float DownLen = PackInfo.scale;
                        float dMB = DownLen / 1024f;
                        if (dMB > zenlanix_SystemConst.AvailableSize)
                        {
                            Debug.Log("least size not enough!");
                            bool isNoneSize = true;
                            string infos = "Insufficient storage space for device storage!";
                            UIOK.CheckUI(infos, () =>
                            {
                                zenlanix_SystemConst.AvailableSize = U8SDKInterface.Instance.GetAvailableSize();
                                this.StopCoroutine(yieldCheckVersion());
                                PackManager.Instance.StopHttp();
                                UIBG.SetInfo(infos);
                                ShowReBT();
                                isNoneSize = false;
                            }, gameQuit);
                            while (isNoneSize)
                            {
                                yield return new WaitForEndOfFrame();
                            }
                            // The retry button starts a new check; this one ends here.
                            yield break;
                        }
                        // On a mobile-data connection the player must confirm the pack size. Text
                        // 6 has its "lens" placeholder replaced with the size, e.g. "20.00MB".
                        if (GetNet() == NetState.Sim)//非wifi提示非wifi下载
                        {
                            string alllens = dMB.ToString("0.00") + "MB";
                            Debug.Log("DownPack:"+alllens);
                            string info = GetLangF(6).Replace("lens", alllens);
                            bool isCanDown = false;
                            UIOK.CheckUI(info, () => {
                                isCanDown = true;
                                UIBG.SetInfo(GetLangF(18));
                                UIBG.ShowBT(false,string.Empty,null);
                            }, gameQuit);
                            while (!isCanDown)
                            {
                                yield return new WaitForEndOfFrame();
                            }
                        }
                    }
                    // The chain continues through callbacks: pack step, then UpdateSource, then
                    // LoadScript. Scripts therefore load only after every file is downloaded and
                    // the lists are saved.
                    CheckPackFirst(()=> {
                        Debug.Log("download pack over");
                        StartCoroutine(UpdateSource(() =>
                        {
                            isDownLoad = false;
                            LoadScript();
                        }));
                    });
                }else
                {
                    UIBG.SetInfo(GetLangF(4));
                    ShowReBT();
                }
                request.Abort();
            }
        }
        //测试模式的热更
        if (isEditor()&& netFileData==null)
        {
            // In the editor, when no server list was fetched, the local filelist.txt is parsed so
            // that netFileData is still set.
            string localPath = zenlanix_SystemConst.ResourceFolder + "filelist.txt";
            netFileData = new SourcesInfo(localPath);
        }
    }

    //查看是否是新版本
    public bool isNewClient()
    {
        // Returns false only when the stored LastVersion equals the app version and a folder with
        // that version's name exists under ResourceParentFolder. A missing pref defaults to empty
        // and counts as new.
        string lastVersion = PlayerPrefs.GetString("LastVersion", string.Empty);
        string path = zenlanix_SystemConst.ResourceParentFolder + "/" + zenlanix_SystemConst.VersionCodeApp;
        DirectoryInfo dir = new DirectoryInfo(path);
        if (lastVersion == zenlanix_SystemConst.VersionCodeApp && dir.Exists)
            return false;
        else
            return true;
    }

    //检测是否加载包
    public bool isCanLoadPack()
    {
        // Never on iOS or with packs disabled. "0", the default and the value ResetPack stores,
        // always asks for a download. Otherwise a download is needed only when the stored md5
        // differs from the server list's. The list must hold a "pack/pack.pack" entry.
        if (isIOS())
            return false;
        if (!zenlanix_SystemConst.isUsePack)
            return false;
        //检测本地和服务器的MD5
        VersionInfo packInfo = netFileData.VerDic["pack/pack.pack"];
        string MD5net = packInfo.md5;
        string LocalPackmd5 = PlayerPrefs.GetString("LocalPackmd5", "0");
        Debug.Log("LocalPackmd5: "+ LocalPackmd5 + ", netmd5:"+ MD5net);
        if (LocalPackmd5 == "0")
            return true;
        if (LocalPackmd5 == MD5net)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void CheckPackState()
    {
        // If the file at this path is missing while isCanLoadPack says the pack is current,
        // ResetPack clears the stored md5. For example, a stored md5 equal to the server's plus a
        // missing file leads to a new download, because CheckPackFirst calls this right before
        // isCanLoadPack.
        string packFilePath = zenlanix_SystemConst.ResourceFolder + "ui/texture/game/game_warningred";
        if (!File.Exists(packFilePath))
        {
            if (!isCanLoadPack())
            {
                ResetPack();
            }
        }
    }

    public void ResetPack()
    {
        // Sets the recorded pack md5 back to "0", zeroes LastDownloadPosition and deletes any pack
        // archive on disk. Files already unpacked from it are not touched here.
        Debug.Log("ResetPack!!!");
        PlayerPrefs.SetString("LocalPackmd5", "0");
        PlayerPrefs.SetInt("LastDownloadPosition", 0);
        string packName = zenlanix_SystemConst.ResourceFolder + "pack/pack.pack";
        if (File.Exists(packName))
        {
            File.Delete(packName);
        }
    }

    private void CheckPackFirst(Action over)
    {
        // iOS never uses the pack and continues at once. Elsewhere PackManager downloads it with
        // progress, success and failure callbacks.
        if(isIOS())
        {
            if (over != null)
            {
                over();
            }
            return;
        }
        //首先检测本地是否有pack文件
        CheckPackState();
        string packKey = "pack/pack.pack";
        VersionInfo packInfo = netFileData.VerDic[packKey];
        if (isCanLoadPack())
        {
            UIDownload.ShowUI(true);
            UIBG.SetInfo(GetLangF(18) + "...");
            // per arrives as a percentage. For example, per 50 with scale 20480 gives pernum 0.5
            // and the text "10.00MB/20.00MB".
            PackManager.Instance.DownPack(packInfo.downPath, (int per)=> {
                float pernum = (float)per / 100;
                UIDownload.SetValue(pernum);
                float MB = packInfo.scale;
                float TryNum = MB * pernum / 1024;
                string word = TryNum.ToString("0.00")+"MB/" + (MB / 1024).ToString("0.00") + "MB";
                UIBG.SetInfo(GetLangF(18) + "(" + word + ")");
            },()=> {
                Debug.Log("pack over: "+packInfo.md5);
                // The md5 is stored as soon as the download completes, before UnPack runs. over is
                // called only from UnPack's callback, after the archive file is deleted.
                PlayerPrefs.SetString("LocalPackmd5", packInfo.md5);
                PackManager.Instance.UnPack(packKey,()=> {
                    File.Delete(zenlanix_SystemConst.ResourceFolder + packKey);
                    if (over != null)
                    {
                        over();
                    }
                });
                
            }, ()=> {
                // On failure the pack manager's HTTP work is stopped and a retry button shown.
                // over is not called, so UpdateSource and LoadScript do not run from this chain.
                Debugs.LogError("down pack fail");
                StopCoroutine(yieldCheckVersion());
                PackManager.Instance.StopHttp();
                UIBG.SetInfo(GetLangF(2));
                ShowReBT();
            });

        }
        else
        {
            if (over != null)
            {
                over();
            }
        }

    }

    private void LoadScript()
    {
        Debug.Log("LoadScript");
        // Creates the GlobalObj holder once, even on repeated calls. Only on Android are TankDll
        // loaded into Tankdll and TankUILayOut into AScript. If AScript defines zenlanix_Source,
        // that type is added to GlobalObj. The reflect helpers and AddUIComponet need these fields
        // filled.
        if (GlobalObj == null) { GlobalObj = new GameObject(); GlobalObj.name = "GlobalObj"; }
        if(isAndroid())
        {
            //将dll解压出来，读取Assembly，在Assembly中读取类class，找到方法method，执行
            //加载tankDll
            Tankdll = getDllByName("TankDll");
            //加载排版
            AScript = getDllByName("TankUILayOut");
            if (AScript.GetType("zenlanix_Source") != null)
            {
                Type type = AScript.GetType("zenlanix_Source");
                Debug.Log("GetType: " + type);
                Component com = GlobalObj.AddComponent(type);
                Debug.Log("com: " + com);
            }
        }
        
    }

    private Assembly getDllByName(string names)
    {
        // The zip is LZMA-decompressed to a temporary .dll. Its bytes pass through DeCodeFile and
        // are loaded from memory with Assembly.Load, and the temporary file is deleted before
        // loading, so no decoded dll stays on disk.
        string dllpath = zenlanix_SystemConst.ResourceFolder + names + ".zip";
        string defilePath = zenlanix_SystemConst.ResourceFolder + names+ ".dll";
        //将zip变成dll
        LzmaManager.DecompressFileLZMA(dllpath, defilePath);
        byte[] dataArray = File.ReadAllBytes(defilePath);
        byte[] bytes = LzmaManager.Instance.DeCodeFile(dataArray);
        File.Delete(defilePath);//删除掉中介dll
        //可采用从第一个dll调用第二个dll的类，实现较大dll的替换。
        return Assembly.Load(bytes);
    }
    //根据反射类获得类
    public Type GetScriptsType(string script)
    {
        // Resolves a type name in AScript, so LoadScript must have run. Assembly.GetType returns
        // null for an unknown name.
        return AScript.GetType(script);
    }
    //设置数据
    public void setUtilReflect(string method, object[] o)
    {
        // A new UtilReflect instance is created on every call. The public method with that name is
        // invoked with o as its arguments, and the result is discarded.
        Type type = AScript.GetType("UtilReflect");
        object obj = Activator.CreateInstance(type);
        //读取对应方法method
        MethodInfo Bindmethod = type.GetMethod(method);
        //执行方法method，同时设置参数
        Bindmethod.Invoke(obj, o);
    }
    //获得数据
    public object getUtilReflect(string method, object[] o)
    {
        // Same lookup and fresh instance as setUtilReflect, but it returns the method's result,
        // boxed for value types.
        Type type = AScript.GetType("UtilReflect");
        object obj = Activator.CreateInstance(type);
        //读取对应方法method
        MethodInfo Bindmethod = type.GetMethod(method);
        //执行方法method，同时设置参数
        //返回调用来的对象
        return Bindmethod.Invoke(obj, o);
    }

    public object getItemReflect(string method, object o)
    {
        // The method is looked up on Tank_ItemData and invoked on the object o with no arguments,
        // so o must be an instance of that type.
        Type type = Tankdll.GetType("Tank_ItemData");
        object obj = Activator.CreateInstance(type);
        //读取对应方法method
        MethodInfo Bindmethod = type.GetMethod(method);
        //执行方法method，o为需要操作的对象
        return Bindmethod.Invoke(o, null);
    }
    //添加需要执行排版方法GameObject obj;
    public void AddUIComponet(GameObject UIobj, string scriptName)
    {
        // The name must resolve in AScript, since AddComponent needs a non-null type.
        UIobj.AddComponent(GetScriptsType(scriptName));
    }

    //导出所有资源
    IEnumerator ExAllResource(Action exportfinish)
    {
        //---------------------------更新列表------------------------
        {
            // Streaming-asset files are read through WWW, which can also open files packed inside
            // the Android package where File APIs cannot. Both lists are copied first, so
            // UpdateSource compares against lists that match these bundled files.
            string filelistPath = zenlanix_SystemConst.FileStreamPath + "filelist.txt";
            WWW www = new WWW(filelistPath);
            yield return www;
            string outfile = zenlanix_SystemConst.ResourceFolder + "filelist.txt";
            ITools.Ins.SaveBytes(outfile, www.bytes);
        }
        {
            string activefilelistPath = zenlanix_SystemConst.FileStreamPath + "activelist.txt";
            WWW awww = new WWW(activefilelistPath);
            yield return awww;
            string outfile = zenlanix_SystemConst.ResourceFolder + "activelist.txt";
            ITools.Ins.SaveBytes(outfile, awww.bytes);
        }

        //---------------------------先导出内置的资源------------------------
        UIBG.SetInfo(GetLangF(8));
        // The lua and data packs are always exported; the two dll zips only on Android, the one
        // platform where LoadScript loads them.
        List<string> exKey = new List<string>();
        exKey.Add("lua/lua.pack");
        exKey.Add("databin/bin.pack");
        if (isAndroid())//如果是安卓，要独立判断
        {
            exKey.Add("TankDll.zip");
            exKey.Add("TankUILayOut.zip");
        }

        for (int i = 0; i < exKey.Count; i++)
        {
            //解压源文件
            string infile = zenlanix_SystemConst.FileStreamPath + exKey[i];
            string outfile = zenlanix_SystemConst.ResourceFolder + exKey[i];
            WWW fileAssets = new WWW(infile);
            yield return fileAssets;
            if (fileAssets.isDone)
            {
                //存储字节流bytes--直接存取
                ITools.Ins.SaveBytes(outfile, fileAssets.bytes);
            }
        }
        UIBG.SetInfo(GetLangF(10) + "...");
        yield return new WaitForEndOfFrame();
        if (exportfinish != null)
        {
            exportfinish();
        }
    }
    //检测更新资源
    IEnumerator UpdateSource(Action updateOver)
    {
        // Builds one download list from two sources. The server list in netFileData is compared
        // with the local filelist.txt and, only when isTestBakLua is on, the active list with
        // activelist.txt. A file is queued when it is missing locally, or when its md5 differs and
        // the copy on disk does not already match. DownLen sums the queued entries' scale, and the
        // highest Code becomes VersionSource.
        Debugs.Log("HotUpdatePath:" + zenlanix_SystemConst.HotUpdatePath);
        string netlistPath = zenlanix_SystemConst.netActiveListPath;
        Debugs.Log("netlistPath:" + netlistPath);
        string netLists = string.Empty;
        // When isTestBakLua is off, netLists stays empty and the active list is parsed from an
        // empty string. Otherwise the fetch retries until a non-empty body arrives.
        if (zenlanix_SystemConst.isTestBakLua)
        {
            while (netLists == string.Empty)
            {
                Uri listuri = new Uri(netlistPath);
                var listrequest = new HTTPRequest(listuri);
                listrequest.DisableCache = true;
                listrequest.Send();
                yield return StartCoroutine(listrequest);
                if (listrequest.Response != null)
                {
                    netLists = listrequest.Response.DataAsText;
                }
            }
        }
        SourcesInfo netActiveData = new SourcesInfo(netLists,true);
        string localActivePath = zenlanix_SystemConst.ResourceFolder + "activelist.txt";
        SourcesInfo localActiveList = new SourcesInfo(localActivePath);
        string localPath = zenlanix_SystemConst.ResourceFolder + "filelist.txt";
        SourcesInfo localFile = new SourcesInfo(localPath);
        List<string> updateList = new List<string>();
        float DownLen = 0;
        int MaxCode = 0;
        //chk局部更新 
        foreach (string key in netFileData.VerDic.Keys)
        {
            int code = netFileData.VerDic[key].Code;
            if (code > MaxCode) MaxCode = code;
            // Pack entries belong to CheckPackFirst, so they are skipped here and add nothing to
            // DownLen.
            if (key.IndexOf("pack/pack") >= 0) //pack 包的下载
            {
                continue;
            }
            if (!localFile.VerDic.ContainsKey(key))//如果没有则下载
            {
                updateList.Add(key);
                DownLen += netFileData.VerDic[key].scale;
                Debugs.Log("No: " + key);
            }
            else
            {
                string localMd5 = localFile.VerDic[key].md5;
                string netMd5 = netFileData.VerDic[key].md5;
                if (netMd5 != localMd5)
                {
                    // The local list is rewritten only after all downloads, so a file fetched by
                    // an earlier run that was cut short may already match the server. Hashing it
                    // here avoids fetching it again.
                    string holdPath = zenlanix_SystemConst.ResourceFolder + key;
                    if (File.Exists(holdPath))
                    {
                        string holdMD5 = ITools.Ins.GetMD5FromPath(holdPath, true);
                        if (netMd5 == holdMD5)
                            continue;
                    }
                    Debugs.Log(netMd5 + ">>" + localMd5);
                    updateList.Add(key);
                    DownLen += netFileData.VerDic[key].scale;
                }
            }
        }
        if (zenlanix_SystemConst.isTestBakLua)
        {
            foreach (string key in netActiveData.VerDic.Keys)
            {
                int code = netActiveData.VerDic[key].Code;
                if (code > MaxCode) MaxCode = code;
                if (key.IndexOf("pack/pack") >= 0) //pack 包的下载
                {
                    continue;
                }
                if (!localActiveList.VerDic.ContainsKey(key))//如果没有则下载
                {
                    updateList.Add(key);
                    DownLen += netActiveData.VerDic[key].scale;
                    Debugs.Log("No:: " + key);
                }
                else
                {
                    string localMd5 = localActiveList.VerDic[key].md5;
                    string netMd5 = netActiveData.VerDic[key].md5;
                    if (netMd5 != localMd5)
                    {
                        // Lower-cased because DownLoadFile saves every file under its lower-cased
                        // name.
                        string holdPath = zenlanix_SystemConst.ResourceFolder + key.ToLower();
                        if (File.Exists(holdPath))
                        {
                            string holdMD5 = ITools.Ins.GetMD5FromPath(holdPath, true);
                            if (netMd5 == holdMD5)
                                continue;
                        }
                        Debugs.Log(netMd5 + ">>>" + localMd5);
                        updateList.Add(key);
                        DownLen += netActiveData.VerDic[key].scale;
                    }
                }
            }
        }

        zenlanix_SystemConst.VersionSource = MaxCode.ToString();
        Debugs.Log("DownLen= " + DownLen+" MaxCode= "+ MaxCode);
        // Free space is checked against twice the download size. For example, DownLen 3072 gives
        // dMB 6.
        float dMB = DownLen*2 / 1024f;
        if (dMB > zenlanix_SystemConst.AvailableSize)
        {
            Debugs.Log("least size not enough!");
            bool isNoneSize = true;
            string infos = GetLangF(9);
            UIOK.CheckUI(infos, () =>
            {
                zenlanix_SystemConst.AvailableSize = U8SDKInterface.Instance.GetAvailableSize();
                this.StopCoroutine(yieldCheckVersion());
                zenlanix_PackManager.Instance.StopHttp();
                UIBG.SetInfo(infos);
                ShowReBT();
                isNoneSize = false;
            }, gameQuit);
            while (isNoneSize)
            {
                yield return new WaitForEndOfFrame();
            }
            // The retry button starts a new check; this update ends here.
            yield break;
        }
        // DownLen is shown in MB after dividing by 1024, so 5120 is the 5.00 MB mark. At or above
        // it, a mobile-data player must confirm, and the progress window is shown unless in review
        // mode.
        int MaxDownLoadTip = 5120;//需要提示的限制下载数
        NetState netState = GetNet();
        if (netState == NetState.Sim)//非wifi提示非wifi下载
        {
            bool isCanDown = false;
            if (DownLen >= MaxDownLoadTip && !isCanDown)
            {
                string alllens = (DownLen / 1024f).ToString("0.00") + "MB";
                string info = GetLangF(6).Replace("lens", alllens);
                UIOK.CheckUI(info, () => {
                    isCanDown = true;
                }, gameQuit);
                while (!isCanDown)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        if (DownLen >= MaxDownLoadTip && !zenlanix_SystemConst.isUseExamine)
        {
            UIDownload.ShowUI(true);
        }
        
        float isDown = 0;
        //开始下载
        for (int i = 0; i < updateList.Count; i++)
        {
            string dkey = updateList[i];
            VersionInfo vnetData;
            // A key present in both lists takes the main list's entry; only keys absent from it
            // come from the active list.
            if (netFileData.VerDic.ContainsKey(dkey))
            {
                vnetData = netFileData.VerDic[dkey];
            }else
            {
                vnetData = netActiveData.VerDic[dkey];
            }
            string downPath = vnetData.downPath;
            // Keyed by downPath because DownLoadFile passes that same string to IsMd5Match.
            fileMd5Map[downPath] = vnetData.md5;
            // Each file is awaited in turn, so downloads here are sequential, unlike
            // yieldFixSource which sends them all at once.
            yield return StartCoroutine(DownLoadFile(downPath));
            isDown += vnetData.scale;
            float value = isDown / DownLen;
            string msg = GetLangF(11) + "...";
            // Size text and bar appear only when the total is at least 512. For example, 256 done
            // of 1024 shows "0.25MB/1.00MB" with the bar at 0.25.
            if (DownLen >= 512)
            {
                msg += (isDown / 1024).ToString("0.00") + "MB/" + (DownLen / 1024).ToString("0.00") + "MB  ";
                UIDownload.SetValue(value);
            }
            if (GetNet() == NetState.Sim && DownLen >= MaxDownLoadTip)
            {
                msg += GetLangF(12);
            }
            UIBG.SetInfo(msg);
        }
        {
            UIDownload.ShowUI(false); 
        }
        {
            UIBG.SetInfo(GetLangF(13));
            yield return new WaitForEndOfFrame();
            // Both lists are saved only after every download has returned, so an update cut short
            // is detected again on the next start.
            if (!string.IsNullOrEmpty(netFileData.filetxt))
            {
                ITools.Ins.SaveFileByUTF8(localPath, netFileData.filetxt);
            }
            if (!string.IsNullOrEmpty(netActiveData.filetxt))
            {
                ITools.Ins.SaveFileByUTF8(localActivePath, netActiveData.filetxt);
            }
        }
        if(updateOver!=null)
        {
            updateOver();
        }

    }

    //使用http 更新资源
    public IEnumerator yieldFixSource(Action over)
    {
        // Checks every entry in the server list. It hashes the local file, or the bundled
        // streaming copy when the local file is missing, and sends an HTTP download when the hash
        // differs or the bundled copy can't be read. Downloads run in parallel, up to 10
        // connections per server, and the coroutine waits for NeedDownCount to reach zero before
        // hiding the window and calling over.
        UIDownload.ShowUI(true);
        HTTPManager.MaxConnectionPerServer = 10;
        yield return new WaitForEndOfFrame();
        string netlistPath = zenlanix_SystemConst.netFileListPath;
        string netLists = string.Empty;
        while (netLists == string.Empty)
        {
            Uri listuri = new Uri(netlistPath);
            var listrequest = new HTTPRequest(listuri);
            listrequest.DisableCache = true;
            listrequest.Send();
            yield return StartCoroutine(listrequest);
            if (listrequest.Response != null)
            {
                netLists = listrequest.Response.DataAsText;
            }
        }
        SourcesInfo netFile = new SourcesInfo(netLists,true);
        List<string> updateList = new List<string>();
        int nCount = netFile.VerDic.Count;
        int dCount = 0;
        LastDownCount = 0;
        foreach (string key in netFile.VerDic.Keys)
        {
            string netMd5 = netFile.VerDic[key].md5;
            string fixs = key.Replace("assetbundle", "a");
            UIBG.SetInfo(GetLangF(14) + fixs);
            //比较md5
            string localfullpath = zenlanix_SystemConst.ResourceFolder + key;
            string netfullPath = zenlanix_SystemConst.HotUpdatePath + key;
            fileMd5Map[localfullpath] = netMd5;
            if (!File.Exists(localfullpath))
            {
                string streamPath = zenlanix_SystemConst.FileStreamPath + key;
                WWW www = new WWW(streamPath);
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debugs.LogError(www.error+"\n"+ streamPath);
                    DownFileHttp(netfullPath, localfullpath);
                }else
                {
                    string conMd5 = ITools.Ins.GetMD5FromBytes(www.bytes, true);
                    if (netMd5 != conMd5)
                    {
                        DownFileHttp(netfullPath, localfullpath);
                    }
                }
            }else
            {
                string localMd5 = ITools.Ins.GetMD5FromPath(localfullpath, true);
                if (netMd5 != localMd5)
                {
                    DownFileHttp(netfullPath, localfullpath);
                }
            }
            dCount += 1;
            float value = 0;
            // The scan fills at most 80% of the bar; for example, 50 of 100 entries gives 0.4. The
            // last entry draws nothing, since dCount then equals nCount.
            if (dCount < nCount)//最多占0.8,优先占满进度条
            {
                value = 0.8f * dCount / nCount;
                LastDownCount = NeedDownCount;
                UIDownload.SetValue(value);
            }
        }
        while (NeedDownCount > 0)
        {
            if (LastDownCount > 0)
            {
                UIBG.SetInfo(GetLangF(15)+ "...");
                // The remaining 20% tracks finished requests. For example, LastDownCount 10 and
                // NeedDownCount 4 give 0.2*6/10+0.8 = 0.92.
                float value = 0.2f*(LastDownCount-NeedDownCount)/LastDownCount + 0.8f;
                UIDownload.SetValue(value);
            }
            yield return new WaitForEndOfFrame();
        }
        UIDownload.ShowUI(false);
        if (over != null)
        {
            over();
        }
        Debugs.Log("Over");
    }
    void DownFileHttp(string netpath,string localPath)
    {
        // The counter rises before sending, so yieldFixSource cannot see zero while this request
        // is pending. Tag carries the local target path to DownOver.
        NeedDownCount += 1;
        var request = new HTTPRequest(new Uri(netpath), DownOver);
        request.DisableCache = true;
        request.Tag = localPath;
        request.Send();
    }
    void DownOver(HTTPRequest req, HTTPResponse resp)
    {
        // The pending count drops first. An md5 mismatch sends the same URL again, raising the
        // count back, so the wait continues until a matching copy is saved. Every other outcome
        // only logs and leaves the local file unchanged.
        NeedDownCount -= 1;
        switch (req.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                if (resp.IsSuccess)// request finished sussessfuly!!
                {
                    string localPath = (string)req.Tag;
                    // Looked up by local path, the key yieldFixSource stored.
                    if (!IsMd5Match(localPath, resp.Data))
                    {
                        Debugs.LogError("Md5 mismatch: " + localPath);
                        DownFileHttp(req.Uri.OriginalString, localPath);
                        break;
                    }
                    Debugs.Log("DownOK:" + localPath);
                    ITools.Ins.SaveBytes(localPath, resp.Data);
                }
                else
                {// request finished but the server sent an error.
                    Debugs.LogWarning(string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                        resp.StatusCode, resp.Message, resp.DataAsText));
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debugs.LogError("Request Finished with Error! " + (req.Exception != null ?
                    (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                break;
            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debugs.LogWarning("Request Aborted!");
                break;

            // Ceonnecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debugs.LogError("Connection Timed Out!");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debugs.LogError("Processing the request Timed Out!");
                break;
        }
    }

    private IEnumerator DownLoadFile(string fileName, int timeOut = 30)
    {
        // Keeps requesting one file until a request ends in the Finished state. Lua packs and png
        // or jpg images use AHotUpdatePath and everything else HotUpdatePath. A request still
        // running after timeOut seconds (30 by default) is aborted and tried again.
        HTTPRequestStates state = HTTPRequestStates.Initial;
        // We will wait for the finish!
        while (state != HTTPRequestStates.Finished)
        {
            string downPath = zenlanix_SystemConst.HotUpdatePath + fileName;
            string ex = Path.GetExtension(fileName);
            if (fileName.IndexOf("lua/lua") >= 0 || ex == ".png" || ex == ".PNG" || ex == ".jpg" || ex == ".JPG")
            {
                downPath = zenlanix_SystemConst.AHotUpdatePath + fileName;
            }
            Debugs.Log("DownLoadFile： " + downPath);
            // ToLower and removeCode fix the saved name, so paths that UpdateSource hashes on disk
            // must take the same form.
            string savefullpath = zenlanix_SystemConst.ResourceFolder +fileName.ToLower();
            savefullpath = zenlanix_VersionManager.Instance.removeCode(savefullpath);
            #region 计时
            float times = Time.realtimeSinceStartup;
            #endregion
            var request = new HTTPRequest(new Uri(downPath),true,(req,resp)=> { }).Send();

            #region 超时
            float timeBegin = Time.realtimeSinceStartup;
            while (request.State < HTTPRequestStates.Finished && Time.realtimeSinceStartup - timeBegin < timeOut)
                yield return new WaitForEndOfFrame();
            
            #endregion
            string statusDebug = string.Empty;
            if (Time.realtimeSinceStartup - timeBegin >= timeOut)
            {
                Debugs.LogError("Timed Out");
                request.Abort();
                // continue skips the state update, so state keeps its earlier value and the loop
                // retries with a new request.
                continue;
            }
            state=request.State;
            switch (state)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    if (request.Response.IsSuccess && !IsMd5Match(fileName, request.Response.Data))
                    {
                        statusDebug = "Md5 mismatch: " + savefullpath;
                        Debugs.LogError(statusDebug);
                        // Setting Error keeps the loop running, so a body with a wrong hash is
                        // fetched again. A Finished response with a server error status leaves
                        // state Finished and ends the loop without saving.
                        state = HTTPRequestStates.Error;// retried like a failed request
                    }
                    else if (request.Response.IsSuccess)
                    {
                        // request finished sussessfuly!!
                        statusDebug = "Down OK: " + savefullpath;
                        ITools.Ins.SaveBytes(savefullpath, request.Response.Data);
                        #region 计时
                        Debugs.Log(statusDebug + " >> " + (Time.realtimeSinceStartup - times));
                        #endregion
                    }
                    else
                    {
                        // request finished but the server sent an error.
                        statusDebug = string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                            request.Response.StatusCode,
                            request.Response.Message,
                            request.Response.DataAsText);
                        Debugs.LogError(statusDebug);
                    }
                    break;

                // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                case HTTPRequestStates.Error:
                    statusDebug = "Request Finished with Error! " + (request.Exception != null ?
                        (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
                    Debugs.LogError(statusDebug);
                    // Error, Aborted and both timeout states leave state other than Finished, so
                    // the loop retries with no limit.
                    break;

                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    statusDebug = "Request Aborted!";
                    Debugs.LogWarning(statusDebug);
                    break;

                // Ceonnecting to the server is timed out.
                case HTTPRequestStates.ConnectionTimedOut:
                    statusDebug = "Connection Timed Out!";
                    Debugs.LogError(statusDebug);
                    break;

                // The request didn't finished in the given time.
                case HTTPRequestStates.TimedOut:
                    statusDebug = "Processing the request Timed Out!";
                    Debugs.LogError(statusDebug);
                    break;
            }
        }
    }
    //校验下载内容与列表中的md5是否一致
    private bool IsMd5Match(string path, byte[] data)
    {
        string expectMd5;
        // A path with no recorded md5 passes. Otherwise null data fails, and the bytes must hash
        // to the recorded value.
        if (!fileMd5Map.TryGetValue(path, out expectMd5))
            return true;
        return data != null && expectMd5 == ITools.Ins.GetMD5FromBytes(data, true);
    }
    //UI操作---跳转苹果控制介绍
    public void JumpDownApp()
    {
        // Builds a store link from the server's AppId. On Android it is replaced by one of two
        // fixed store links chosen by sdkType.
        string appId = zenlanix_SystemConst.ServerVersion.AppId;
        string url = "https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=" + appId;
        if (isAndroid())
        {
            if (zenlanix_SystemConst.sdkType == SType.GOOGLE)
            {
                url = "https://play.google.com/store/apps/details?id=com.example.game.google";
            }
            else
            {
                url = "http://onesto.re/0000000000";
            }
        }
        Debugs.Log("OpenUrl: " + url);
        Application.OpenURL(url);
    }
    //下面是ui操作的开始部分
    #region
    public void ShowBG(bool isShow)
    {
        // The warning widget is shown and hidden together with the background.
        UIBG.ShowUI(isShow);
        ShowWarning(isShow);
    }

    public void setLabelInfo(string info)
    {
        UIBG.SetInfo(info);
    }
    public void ShowReBT()
    {
        // The retry button restarts yieldCheckVersion from the top and then hides itself.
        UIBG.ShowBT(true, GetLangF(17), () =>
        {
            StartCoroutine(yieldCheckVersion());
            UIBG.SetInfo(GetLangF(1)+"...");
            UIBG.ShowBT(false, string.Empty, null);
        });
    }

    public void ShowWarning(bool isactive)
    {
        WidWarning.alpha = isactive ? 1 : 0;
    }
    //展示动画操作
    public void OpenMovie(string MovName)
    {
        // isPC is always false, so only Android and iOS play the movie, including the editor when
        // NowPlatform matches.
        if (isAndroid() || isIOS() || isPC())
        {
            Handheld.PlayFullScreenMovie("Movie/" + MovName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        }
    }
    #endregion
    //下面是ui操作的结束部分
    public static bool isEditor()
    {
        // Also counts the Windows standalone player, so a Windows build takes the local-server
        // settings in Awake.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return true;
        }
        return false;
    }
    public static bool isAndroid()
    {
        // In the editors and the Windows player it follows NowPlatform; on a device only the
        // Android runtime counts.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return Instance.NowPlatform == EditorPlatform.isAndroid;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }
    public static bool isIOS()
    {
        // Unlike isAndroid, the Windows player is not included, so there this returns false.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
             Application.platform == RuntimePlatform.OSXEditor)
        {
            return Instance.NowPlatform == EditorPlatform.isIOS;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true;
        }
        return false;
    }
    public static bool isPC()//暂不支持PC客户端
    {
        // Every branch returns false, so no platform is treated as PC.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return false;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return false; 
        }
        return false;
    }
    //获得网络状态
    public static NetState GetNet()
    {
        // The SDK's integer is cast straight to NetState; this class compares it with NoNet and
        // Sim.
        return (NetState)U8SDKInterface.Instance.getNetState();
    }

    //得道F表内容
    public string GetLangF(int id)
    {
        // An unknown id gives an empty string rather than an error, so a missing text leaves its
        // label blank.
        if (zenlanix_VersionManager.Instance.LangFirst.ContainsKey(id))
        {
            return (string)zenlanix_VersionManager.Instance.LangFirst[id];
        }
        return string.Empty;
    }
    //打开log文件夹
    public void OpenLog()
    {
        // On Android the log file itself is opened; elsewhere the persistent data folder.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(Application.persistentDataPath + "/ulog.txt");
        }
        else
        {
            Application.OpenURL(Application.persistentDataPath);
        }
    }

    public void DebugEnterTime()
    {
        // Milliseconds since the beginTime recorded in Awake.
        TimeSpan span = DateTime.Now-beginTime;
        Debugs.Log("EnterGame: " + span.TotalMilliseconds);
    }
}
