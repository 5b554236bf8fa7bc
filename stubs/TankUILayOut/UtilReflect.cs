// Stand-in for the game's TankUILayOut script assembly: UtilReflect, which answers the calls that
// Util_Lua hands on. Each call is recorded in Calls as "Name(arg,arg)"; a call with a result returns
// that record, GetPlayerData the one player, CheckEnvironment true.
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class UtilReflect
{
    public static readonly List<string> Calls = new List<string>();
    private static object player;

    private static string Record(string name, params object[] args)
    {
        string call = name + "(" + string.Join(",", args) + ")";
        Calls.Add(call);
        return call;
    }

    public object GetPlayerData()
    {
        Record("GetPlayerData");
        Type type = Driver.Instance.Tankdll.GetType("PlayerData");
        if (player == null || player.GetType() != type)
        {
            player = Activator.CreateInstance(type);
        }
        return player;
    }

    public bool CheckEnvironment()
    {
        Record("CheckEnvironment");
        return true;
    }

    public void RequestDataByLua(int d, int a, int b, int c, int e, int f)
    {
        Record("RequestDataByLua", d, a, b, c, e, f);
    }

    public void ShareByLua(int type, string luaTxt, string jpeg, string text)
    {
        Record("ShareByLua", type, luaTxt, jpeg, text);
    }

    public object GetVipPackItem(int vipLv)
    {
        return Record("GetVipPackItem", vipLv);
    }

    public void OpenMovieByLua(int type, int height, string value)
    {
        Record("OpenMovieByLua", type, height, value);
    }

    public void CheckNoticeMenuByLua(int type, int value)
    {
        Record("CheckNoticeMenuByLua", type, value);
    }

    public void ShowTipsByLua(string tipsStr)
    {
        Record("ShowTipsByLua", tipsStr);
    }

    public void SaveNoticeDataByLua(int type)
    {
        Record("SaveNoticeDataByLua", type);
    }

    public void PluginsLoadByLua(bool enable)
    {
        Record("PluginsLoadByLua", enable);
    }

    public object GetBaseDataByID(int id)
    {
        return Record("GetBaseDataByID", id);
    }

    public object GetItemByLua(int id)
    {
        return Record("GetItemByLua", id);
    }

    public object GetPlayerBPayFirst()
    {
        return Record("GetPlayerBPayFirst");
    }

    public object GetPlayerIsPayFirst()
    {
        return Record("GetPlayerIsPayFirst");
    }

    public void RegisterMessageID(int nID)
    {
        Record("RegisterMessageID", nID);
    }

    public void CreatTipsByLua(GameObject parentGame, LuaFunction func)
    {
        Record("CreatTipsByLua", parentGame, func);
    }

    public void ClearTipsByLua()
    {
        Record("ClearTipsByLua");
    }

    public void ShowTopInfoByLua()
    {
        Record("ShowTopInfoByLua");
    }

    public void AddNPCAinmByLua(int suitID, int pauseFrame, GameObject player)
    {
        Record("AddNPCAinmByLua", suitID, pauseFrame, player);
    }

    public void LoadLuckRound(string name, string uiProPath, int num, GameObject effectGame)
    {
        Record("LoadLuckRound", name, uiProPath, num, effectGame);
    }

    public void EffectGoldFall()
    {
        Record("EffectGoldFall");
    }

    public void EffectGemFall()
    {
        Record("EffectGemFall");
    }

    public object AddEffectToPanelByLua(string path, GameObject parent, int depth, int slot_id, float iScale, float duration)
    {
        return Record("AddEffectToPanelByLua", path, parent, depth, slot_id, iScale, duration);
    }

    public void ShowGetItemWin(int itemID, int itemNum)
    {
        Record("ShowGetItemWin", itemID, itemNum);
    }

    public void ShowBookResult(int d, string idStr)
    {
        Record("ShowBookResult", d, idStr);
    }

    public void ShowRobBuyByLua(int nID, int num, int num2, int needMoney, int type, int type2, int itemID, int itemNum)
    {
        Record("ShowRobBuyByLua", nID, num, num2, needMoney, type, type2, itemID, itemNum);
    }

    public void ShowPackContentByLua(GameObject parentGo, int typeID)
    {
        Record("ShowPackContentByLua", parentGo, typeID);
    }

    public void ClearBookResultByLua()
    {
        Record("ClearBookResultByLua");
    }

    public void HideMenuByLua()
    {
        Record("HideMenuByLua");
    }

    public void LoadingPlaySoundUIByLua(int track)
    {
        Record("LoadingPlaySoundUIByLua", track);
    }

    public object GetProgressStrByLua(int slot_id)
    {
        return Record("GetProgressStrByLua", slot_id);
    }

    public void LoadSourceDofunc(string assetStr, LuaFunction evt)
    {
        Record("LoadSourceDofunc", assetStr, evt);
    }

    public void LoadOtherSourceDofunc(string assetStr, LuaFunction evt)
    {
        Record("LoadOtherSourceDofunc", assetStr, evt);
    }

    public object LoadUIAtlat(string atlatName)
    {
        return Record("LoadUIAtlat", atlatName);
    }

    public object GetUIObj(string strName)
    {
        return Record("GetUIObj", strName);
    }

    public void ReleaseUnUseUIToLua(string resPath)
    {
        Record("ReleaseUnUseUIToLua", resPath);
    }

    public void GetCurrentLuaUI(string n, string p)
    {
        Record("GetCurrentLuaUI", n, p);
    }

    public void SetEffectData(GameObject obj, GameObject parent, int depth, int matType, float scaleV, int bJfurl)
    {
        Record("SetEffectData", obj, parent, depth, matType, scaleV, bJfurl);
    }

    public void CreatLightningEffect(GameObject go, GameObject parent, int depth, int matType)
    {
        Record("CreatLightningEffect", go, parent, depth, matType);
    }

    public object isModelOpen(int type)
    {
        return Record("isModelOpen", type);
    }

    public void ToDoSomethingByLua(int iStyleID)
    {
        Record("ToDoSomethingByLua", iStyleID);
    }
}
