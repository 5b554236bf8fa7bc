/// <summary>
/// The device platform the editor plays as.
/// </summary>
public enum EditorPlatform
{
    isIOS,
    isAndroid
}
