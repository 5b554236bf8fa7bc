// Stand-in for the U8SDK data types: plain data handed to the SDK.
public class U8ExtraGameData
{
    public const int View_Author = 1;

    public int dataType;
    public int which;
    public int money;
    public string roleID;
    public string roleName;
    public string roleLevel;
    public int serverID;
    public string serverName;
    public int moneyNum;
    public long roleCreateTime;
    public long roleLevelUpTime;
}

public class U8PayParams
{
}

public class U8LoginResult
{
}
