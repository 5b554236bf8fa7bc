/// <summary>
/// Network state as the SDK reports it; the values are the SDK's int codes.
/// </summary>
public enum NetState
{
    NoNet = 0,
    Sim = 1,
    Wifi = 2
}
