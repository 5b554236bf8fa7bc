// Stand-in for the game's TankUILayOut script assembly: the UI components the Lua wraps reach by
// reflection. Each method records its call in LastCall.
using UnityEngine;
using LuaInterface;

public class Item_Item : MonoBehaviour
{
    public Object ItemData;
    public int CurNum;
    public string CurName;
    public int NeedNum;
    public bool bShowEffect;
    public bool isOnlyShowICon;
    public bool isShowBookRes;
    public float fScal;
    public UILabel LabelName;
    public GameObject DoubleHit;
    public GameObject LabelCount;
    public GameObject GridStar;
    public GameObject LabelAdd;
    public bool isOnPress;
    public GameObject PressObj;
    public int PressDepth;
    public string LastCall;

    public void InitUI()
    {
        LastCall = "InitUI";
    }

    public void CheckUI()
    {
        LastCall = "CheckUI";
    }

    public bool InitUIByLua(int id, int id2, int num1, float fScal, bool bShowEffect, bool isOnlyShowIcon, bool num2, bool num3)
    {
        LastCall = string.Format("InitUIByLua({0},{1},{2},{3},{4},{5},{6},{7})", id, id2, num1, fScal, bShowEffect, isOnlyShowIcon, num2, num3);
        CurNum = num1;
        this.fScal = fScal;
        this.bShowEffect = bShowEffect;
        isOnlyShowICon = isOnlyShowIcon;
        return true;
    }

    public void CheckOnPress()
    {
        LastCall = "CheckOnPress";
    }

    public void SetIconActive(bool active)
    {
        LastCall = "SetIconActive(" + active + ")";
    }

    public void SetSelect(bool isActive)
    {
        LastCall = "SetSelect(" + isActive + ")";
    }
}

public class SlotCtrl : MonoBehaviour
{
    public int bNum;
    public LuaFunction Animover;
    public string LastCall;

    public void InitData()
    {
        LastCall = "InitData";
    }

    public void SetAnimover(LuaFunction func)
    {
        LastCall = "SetAnimover";
        Animover = func;
    }

    public void BeginMove(string target)
    {
        LastCall = "BeginMove(string " + target + ")";
    }

    public void BeginMove(int target)
    {
        LastCall = "BeginMove(int " + target + ")";
    }

    public void ReleaseUI()
    {
        LastCall = "ReleaseUI";
    }
}

public class zenlanix_UI_ItemTips : MonoBehaviour
{
    public static zenlanix_UI_ItemTips Instance;
    public Vector3 TarPos;
    public Transform TarTrs;
    public bool IsPlayerTank;
    public Object ItemDataBase;
    public Object TankData;
    public Object SkillData;
    public Object MemberData;
    public int CurState;
    public float SkillStarRate;
    public string LastCall;

    void Awake()
    {
        Instance = this;
    }

    public void Init(int state)
    {
        LastCall = "Init(" + state + ")";
        CurState = state;
    }

    public void Check()
    {
        LastCall = "Check";
    }
}

// The game's entry point once the launcher has loaded the scripts: it starts Lua with the bindings.
public class zenlanix_Source : MonoBehaviour
{
    public static LuaState lua;

    void Awake()
    {
        lua = new LuaState();
        LuaBinder.Bind(lua);
    }
}
