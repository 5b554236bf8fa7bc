/*
 * Exposes a set of fields of the runtime-loaded PlayerData type to Lua as named properties, plus a
 * parameterless PlayerData.New constructor. Register pairs each field name with a get_ and a set_
 * callback, which Lua then calls with a raw state pointer. Getters take self from stack slot 1,
 * fetch the field by name on the shared classType through reflection, unbox it to its declared
 * type and push it. Setters take self from slot 1 and the value from slot 2, convert the value to
 * the field's type and store it. Each callback catches its own exceptions and returns either a
 * result count or tolua's error result.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for the PlayerData type, which is loaded by name from another assembly and not
/// referenced at compile time. Every read and write goes through reflection on public fields, so
/// scripts see the same object the C# side holds.
/// </summary>
public class PlayerDataWrap
{
    /// <summary>
    /// The type is resolved by name once, the first time this class is touched, so the assembly has
    /// to be loaded by then. Every accessor below depends on this value.
    /// </summary>
    private static Type classType = Driver.Instance.Tankdll.GetType("PlayerData");

	/// <summary>
	/// Call this on a LuaState before any script touches PlayerData. BeginClass and EndClass must
	/// bracket the registrations, and the base is plain object.
	/// </summary>
	public static void Register(LuaState L)
    {
        // classType has already been initialized by the time this line reads it. If its static
        // initializer threw, for example because Driver.Instance was not ready, this line throws
        // TypeInitializationException instead. Every later use of PlayerDataWrap in the same
        // process then throws it again, so Register cannot simply be retried.
        L.BeginClass(PlayerDataWrap.classType, typeof(object), null);
        // Scripts reach _CreatePlayerData as PlayerData.New.
        L.RegFunction("New", new LuaCSFunction(PlayerDataWrap._CreatePlayerData));
        // tostring() on a PlayerData from Lua goes through tolua's generic object formatting.
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // The string is the name scripts index by. The getter and setter passed with it must touch
        // the same field, because nothing checks that they agree.
        L.RegVar("ID", new LuaCSFunction(PlayerDataWrap.get_ID), new LuaCSFunction(PlayerDataWrap.set_ID));
        // Account, Name and roleCreatTime are the only string entries in this list. Their
        // callbacks use a (string) cast and CheckString, while the numeric entries use unboxing
        // and luaL_checknumber.
        L.RegVar("Account", new LuaCSFunction(PlayerDataWrap.get_Account), new LuaCSFunction(PlayerDataWrap.set_Account));
        L.RegVar("Name", new LuaCSFunction(PlayerDataWrap.get_Name), new LuaCSFunction(PlayerDataWrap.set_Name));
        L.RegVar("Sex", new LuaCSFunction(PlayerDataWrap.get_Sex), new LuaCSFunction(PlayerDataWrap.set_Sex));
        L.RegVar("HeadId", new LuaCSFunction(PlayerDataWrap.get_HeadId), new LuaCSFunction(PlayerDataWrap.set_HeadId));
        L.RegVar("LegionId", new LuaCSFunction(PlayerDataWrap.get_LegionId), new LuaCSFunction(PlayerDataWrap.set_LegionId));
        // Duties and DesignIndex are the two short fields. Every other scalar number registered
        // here is an int, and ChiefID is an int array, so adding a field means matching its getter
        // cast and setter conversion to the declared type.
        L.RegVar("Duties", new LuaCSFunction(PlayerDataWrap.get_Duties), new LuaCSFunction(PlayerDataWrap.set_Duties));
        // Level, Exp, NeedExp and LevelProgress are four separate variables with their own
        // callbacks. A script that levels a player up has to assign each one it wants changed.
        L.RegVar("Level", new LuaCSFunction(PlayerDataWrap.get_Level), new LuaCSFunction(PlayerDataWrap.set_Level));
        L.RegVar("Exp", new LuaCSFunction(PlayerDataWrap.get_Exp), new LuaCSFunction(PlayerDataWrap.set_Exp));
        L.RegVar("NeedExp", new LuaCSFunction(PlayerDataWrap.get_NeedExp), new LuaCSFunction(PlayerDataWrap.set_NeedExp));
        L.RegVar("Rank", new LuaCSFunction(PlayerDataWrap.get_Rank), new LuaCSFunction(PlayerDataWrap.set_Rank));
        L.RegVar("Service", new LuaCSFunction(PlayerDataWrap.get_Service), new LuaCSFunction(PlayerDataWrap.set_Service));
        // No accessor in this class reads or writes any field other than the one named in its own
        // GetField call. Any relation between entries, such as between a counter and its maximum,
        // is kept only by the code that assigns them.
        L.RegVar("Gold", new LuaCSFunction(PlayerDataWrap.get_Gold), new LuaCSFunction(PlayerDataWrap.set_Gold));
        L.RegVar("Gem", new LuaCSFunction(PlayerDataWrap.get_Gem), new LuaCSFunction(PlayerDataWrap.set_Gem));
        // Oil and MaxOil are independent fields. The setters don't keep Oil at or below MaxOil.
        L.RegVar("Oil", new LuaCSFunction(PlayerDataWrap.get_Oil), new LuaCSFunction(PlayerDataWrap.set_Oil));
        L.RegVar("MaxOil", new LuaCSFunction(PlayerDataWrap.get_MaxOil), new LuaCSFunction(PlayerDataWrap.set_MaxOil));
        L.RegVar("CardNum", new LuaCSFunction(PlayerDataWrap.get_CardNum), new LuaCSFunction(PlayerDataWrap.set_CardNum));
        L.RegVar("VipLevel", new LuaCSFunction(PlayerDataWrap.get_VipLevel), new LuaCSFunction(PlayerDataWrap.set_VipLevel));
        L.RegVar("FightSum", new LuaCSFunction(PlayerDataWrap.get_FightSum), new LuaCSFunction(PlayerDataWrap.set_FightSum));
        L.RegVar("LevelProgress", new LuaCSFunction(PlayerDataWrap.get_LevelProgress), new LuaCSFunction(PlayerDataWrap.set_LevelProgress));
        L.RegVar("SpStarCount", new LuaCSFunction(PlayerDataWrap.get_SpStarCount), new LuaCSFunction(PlayerDataWrap.set_SpStarCount));
        L.RegVar("HaveGetGem", new LuaCSFunction(PlayerDataWrap.get_HaveGetGem), new LuaCSFunction(PlayerDataWrap.set_HaveGetGem));
        L.RegVar("CopyType", new LuaCSFunction(PlayerDataWrap.get_CopyType), new LuaCSFunction(PlayerDataWrap.set_CopyType));
        L.RegVar("GoldCopyMax", new LuaCSFunction(PlayerDataWrap.get_GoldCopyMax), new LuaCSFunction(PlayerDataWrap.set_GoldCopyMax));
        // GoldCopyNum is not bounded by GoldCopyMax here. The same holds for the ServiceCopy and
        // EquipCopy pairs.
        L.RegVar("GoldCopyNum", new LuaCSFunction(PlayerDataWrap.get_GoldCopyNum), new LuaCSFunction(PlayerDataWrap.set_GoldCopyNum));
        L.RegVar("ServiceCopyMax", new LuaCSFunction(PlayerDataWrap.get_ServiceCopyMax), new LuaCSFunction(PlayerDataWrap.set_ServiceCopyMax));
        L.RegVar("ServiceCopyNum", new LuaCSFunction(PlayerDataWrap.get_ServiceCopyNum), new LuaCSFunction(PlayerDataWrap.set_ServiceCopyNum));
        L.RegVar("EquipCopyNum", new LuaCSFunction(PlayerDataWrap.get_EquipCopyNum), new LuaCSFunction(PlayerDataWrap.set_EquipCopyNum));
        L.RegVar("EquipCopyMax", new LuaCSFunction(PlayerDataWrap.get_EquipCopyMax), new LuaCSFunction(PlayerDataWrap.set_EquipCopyMax));
        L.RegVar("SumMony", new LuaCSFunction(PlayerDataWrap.get_SumMony), new LuaCSFunction(PlayerDataWrap.set_SumMony));
        // ChatFreeNum is not bounded by ChatFreeNumMax here; any int is stored as given.
        L.RegVar("ChatFreeNum", new LuaCSFunction(PlayerDataWrap.get_ChatFreeNum), new LuaCSFunction(PlayerDataWrap.set_ChatFreeNum));
        L.RegVar("ChatFreeNumMax", new LuaCSFunction(PlayerDataWrap.get_ChatFreeNumMax), new LuaCSFunction(PlayerDataWrap.set_ChatFreeNumMax));
        L.RegVar("ChatCost", new LuaCSFunction(PlayerDataWrap.get_ChatCost), new LuaCSFunction(PlayerDataWrap.set_ChatCost));
        L.RegVar("GuideIndex", new LuaCSFunction(PlayerDataWrap.get_GuideIndex), new LuaCSFunction(PlayerDataWrap.set_GuideIndex));
        L.RegVar("GuideClickIndex", new LuaCSFunction(PlayerDataWrap.get_GuideClickIndex), new LuaCSFunction(PlayerDataWrap.set_GuideClickIndex));
        L.RegVar("DesignIndex", new LuaCSFunction(PlayerDataWrap.get_DesignIndex), new LuaCSFunction(PlayerDataWrap.set_DesignIndex));
        L.RegVar("FightTimes", new LuaCSFunction(PlayerDataWrap.get_FightTimes), new LuaCSFunction(PlayerDataWrap.set_FightTimes));
        // ChiefID is the one array-valued entry. Its getter pushes an int[] and its setter reads
        // the value with CheckNumberArray<int>, not with a scalar call.
        L.RegVar("ChiefID", new LuaCSFunction(PlayerDataWrap.get_ChiefID), new LuaCSFunction(PlayerDataWrap.set_ChiefID));
        L.RegVar("OilBackTime", new LuaCSFunction(PlayerDataWrap.get_OilBackTime), new LuaCSFunction(PlayerDataWrap.set_OilBackTime));
        L.RegVar("OilFullTime", new LuaCSFunction(PlayerDataWrap.get_OilFullTime), new LuaCSFunction(PlayerDataWrap.set_OilFullTime));
        // This name starts with a lower-case letter, unlike the others, and scripts must spell it
        // exactly this way. The same literal is used as the Lua key here and as the reflection
        // field name inside both callbacks.
        L.RegVar("roleCreatTime", new LuaCSFunction(PlayerDataWrap.get_roleCreatTime), new LuaCSFunction(PlayerDataWrap.set_roleCreatTime));
        // A RegVar for any new field has to go above this call. It must also name getter and
        // setter methods that look up the same field string.
        L.EndClass();
    }
    
    /// <summary>
    /// Every callback is marked so AOT builds can hand these static methods to native Lua as
    /// function pointers. Dropping the attribute breaks those builds, not the editor.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreatePlayerData(IntPtr L)
    {
        // result holds either the number of values returned to Lua or the value from the error
        // helper. A single return at the end serves both the success and the failure path.
        int result;
        try
        {
            // This is the number of arguments the script passed to New.
            int num = LuaDLL.lua_gettop(L);
            // Only the zero-argument form reaches the constructor. PlayerData.New() creates an
            // instance, while PlayerData.New(5) or PlayerData.New({}) takes the error branch.
            if (num == 0)
            {
                // Activator.CreateInstance needs a public parameterless constructor on PlayerData.
                // Without one it throws MissingMethodException, which the catch below turns into a
                // Lua error, so New fails at call time rather than at registration.
                object obj = Activator.CreateInstance(PlayerDataWrap.classType);
                ToLua.PushObject(L, obj);
                // One value, the new instance, is left on the stack for the caller. Returning any
                // other count here would leave the script with a value that doesn't match what was
                // pushed.
                result = 1;
            }
            else
            {
                // Any call to New with one or more arguments is rejected with a Lua error.
                result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PlayerData.New");
            }
        }
        catch (Exception e)
        {
            // Exceptions must not unwind through the native Lua frames, so they are turned into a
            // Lua error here.
            result = LuaDLL.toluaL_exception(L, e);
        }
        return result;
    }
    
    /// <summary>
    /// This getter pattern is repeated for every field. Lua passes self at stack index 1, and the
    /// return value 1 tells Lua one value was pushed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ID(IntPtr L)
    {
        object obj = null;
        // Both branches of the try/catch assign result, so the single return below never reads an
        // unset value.
        int result;
        try
        {
            // ToObject yields null when self is nil. obj stays null in that case, so the exception
            // handler can report the field name.
            obj = ToLua.ToObject(L, 1);
            // The cast must match the field's declared type exactly, since a wrong unbox cast
            // throws even between numeric types.
            int num = (int)PlayerDataWrap.classType.GetField("ID").GetValue(obj);
            // Lua 5.1 and LuaJIT store numbers as doubles, and a double holds every Int32 exactly.
            // A field value of 2147483647 therefore reaches the script unchanged.
            ToLua.Push(L, num);
            // A count of 1 that doesn't match what was pushed would leave the Lua stack and the
            // reported results out of step.
            result = 1;
        }
        catch (Exception e)
        {
            // When obj is null, this message is reported instead of the raw exception, which gives
            // scripts a Lua-style nil-index error.
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ID on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// String getters differ from the int ones only in the cast and the Push overload. (string) is
    /// a reference cast, so a null Account passes it without throwing, unlike an unbox of a null
    /// value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Account(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Account is a string field, so the value goes to Lua as a string, not a number.
            string o = (string)PlayerDataWrap.classType.GetField("Account").GetValue(obj);
            ToLua.Push(L, o);
            result = 1;
        }
        catch (Exception e)
        {
            // The message text is written out per accessor. A renamed property needs its string
            // changed here, in the GetField call and in Register, because all three spell the name
            // separately and nothing compares them.
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Account on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Name is read from the object on every access. A value that C# code assigns after the
    /// script's last read is what the next read returns.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Name(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            string o = (string)PlayerDataWrap.classType.GetField("Name").GetValue(obj);
            ToLua.Push(L, o);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Name on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Each getter calls GetField with a literal name on every access and keeps no cached
    /// FieldInfo. If the field is renamed in PlayerData, GetField returns null and the chained
    /// GetValue throws NullReferenceException. The script only sees the resulting Lua error when it
    /// uses that property.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Sex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("Sex").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Sex on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// If self is a C# object that is neither PlayerData nor derived from it, FieldInfo.GetValue
    /// throws ArgumentException because the field doesn't belong to that object. The catch reports
    /// it as a Lua error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_HeadId(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("HeadId").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index HeadId on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LegionId(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("LegionId").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LegionId on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// The short value is pushed as an ordinary Lua number, so scripts see Duties like any int
    /// field. The narrower type only matters on the way back in, through set_Duties.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Duties(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Duties is read as short, not int. Unboxing needs the exact boxed type, so an (int)
            // cast here would throw InvalidCastException and reach Lua as an error.
            short num = (short)PlayerDataWrap.classType.GetField("Duties").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Duties on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Level(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("Level").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Level on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Exp(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Exp and NeedExp are separate ints. Nothing here compares them or changes Level when
            // one passes the other.
            int num = (int)PlayerDataWrap.classType.GetField("Exp").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Exp on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// NeedExp is returned exactly as stored, including 0 or a negative value. Any ratio such as
    /// Exp divided by NeedExp is worked out by the caller, and in Lua a division by 0 gives inf or
    /// nan rather than an error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_NeedExp(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("NeedExp").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index NeedExp on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Rank(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("Rank").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rank on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Service(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("Service").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Service on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Gold(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("Gold").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Gold on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Gem(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("Gem").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Gem on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Oil is returned as stored even when it is above MaxOil. With Oil at 120 and MaxOil at 100,
    /// the two reads give 120 and 100.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Oil(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("Oil").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Oil on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_MaxOil(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("MaxOil").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index MaxOil on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CardNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("CardNum").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CardNum on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_VipLevel(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("VipLevel").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index VipLevel on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_FightSum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("FightSum").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index FightSum on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LevelProgress(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("LevelProgress").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LevelProgress on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_SpStarCount(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("SpStarCount").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index SpStarCount on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_HaveGetGem(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("HaveGetGem").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index HaveGetGem on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// CopyType is pushed as the raw int. Nothing on this side maps it to a name or an enum value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CopyType(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("CopyType").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CopyType on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_GoldCopyMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("GoldCopyMax").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GoldCopyMax on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// GoldCopyNum and GoldCopyMax are read by two separate reflection lookups. A script that reads
    /// both gets each field's value at the moment of its own read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_GoldCopyNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("GoldCopyNum").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GoldCopyNum on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ServiceCopyMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("ServiceCopyMax").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ServiceCopyMax on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ServiceCopyNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("ServiceCopyNum").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ServiceCopyNum on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_EquipCopyNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("EquipCopyNum").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EquipCopyNum on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_EquipCopyMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("EquipCopyMax").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EquipCopyMax on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_SumMony(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("SumMony").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index SumMony on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ChatFreeNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("ChatFreeNum").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChatFreeNum on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ChatFreeNumMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("ChatFreeNumMax").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChatFreeNumMax on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ChatCost(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("ChatCost").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChatCost on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// GuideIndex is read on its own, without GuideClickIndex. The getter returns whatever int was
    /// last stored, from either side.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_GuideIndex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("GuideIndex").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GuideIndex on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_GuideClickIndex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("GuideClickIndex").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GuideClickIndex on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_DesignIndex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // DesignIndex is a short field like Duties, so the unbox has to stay (short).
            short num = (short)PlayerDataWrap.classType.GetField("DesignIndex").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index DesignIndex on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_FightTimes(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("FightTimes").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index FightTimes on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ChiefID(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Unlike the scalar fields around it, ChiefID holds an int array, so the cast must
            // stay int[].
            int[] o = (int[])PlayerDataWrap.classType.GetField("ChiefID").GetValue(obj);
            ToLua.Push(L, o);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChiefID on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// OilBackTime comes back as a bare int. Converting it to a time or a countdown happens
    /// wherever the script uses it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_OilBackTime(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("OilBackTime").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index OilBackTime on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_OilFullTime(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            int num = (int)PlayerDataWrap.classType.GetField("OilFullTime").GetValue(obj);
            ToLua.Push(L, num);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index OilFullTime on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// roleCreatTime goes back to Lua as a string. A null field passes the reference cast without
    /// throwing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_roleCreatTime(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // roleCreatTime is stored as text. OilBackTime and OilFullTime are ints, so this one
            // is read and written as a string instead.
            string o = (string)PlayerDataWrap.classType.GetField("roleCreatTime").GetValue(obj);
            ToLua.Push(L, o);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index roleCreatTime on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// This setter pattern is repeated for every field. Self is at index 1 and the new value at
    /// index 2. It returns 0 because nothing is pushed back to Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ID(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            // self is captured before argument 2 is checked. Any exception thrown after this line
            // reaches the catch with obj already set to the instance.
            obj = ToLua.ToObject(L, 1);
            // luaL_checknumber raises a Lua error when argument 2 isn't a number. The double is
            // then truncated toward zero, so 3.9 stores 3 and -2.5 stores -2. Keep values within
            // the Int32 range.
            PlayerDataWrap.classType.GetField("ID").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            // A nil self on the setter side gets the same nil-index message as the getters.
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ID on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Account is replaced entirely by the new string. There is no append or merge, and the old
    /// value isn't kept anywhere.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Account(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // CheckString raises a Lua error if argument 2 can't be read as a string. Numbers are
            // not converted into the field here.
            PlayerDataWrap.classType.GetField("Account").SetValue(obj, ToLua.CheckString(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Account on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// As with every setter, this assignment changes the same object the C# side holds. C# code
    /// that reads Name afterwards sees the script's value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Name(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Name is stored exactly as passed. There is no length or content check on this side.
            PlayerDataWrap.classType.GetField("Name").SetValue(obj, ToLua.CheckString(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Name on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Sex is stored as any int the script passes. 0, 1, 2 or -5 are all accepted, and a fractional
    /// 1.6 stores 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Sex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("Sex").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Sex on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// The value is converted before SetValue runs. If argument 2 fails the number check, SetValue
    /// is never reached and HeadId keeps its old value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_HeadId(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("HeadId").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index HeadId on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// A negative value such as -1 passes straight through. The int cast keeps the sign and nothing
    /// here rejects it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_LegionId(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("LegionId").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LegionId on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Narrowing works by truncation, the same as the int setters. 12.9 becomes 12 and -3.5 becomes
    /// -3 before being boxed as a short.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Duties(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // The Lua number is narrowed to short before boxing because FieldInfo.SetValue never
            // converts between boxed numeric types. A boxed int would be rejected for this short
            // field. Keep values within -32768..32767.
            PlayerDataWrap.classType.GetField("Duties").SetValue(obj, (short)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Duties on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Truncation applies here too. A level computed as 4.999 by floating-point arithmetic stores
    /// 4, not 5, so a calculated level needs rounding before it is assigned.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Level(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Level is written as a bare int. Nothing here updates Exp, NeedExp or LevelProgress
            // along with it.
            PlayerDataWrap.classType.GetField("Level").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Level on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Exp is overwritten, not added to. Assigning 50 when Exp was 30 leaves 50, so granting
    /// experience takes a read, an addition and a write back.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Exp(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("Exp").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Exp on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// NeedExp accepts 0 and negative values as given. Nothing here keeps it greater than Exp or
    /// greater than zero.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_NeedExp(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("NeedExp").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index NeedExp on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Rank is assigned the truncated int directly. Assigning 7.0 and assigning 7.99 both store 7.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Rank(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("Rank").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rank on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Writing Service leaves ServiceCopyNum and ServiceCopyMax untouched. Each of the three has
    /// its own setter and field.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Service(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("Service").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Service on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// The Int32 range is the limit for this value. A value such as 3e9 is above 2147483647, and in
    /// C#'s default unchecked context the double-to-int conversion then gives an unspecified int
    /// instead of throwing, so the stored Gold is not what the script passed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Gold(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Gold takes any int, including negatives. A script passing 10.99 stores 10, because
            // the fraction is dropped, not rounded.
            PlayerDataWrap.classType.GetField("Gold").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Gold on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Gem and HaveGetGem are written by separate setters. Raising Gem changes neither HaveGetGem
    /// nor Gold.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Gem(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Gem follows the same truncation rule as Gold, so 0.5 stores 0.
            PlayerDataWrap.classType.GetField("Gem").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Gem on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Oil(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Oil is stored without reference to MaxOil, OilBackTime or OilFullTime; each is set
            // on its own.
            PlayerDataWrap.classType.GetField("Oil").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Oil on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Lowering MaxOil below the current Oil leaves Oil as it is. With Oil at 120, setting MaxOil
    /// to 100 reads back 120 and 100.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_MaxOil(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("MaxOil").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index MaxOil on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// CardNum is stored as given. Assigning -1 stores -1, and 1.5 stores 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_CardNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("CardNum").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CardNum on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// The Lua C API's luaL_checknumber also accepts a string that reads as a number. Assigning "3"
    /// from a script stores 3, while a table or a boolean fails the check.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_VipLevel(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("VipLevel").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index VipLevel on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// FightSum holds whatever int was last written. It is not recomputed from any other field on
    /// this side.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_FightSum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("FightSum").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index FightSum on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// LevelProgress is an int, so a fractional progress such as 0.75 truncates to 0, and 99.9
    /// stores 99.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_LevelProgress(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("LevelProgress").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LevelProgress on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_SpStarCount(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("SpStarCount").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index SpStarCount on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// HaveGetGem is stored as an int. A Lua boolean fails the number check, so scripts must assign
    /// a number such as 0 or 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_HaveGetGem(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("HaveGetGem").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index HaveGetGem on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_CopyType(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // CopyType is stored as whatever int the script passes. No set of allowed values is
            // checked here.
            PlayerDataWrap.classType.GetField("CopyType").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CopyType on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_GoldCopyMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // Setting a Max field does not clamp its paired Num field. For example, lowering
            // GoldCopyMax to 2 leaves GoldCopyNum at 5 if it was 5.
            PlayerDataWrap.classType.GetField("GoldCopyMax").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GoldCopyMax on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// A decrement from Lua, such as GoldCopyNum = GoldCopyNum - 1, runs the getter and then this
    /// setter. At 0 it stores -1, because nothing here stops at zero.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_GoldCopyNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("GoldCopyNum").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GoldCopyNum on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// ServiceCopyMax is written without looking at ServiceCopyNum. Raising it from 3 to 5 leaves
    /// the count where it was.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ServiceCopyMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("ServiceCopyMax").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ServiceCopyMax on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ServiceCopyNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("ServiceCopyNum").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ServiceCopyNum on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// EquipCopyNum is stored without reference to EquipCopyMax. An assignment of 9 with a maximum
    /// of 3 stores 9.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_EquipCopyNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("EquipCopyNum").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EquipCopyNum on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_EquipCopyMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("EquipCopyMax").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EquipCopyMax on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// SumMony takes any Int32 through the usual truncating conversion. 1000.5 stores 1000.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_SumMony(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("SumMony").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index SumMony on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ChatFreeNum(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // ChatFreeNum can go above ChatFreeNumMax or below zero through this setter.
            PlayerDataWrap.classType.GetField("ChatFreeNum").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChatFreeNum on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// Changing ChatFreeNumMax leaves ChatFreeNum unchanged. With ChatFreeNum at 5, setting the
    /// maximum to 3 reads back 5 and 3.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ChatFreeNumMax(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("ChatFreeNumMax").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChatFreeNumMax on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ChatCost(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // ChatCost is truncated like the other ints, so 2.7 stores 2.
            PlayerDataWrap.classType.GetField("ChatCost").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChatCost on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_GuideIndex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // GuideIndex and GuideClickIndex are set independently, and neither setter changes the
            // other.
            PlayerDataWrap.classType.GetField("GuideIndex").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GuideIndex on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// GuideClickIndex is a truncated int like the others. Assigning 2.5 stores 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_GuideClickIndex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("GuideClickIndex").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GuideClickIndex on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_DesignIndex(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // The same short rule as Duties applies: values outside -32768..32767 don't fit this
            // field.
            PlayerDataWrap.classType.GetField("DesignIndex").SetValue(obj, (short)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index DesignIndex on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// FightTimes accepts any int, including values that ChatFreeNum-style limits elsewhere would
    /// not allow. The setter checks only that argument 2 is a number.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_FightTimes(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("FightTimes").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index FightTimes on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// ChiefID is the only setter that reads a whole array from argument 2 and not a scalar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ChiefID(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // The array returned by CheckNumberArray<int> replaces the field's array as a whole.
            // This setter has no way to change a single element of the existing one.
            PlayerDataWrap.classType.GetField("ChiefID").SetValue(obj, ToLua.CheckNumberArray<int>(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ChiefID on a nil value");
        }
        return result;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_OilBackTime(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // OilBackTime and OilFullTime are plain ints here. Their units and their relation to
            // Oil are not checked.
            PlayerDataWrap.classType.GetField("OilBackTime").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index OilBackTime on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// OilFullTime is truncated like the other ints. A value of 12.6 is stored as 12.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_OilFullTime(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PlayerDataWrap.classType.GetField("OilFullTime").SetValue(obj, (int)LuaDLL.luaL_checknumber(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index OilFullTime on a nil value");
        }
        return result;
    }
    
    /// <summary>
    /// The new string replaces roleCreatTime entirely. The int fields OilBackTime and OilFullTime
    /// are not touched.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_roleCreatTime(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // roleCreatTime accepts any string. Nothing here parses it or checks its format.
            PlayerDataWrap.classType.GetField("roleCreatTime").SetValue(obj, ToLua.CheckString(L, 2));
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index roleCreatTime on a nil value");
        }
        return result;
    }
}
