/*
 * Declares the game's SDK contract, with abstract operations for init, login, payment, account
 * center, push notifications and device queries. It also holds public delegate fields through
 * which results come back as callbacks. Game code reaches an implementation through the static
 * Instance property, which builds one SDKInterfaceAndroid on first access and returns that same
 * object afterwards. SDKInterfaceDefault is a concrete implementation that does no platform work:
 * it logs, returns fixed values, and reports exit, account center and logout as unsupported.
 */
using UnityEngine;

using System;


using MiniJSON;
using System.Collections.Generic;

public abstract class U8SDKInterface
{
    /// <summary>
    /// Every callback field starts null and stays null until game code assigns a handler, so a
    /// handler must be set before the matching SDK operation is started if its result is to be
    /// observed.
    /// </summary>
    public OnInitSucHandler OnInitSuc = null;
    public OnInitFailHandler OnInitFail = null;
    public OnPaySucHandler OnPaySuc = null;
    public OnPayFailHandler OnPayFail = null;
    public LoginSucHandler OnLoginSuc = null;
    public LogoutHandler OnLogout = null;
    public OnPayContentHandler OnPayContent = null;
    public OnCloseNoticeHandler OnCloseNotice = null;
    public OnCenterStateHandler OnCenterState = null;
    public FbBindHandler OnFbBind = null;
    public FbUnBindHandler OnFbUnBind = null;
    public FbShiftHandler OnFbShift = null;
    public GetListSucHandler OnGetList = null;
    public FbShareHandler OnFbShare = null;
    public FbShareHandler OnFbInvite = null;
    public delegate void OnInitSucHandler();
    public delegate void OnInitFailHandler();
    public delegate void OnPayContentHandler(string s);
    public delegate void OnPaySucHandler();
    public delegate void OnPayFailHandler();
    public delegate void LoginSucHandler(U8LoginResult data);
    public delegate void LogoutHandler();
    public delegate void OnCloseNoticeHandler();
    public delegate void OnCenterStateHandler(bool isShow);
    public delegate void FbBindHandler(bool suc,int code);
    public delegate void FbUnBindHandler(bool suc,int code);
    public delegate void FbShiftHandler(bool suc,int code);
    public delegate void GetListSucHandler(Dictionary<string,string> s);
    public delegate void FbShareHandler(bool suc, int code);
    public delegate void FbInviteHandler(bool suc, int code);
    /// <summary>
    /// Backing field for Instance, holding the single shared implementation once it has been
    /// created.
    /// </summary>
    private static U8SDKInterface _instance;
    public static U8SDKInterface Instance
    {
        get
        {
            // The object is created on the first read only, so every later read returns the same
            // object and the handlers assigned on it.
            if (_instance == null)
            {
                // Instance always builds SDKInterfaceAndroid here, never SDKInterfaceDefault.
                _instance = new SDKInterfaceAndroid ();
            }
            return _instance;
        }
    }
    public abstract void Init();
    public abstract void ReInit();
    public abstract string GetDeviceID();
    public abstract int GetAvailableSize();
    public abstract void Login();
    public abstract void LoginCustom(string customData);
    public abstract void SwitchLogin();
    public abstract bool Logout();
    public abstract bool ShowAccountCenter(U8ExtraGameData data);
    public abstract void SubmitGameData(U8ExtraGameData data);
    public abstract bool SDKExit();
    public abstract void GetGoodsList();
    public abstract void Pay(U8PayParams data);
    /// <summary>
    /// Returns the same U8PayParams reference it receives, without reading or changing any field.
    /// </summary>
    public U8PayParams reqOrder(U8PayParams data)
    {
        return data;
    }
    public abstract void RepairOrder(U8PayParams data);//漏单补单接口
    public abstract bool IsSupportExit();
    public abstract bool IsSupportAccountCenter();
    public abstract bool IsSupportLogout();

