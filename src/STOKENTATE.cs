/// <summary>
/// Token states, stored in a byte.
/// </summary>
public enum STOKENTATE
{
    TS_INVALID,
    TS_RUN,
    TS_PAUSE,
    TS_STOP
}
