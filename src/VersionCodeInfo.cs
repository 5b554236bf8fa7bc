/// <summary>
/// A version "a.b.c.d"; missing parts count as 0.
/// </summary>
public class VersionCodeInfo
{
    private readonly string _code;
    private readonly int[] _parts = new int[4];

    public VersionCodeInfo(string code)
    {
        _code = code;
        string[] parts = code.Split('.');
        for (int i = 0; i < parts.Length && i < _parts.Length; i++)
        {
            _parts[i] = int.Parse(parts[i]);
        }
    }

    /// <summary>
    /// -1, 0 or 1 as this version is older than, equal to or newer than the other.
    /// </summary>
    public int Compare(VersionCodeInfo other)
    {
        for (int i = 0; i < _parts.Length; i++)
        {
            if (_parts[i] != other._parts[i])
            {
                return _parts[i] < other._parts[i] ? -1 : 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// This is the app's version, net the server's: -1 the app is newer (in review); 1 the server's
    /// first number is higher (a new app must be installed); 0 its second; -2 its third; else 3.
    /// </summary>
    public int isNeedDownApp(VersionCodeInfo net)
    {
        if (Compare(net) > 0)
        {
            return -1;
        }
        if (net._parts[0] > _parts[0])
        {
            return 1;
        }
        if (net._parts[1] > _parts[1])
        {
            return 0;
        }
        if (net._parts[2] > _parts[2])
        {
            return -2;
        }
        return 3;
    }

    public override string ToString()
    {
        return _code;
    }
}