    ////////////////新增接口
    public abstract void setLocalPush(int id, string title, string message, int hour, int minutes);
    public abstract void setPushTime(int id, string title, string message, DateTime newDate);
    public abstract void stopPush(int id);
    public abstract void ShowFloat(bool active);
    public abstract byte[] getCodebytes();
    public abstract void ShowTips(string tips);//显示tips
    public abstract void ShowConversation(U8ExtraGameData exdata);//调用联系客服入口。
    public abstract int getNetState();//网络状态
    public abstract void getReadState();
}

/// <summary>
/// Fallback implementation: each method either does nothing, logs a fixed message through
/// Debug.Log, or returns a constant.
/// </summary>
public class SDKInterfaceDefault:U8SDKInterface
{
    public SDKInterfaceDefault()
        : base()
    { }
    public override void Init()
    {
    }
    public override void ReInit()
    {
    }
    /// <summary>
    /// Returns the same fixed string on every call, so any two callers see an identical device ID.
    /// </summary>
    public override string GetDeviceID()
    {
        return "0000000000000000000000";
    }
    public override int GetAvailableSize()
    {
        // A constant size, whatever storage the device actually has.
        return 99999;
    }
    public override void Login()
    {
        Debug.Log("默认初始化");
    }
    public override void LoginCustom(string customData)
    {
        Debug.Log("默认初始化");
    }
    public override void SwitchLogin()
    {
        Debug.Log("默认初始化");
    }
    public override bool Logout()
    {
        Debug.Log("默认Logout");
        // False signals that no logout took place; IsSupportLogout also reports false for this
        // class.
        return false;
    }
    public override bool ShowAccountCenter(U8ExtraGameData data)
    {
        Debug.Log("默认ShowAccountCenter");
        return false;
    }
    public override void SubmitGameData(U8ExtraGameData data)
    {
        Debug.Log("默认SubmitGameData");
    }
    /// <summary>
    /// Puts the eleven game-data fields into a dictionary under their field names and turns it into
    /// a JSON object string with MiniJSON's Json.Serialize.
    /// </summary>
    private string encodeGameData(U8ExtraGameData data)
    {
        Dictionary<string, System.Object> temp = new Dictionary<string, System.Object>();
        temp.Add("which", data.which);
        temp.Add("money", data.money);
        temp.Add("dataType", data.dataType);
        temp.Add("roleID", data.roleID);
        temp.Add("roleName", data.roleName);
        temp.Add("roleLevel", data.roleLevel);
        temp.Add("serverID", data.serverID);
        temp.Add("serverName", data.serverName);
        temp.Add("moneyNum", data.moneyNum);
        temp.Add("roleCreateTime", data.roleCreateTime);
        temp.Add("roleLevelUpTime", data.roleLevelUpTime);
        return Json.Serialize(temp);
    }
    public override bool SDKExit()
    {
        Debug.Log("默认SDKExit");
        return false;
    }
    public override void GetGoodsList()
    {

    }
    public override void Pay(U8PayParams data)
    {
        Debug.Log("默认Pay");
    }
    public override void RepairOrder(U8PayParams data)
    {

    }
    public override bool IsSupportExit()
    {
        Debug.Log("默认IsSupportExit");
        return false;
    }
    public override bool IsSupportAccountCenter()
    {
        Debug.Log("默认IsSupportAccountCenter");
        return false;

    }
    public override bool IsSupportLogout()
    {
        Debug.Log("默认IsSupportLogout");
        return false;

    }

    public override void setPushTime(int id, string title, string message, DateTime newDate)
    {

     }
    public override void setLocalPush(int id, string title, string message, int hour, int minutes)
    {        
    }

    public override void stopPush(int id)
    {
    }
    public override void ShowFloat(bool active)
    {
    }
    public override byte[] getCodebytes()
    { 
        // Callers get null, not an empty array, so they must check for null before reading the
        // bytes.
        return null; 
    }
    public override void ShowTips(string tips)
    {
    }
    public override void ShowConversation(U8ExtraGameData data)
    {
    }
    public override int getNetState()
    {
        // Always reports the NetState.Wifi value cast to int, whatever the real connection is.
        return (int)NetState.Wifi;
    }
    public override void getReadState()
    {
    }
}
