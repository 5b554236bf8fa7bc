// Stand-in for the game's TankDll script assembly: an item's data, as the Lua wrap reads it.
public class Tank_ItemData
{
    public int ID;
    public int TypeID;
    public int Name;
    public int QueType;
    public int dataType;
    public int Que_type;
    public int Que_index;
    public int Quality;
    public int info;
    public int UseId;
    public int composeto;
    public int P_componum;
    public int composeType;
    public int count;
    public int Gold;
    public int Icon;
    public int strDrop;
    public int Tip;

    public int getType()
    {
        return dataType;
    }

    public int getID()
    {
        return ID;
    }

    public int getTypeID()
    {
        return TypeID;
    }

    public int getName()
    {
        return Name;
    }

    public int getIcon()
    {
        return Icon;
    }

    public int getCount()
    {
        return count;
    }

    public int getStar()
    {
        return Quality;
    }

    public int getInfo()
    {
        return info;
    }

    public int getWayFrom()
    {
        return strDrop;
    }
}
