// Stand-in for the U8SDK Android bridge (sign-in, billing and device calls go to the Android SDK there).
// Here it is the default SDK on a device that is on Wi-Fi and sells nothing.
public class SDKInterfaceAndroid : SDKInterfaceDefault
{
    // No billing service: every payment fails.
    public override void Pay(U8PayParams data)
    {
        if (OnPayFail != null)
        {
            OnPayFail();
        }
    }

    // The device hands the code that this build's script files carry.
    public override byte[] getCodebytes()
    {
        return zenlanix_SystemConst.CodeEditor;
    }
}
