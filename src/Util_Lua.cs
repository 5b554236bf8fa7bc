/*
 * Exposes static methods to Lua. A few answer locally from Driver, zenlanix_SystemConst and
 * Debugs. The rest box their arguments into an object array in declared order and hand the array,
 * together with a string naming the target, to Driver.Instance. Methods with no result go through
 * setUtilReflect. Those with a result go through getUtilReflect and pass its object back untyped,
 * so Lua receives whatever the target returns. Driver.Instance is read on every call, so it must
 * be set before any forwarder runs.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// What Lua scripts reach as the global "Util". Logging, paths, the version and the platform are
/// answered here; every other call goes on, under its own name, to UtilReflect in the loaded
/// script assembly.
/// </summary>
public class Util_Lua
{
    /// <summary>
    /// Read on every access rather than cached, so it reflects whatever Driver.isIOS reports at
    /// that moment.
    /// </summary>
    public static bool isApplePlatform
    {
        get { return Driver.isIOS(); }
    }

    public static string LuaPath(string path)
    {
        // Plain concatenation with no separator inserted, so path must start exactly where LuaPath
        // ends.
        return zenlanix_SystemConst.LuaPath + path;
    }

    /// <summary>
    /// Boxed as object, so Lua receives the value in VersionCodeApp's own type.
    /// </summary>
    public static object GetVersion()
    {
        return zenlanix_SystemConst.VersionCodeApp;
    }

    /// <summary>
    /// Log, LogWarning and LogError each pass the string unchanged to the matching Debugs call.
    /// </summary>
    public static void Log(string str)
    {
        Debugs.Log(str);
    }

    public static void LogWarning(string str)
    {
        Debugs.LogWarning(str);
    }

    public static void LogError(string str)
    {
        Debugs.LogError(str);
    }

    /// <summary>
    /// The target is chosen only by the string, which in every forwarder here equals the method's
    /// own name. Renaming either side alone breaks the link without any compile error.
    /// </summary>
    public static void RequestDataByLua(int d, int a, int b, int c, int e, int f)
    {
        Driver.Instance.setUtilReflect("RequestDataByLua", new object[] { d, a, b, c, e, f });
    }

    public static void ShareByLua(int type, string luaTxt, string jpeg, string text)
    {
        Driver.Instance.setUtilReflect("ShareByLua", new object[] { type, luaTxt, jpeg, text });
    }

    /// <summary>
    /// The result is returned as object without a cast or check.
    /// </summary>
    public static object GetVipPackItem(int vipLv)
    {
        return Driver.Instance.getUtilReflect("GetVipPackItem", new object[] { vipLv });
    }

    public static void OpenMovieByLua(int type, int height, string value)
    {
        Driver.Instance.setUtilReflect("OpenMovieByLua", new object[] { type, height, value });
    }

    public static void CheckNoticeMenuByLua(int type, int value)
    {
        Driver.Instance.setUtilReflect("CheckNoticeMenuByLua", new object[] { type, value });
    }

    public static void ShowTipsByLua(string tipsStr)
    {
        Driver.Instance.setUtilReflect("ShowTipsByLua", new object[] { tipsStr });
    }

    public static void SaveNoticeDataByLua(int type)
    {
        Driver.Instance.setUtilReflect("SaveNoticeDataByLua", new object[] { type });
    }

    public static void PluginsLoadByLua(bool enable)
    {
        Driver.Instance.setUtilReflect("PluginsLoadByLua", new object[] { enable });
    }

    public static object GetBaseDataByID(int id)
    {
        return Driver.Instance.getUtilReflect("GetBaseDataByID", new object[] { id });
    }

    public static object GetItemByLua(int id)
    {
        return Driver.Instance.getUtilReflect("GetItemByLua", new object[] { id });
    }

    /// <summary>
    /// Forwarders without parameters pass null, not an empty array, as the argument list.
    /// </summary>
    public static object GetPlayerData()
    {
        return Driver.Instance.getUtilReflect("GetPlayerData", null);
    }

    public static object GetPlayerBPayFirst()
    {
        return Driver.Instance.getUtilReflect("GetPlayerBPayFirst", null);
    }

    public static object GetPlayerIsPayFirst()
    {
        return Driver.Instance.getUtilReflect("GetPlayerIsPayFirst", null);
    }

    public static void RegisterMessageID(int nID)
    {
        Driver.Instance.setUtilReflect("RegisterMessageID", new object[] { nID });
    }

    /// <summary>
    /// The GameObject and LuaFunction go into the array as the same references received from Lua.
    /// </summary>
    public static void CreatTipsByLua(GameObject parentGame, LuaFunction func)
    {
        Driver.Instance.setUtilReflect("CreatTipsByLua", new object[] { parentGame, func });
    }

    public static void ClearTipsByLua()
    {
        Driver.Instance.setUtilReflect("ClearTipsByLua", null);
    }

    public static void ShowTopInfoByLua()
    {
        Driver.Instance.setUtilReflect("ShowTopInfoByLua", null);
    }

    public static void AddNPCAinmByLua(int suitID, int pauseFrame, GameObject player)
    {
        Driver.Instance.setUtilReflect("AddNPCAinmByLua", new object[] { suitID, pauseFrame, player });
    }

    public static void LoadLuckRound(string name, string uiProPath, int num, GameObject effectGame)
    {
        Driver.Instance.setUtilReflect("LoadLuckRound", new object[] { name, uiProPath, num, effectGame });
    }

    public static void EffectGoldFall()
    {
        Driver.Instance.setUtilReflect("EffectGoldFall", null);
    }

    public static void EffectGemFall()
    {
        Driver.Instance.setUtilReflect("EffectGemFall", null);
    }

    public static object AddEffectToPanelByLua(string path, GameObject parent, int depth, int slot_id, float iScale, float duration)
    {
        // Each value is boxed as its declared C# type, ints as int and floats as float, in this
        // order.
        return Driver.Instance.getUtilReflect("AddEffectToPanelByLua", new object[] { path, parent, depth, slot_id, iScale, duration });
    }

    public static void ShowGetItemWin(int itemID, int itemNum)
    {
        Driver.Instance.setUtilReflect("ShowGetItemWin", new object[] { itemID, itemNum });
    }

    public static void ShowBookResult(int d, string idStr)
    {
        Driver.Instance.setUtilReflect("ShowBookResult", new object[] { d, idStr });
    }

    public static void ShowRobBuyByLua(int nID, int num, int num2, int needMoney, int type, int type2, int itemID, int itemNum)
    {
        Driver.Instance.setUtilReflect("ShowRobBuyByLua", new object[] { nID, num, num2, needMoney, type, type2, itemID, itemNum });
    }

    public static void ShowPackContentByLua(GameObject parentGo, int typeID)
    {
        Driver.Instance.setUtilReflect("ShowPackContentByLua", new object[] { parentGo, typeID });
    }

    public static void ClearBookResultByLua()
    {
        Driver.Instance.setUtilReflect("ClearBookResultByLua", null);
    }

    public static void HideMenuByLua()
    {
        Driver.Instance.setUtilReflect("HideMenuByLua", null);
    }

    public static void LoadingPlaySoundUIByLua(int track)
    {
        Driver.Instance.setUtilReflect("LoadingPlaySoundUIByLua", new object[] { track });
    }

    public static object GetProgressStrByLua(int slot_id)
    {
        return Driver.Instance.getUtilReflect("GetProgressStrByLua", new object[] { slot_id });
    }

    public static void LoadSourceDofunc(string assetStr, LuaFunction evt)
    {
        // LoadSourceDofunc and LoadOtherSourceDofunc differ only in the name string they pass.
        Driver.Instance.setUtilReflect("LoadSourceDofunc", new object[] { assetStr, evt });
    }

    public static void LoadOtherSourceDofunc(string assetStr, LuaFunction evt)
    {
        Driver.Instance.setUtilReflect("LoadOtherSourceDofunc", new object[] { assetStr, evt });
    }

    public static object LoadUIAtlat(string atlatName)
    {
        return Driver.Instance.getUtilReflect("LoadUIAtlat", new object[] { atlatName });
    }

    public static object GetUIObj(string strName)
    {
        return Driver.Instance.getUtilReflect("GetUIObj", new object[] { strName });
    }

    public static void ReleaseUnUseUIToLua(string resPath)
    {
        Driver.Instance.setUtilReflect("ReleaseUnUseUIToLua", new object[] { resPath });
    }

    public static void GetCurrentLuaUI(string n, string p)
    {
        Driver.Instance.setUtilReflect("GetCurrentLuaUI", new object[] { n, p });
    }

    public static void SetEffectData(GameObject obj, GameObject parent, int depth, int matType, float scaleV, int bJfurl)
    {
        // bJfurl is declared as an int, not a bool, and is passed as a boxed int.
        Driver.Instance.setUtilReflect("SetEffectData", new object[] { obj, parent, depth, matType, scaleV, bJfurl });
    }

    public static void CreatLightningEffect(GameObject go, GameObject parent, int depth, int matType)
    {
        Driver.Instance.setUtilReflect("CreatLightningEffect", new object[] { go, parent, depth, matType });
    }

    public static object isModelOpen(int type)
    {
        return Driver.Instance.getUtilReflect("isModelOpen", new object[] { type });
    }

    public static void ToDoSomethingByLua(int iStyleID)
    {
        Driver.Instance.setUtilReflect("ToDoSomethingByLua", new object[] { iStyleID });
    }

    public static bool CheckEnvironment()
    {
        // The only forwarder that unboxes its result. A null result throws NullReferenceException,
        // and a result of any other type throws InvalidCastException.
        return (bool)Driver.Instance.getUtilReflect("CheckEnvironment", null);
    }
}
