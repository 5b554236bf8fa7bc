using LuaInterface;

/// <summary>
/// Registers the wrapped C# classes in a Lua state. The wraps look their types up in the loaded
/// script assemblies, so Driver must have loaded them first.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        Util_LuaWrap.Register(L);
        PlayerDataWrap.Register(L);
        Tank_ItemDataWrap.Register(L);
        Item_ItemWrap.Register(L);
        SlotCtrlWrap.Register(L);
        UI_ItemTipsWrap.Register(L);
        TweenHeightWrap.Register(L);
    }
}
