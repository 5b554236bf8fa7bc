// Stand-in for the game's TankDll script assembly: the player's data, as the Lua wrap reads it.
public class PlayerData
{
    public int ID;
    public string Account;
    public string Name;
    public int Sex;
    public int HeadId;
    public int LegionId;
    public short Duties;
    public int Level;
    public int Exp;
    public int NeedExp;
    public int Rank;
    public int Service;
    public int Gold;
    public int Gem;
    public int Oil;
    public int MaxOil;
    public int CardNum;
    public int VipLevel;
    public int FightSum;
    public int LevelProgress;
    public int SpStarCount;
    public int HaveGetGem;
    public int CopyType;
    public int GoldCopyMax;
    public int GoldCopyNum;
    public int ServiceCopyMax;
    public int ServiceCopyNum;
    public int EquipCopyNum;
    public int EquipCopyMax;
    public int SumMony;
    public int ChatFreeNum;
    public int ChatFreeNumMax;
    public int ChatCost;
    public int GuideIndex;
    public int GuideClickIndex;
    public short DesignIndex;
    public int FightTimes;
    public int[] ChiefID = new int[0];
    public int OilBackTime;
    public int OilFullTime;
    public string roleCreatTime;
}
