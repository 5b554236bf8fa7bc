using System.Runtime.InteropServices;
using UnityEngine;

public class zenlanix_IAPBack
{
    private static zenlanix_IAPBack _instance = null;

    public static zenlanix_IAPBack Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new zenlanix_IAPBack();
            }
            return _instance;
        }
    }

#if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void u_InitSDK();

    [DllImport("__Internal")]
    private static extern string u_getDeviceID();
    [DllImport("__Internal")]
    private static extern string u_getSDKVersion();
    [DllImport("__Internal")]
    private static extern string u_GetASize();

    [DllImport("__Internal")]
    private static extern void u_requestPayment(string json);
    [DllImport("__Internal")]
    private static extern void u_RequestLogin(string logintype);
    [DllImport("__Internal")]
    private static extern void u_RequestQuit();
    [DllImport("__Internal")]
    private static extern void u_ShowFloatIcon();
    [DllImport("__Internal")]
    private static extern void u_HideFloatIcon();
    [DllImport("__Internal")]
    private static extern void showRealNameCertify1();
    [DllImport("__Internal")]
    private static extern void showRealNameCertify2();


    //========Facebook=======
    [DllImport("__Internal")]
    private static extern void u_facebookBinding();
    [DllImport("__Internal")]
    private static extern void u_facebookUnBinding();
    [DllImport("__Internal")]
    private static extern void u_switchAByFacebook();
    [DllImport("__Internal")]
    private static extern void u_facebookSharePhoto(string path);
    [DllImport("__Internal")]
    private static extern void u_facebookShareLink(string s);
    [DllImport("__Internal")]
    private static extern void u_facebookInvite(string title, string msg);


    [DllImport("__Internal")]
    private static extern void u_SubmitData(string sData);
    [DllImport("__Internal")]
    private static extern void u_ShowCenter(string sData);


    [DllImport("__Internal")]
    private static extern void u_checkreadstate();
#else

#endif

    public void IOSInitSDK()
    {
        Debug.Log("u InitIAP");
#if UNITY_IPHONE
        u_InitSDK();
#endif
    }

    public void IOS_GetProducList()
    {
    }


    public void IOSPay(string json)
    {
#if UNITY_IPHONE
        u_requestPayment(json);
#endif
    }

    public void IOSRepairOrder()
    {
    }

    public void ClearSavePay()
    {
    }

    //=======================ios sdk接口======================
    public void IOSRequestLogin()
    {
#if UNITY_IPHONE
        u_RequestLogin(zenlanix_SystemConst.logintype);
#endif
    }

    public void IOSRequestQuit()
    {
#if UNITY_IPHONE
        u_RequestQuit();
#endif
    }

    public void IOSShowFloatIcon()
    {
#if UNITY_IPHONE
        u_ShowFloatIcon();
#endif
    }
    public void IOSHideFloatIcon()
    {
#if UNITY_IPHONE
        u_HideFloatIcon();
#endif
    }

    public void ShowCertify1()
    {
#if UNITY_IPHONE
        showRealNameCertify1();
#endif
    }
    public void ShowCertify2()
    {
#if UNITY_IPHONE
        showRealNameCertify2();
#endif
    }

    public string IOS_GetDeviceID()
    {
#if UNITY_IPHONE
        return u_getDeviceID();
#else
        return "0";
#endif
    }

    public string IOS_GetSDKVersion()
    {
#if UNITY_IPHONE
        return u_getSDKVersion();
#else
        return "0";
#endif
    }
    public string IOS_GetASize()
    {
#if UNITY_IPHONE
        return u_GetASize();
#else
        return "0";
#endif
    }

    public void IOS_switchAByFacebook()
    {
#if UNITY_IPHONE
        u_switchAByFacebook();
#endif
    }

    public void IOS_facebookBinding()
    {
#if UNITY_IPHONE
        u_facebookBinding();
#endif
    }

    public void IOS_facebookUnBinding()
    {
#if UNITY_IPHONE
        u_facebookUnBinding();
#endif
    }

    public void IOS_facebookSharePhoto(string path)
    {
#if UNITY_IPHONE
        u_facebookSharePhoto(path);
#endif
    }
    public void IOS_facebookShareLink(string msg)
    {
#if UNITY_IPHONE
        u_facebookShareLink(msg);
#endif
    }

    public void IOS_facebookInvite(string title, string msg)
    {
#if UNITY_IPHONE
        u_facebookInvite(title, msg);
#endif
    }

    public void IOS_SubmitData(string sData)
    {
#if UNITY_IPHONE
        u_SubmitData(sData);
#endif
    }
    public void IOS_ShowCenter(string sData)
    {
        Debugs.Log("IOS_ShowCenter:" + sData);
#if UNITY_IPHONE
        u_ShowCenter(sData);
#endif
    }

    public void getReadState()
    {
#if UNITY_IPHONE
        u_checkreadstate();
#endif
    }
}
