/// <summary>
/// Exposes a C# component type to Lua through a tolua-style binding; the type is looked up by name
/// at runtime, not referenced at compile time. Register declares the class to the Lua state and
/// binds each Lua-visible name to one of the static callbacks below. The callbacks are six methods,
/// an equality operator, and a getter and setter for each of sixteen fields. Each callback reads
/// the target instance from stack slot 1 and reaches the real member by reflection on every call.
/// Each returns how many values it left on the Lua stack. Any exception is caught and handed to
/// toluaL_exception, so errors surface in Lua rather than escaping into native code.
/// </summary>
public class Item_ItemWrap
{
	/// <summary>
	/// Resolved once, when this class is first touched, using the string name passed to GetType.
	/// Every wrapper below calls GetMethod or GetField on it. If the lookup yields null, each of
	/// those calls throws NullReferenceException inside its try and becomes a Lua error rather than
	/// a crash.
	/// </summary>
	private static System.Type classType = Driver.Instance.AScript.GetType("Item_Item");

	public static void Register(LuaInterface.LuaState L)
	{
		// Registers classType with UnityEngine.MonoBehaviour given as its base type; the third
		// argument is null. Every RegFunction and RegVar up to EndClass attaches to this class, so
		// the bindings must stay between the Begin and End calls.
		L.BeginClass(classType, typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("InitUI", new LuaInterface.LuaCSFunction(Item_ItemWrap.InitUI));
		L.RegFunction("CheckUI", new LuaInterface.LuaCSFunction(Item_ItemWrap.CheckUI));
		L.RegFunction("InitUIByLua", new LuaInterface.LuaCSFunction(Item_ItemWrap.InitUIByLua));
		L.RegFunction("CheckOnPress", new LuaInterface.LuaCSFunction(Item_ItemWrap.CheckOnPress));
		L.RegFunction("SetIconActive", new LuaInterface.LuaCSFunction(Item_ItemWrap.SetIconActive));
		L.RegFunction("SetSelect", new LuaInterface.LuaCSFunction(Item_ItemWrap.SetSelect));
		// Lua's __eq metamethod is routed to op_Equality, which compares through
		// UnityEngine.Object rather than by raw reference.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(Item_ItemWrap.op_Equality));
		// __tostring reuses the shared ToLua helper instead of a wrapper of its own.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter under one Lua field name, so every exposed field
		// is both readable and writable from Lua. The getter and setter for a name must refer to
		// the same reflected field.
		L.RegVar("ItemData", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_ItemData), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_ItemData));
		L.RegVar("CurNum", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_CurNum), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_CurNum));
		L.RegVar("CurName", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_CurName), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_CurName));
		L.RegVar("NeedNum", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_NeedNum), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_NeedNum));
		L.RegVar("bShowEffect", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_bShowEffect), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_bShowEffect));
		L.RegVar("isOnlyShowICon", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_isOnlyShowICon), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_isOnlyShowICon));
		L.RegVar("isShowBookRes", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_isShowBookRes), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_isShowBookRes));
		L.RegVar("fScal", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_fScal), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_fScal));
		L.RegVar("LabelName", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_LabelName), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_LabelName));
		L.RegVar("DoubleHit", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_DoubleHit), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_DoubleHit));
		L.RegVar("LabelCount", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_LabelCount), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_LabelCount));
		L.RegVar("GridStar", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_GridStar), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_GridStar));
		L.RegVar("LabelAdd", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_LabelAdd), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_LabelAdd));
		L.RegVar("isOnPress", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_isOnPress), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_isOnPress));
		L.RegVar("PressObj", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_PressObj), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_PressObj));
		L.RegVar("PressDepth", new LuaInterface.LuaCSFunction(Item_ItemWrap.get_PressDepth), new LuaInterface.LuaCSFunction(Item_ItemWrap.set_PressDepth));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int InitUI(System.IntPtr L)
	{
		int result;
		try
		{
			// Requires exactly one argument, the instance itself, as in item:InitUI(). A call with
			// extra arguments is rejected before any reflection happens.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object item_Item = LuaInterface.ToLua.CheckObject(L, 1);
			// GetMethod with only a name searches public members. It throws
			// AmbiguousMatchException if the name is overloaded. It returns null if no public
			// method has that name, and the following Invoke then throws NullReferenceException;
			// either way the catch turns it into a Lua error.
			System.Reflection.MethodInfo method = classType.GetMethod("InitUI");
			// Passing null means a parameterless call. Reflection wraps any exception thrown by
			// the target method in a TargetInvocationException, and that wrapper is what reaches
			// the catch.
			method.Invoke(item_Item, null);
			// Nothing is pushed, so Lua receives no return values.
			result = 0;
		}
		catch (System.Exception e)
		{
			// The exception is converted to a Lua error, and the value toluaL_exception returns is
			// handed back as this callback's result.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckUI(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object item_Item = LuaInterface.ToLua.CheckObject(L, 1);
			// Same shape as InitUI: one argument, the method looked up by name each call, no
			// results pushed.
			System.Reflection.MethodInfo method = classType.GetMethod("CheckUI");
			method.Invoke(item_Item, null);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int InitUIByLua(System.IntPtr L)
	{
		int result;
		try
		{
			// Nine slots are expected: the instance in slot 1 and eight parameters in slots 2 to
			// 9, in the order the target method declares them.
			LuaInterface.ToLua.CheckArgsCount(L, 9);
			// luaL_checknumber yields a double, and the cast to int truncates toward zero: 3.9
			// becomes 3 and -2.5 becomes -2. The same truncation applies to slots 3 and 4.
			int id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int id2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int num1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// Narrowed from double to float, so Lua numbers with more precision than a float can
			// hold are rounded here.
			float fScal = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			// Slots 6 to 9 must be actual Lua booleans; luaL_checkboolean is a checking call, and
			// a number or nil in one of these slots fails the argument check.
			bool bShowEffect = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
			bool isOnlyShowIcon = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
			bool num2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
			bool num3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 9);
			// The instance is checked only after all eight parameters have been read. A bad
			// parameter therefore reports its own error even when slot 1 is also wrong.
			object item_Item = LuaInterface.ToLua.CheckObject(L, 1);
			// The values are boxed in slot order. Invoke binds them by position, so a reordering
			// on either side changes which parameter receives which value without any error if the
			// types still match.
			object[] args = new object[] { id, id2, num1, fScal, bShowEffect, isOnlyShowIcon, num2, num3 };
			System.Reflection.MethodInfo method = classType.GetMethod("InitUIByLua");
			object obj = method.Invoke(item_Item, args);
			// Whatever the method returns is pushed as one value. Invoke returns null for a void
			// method, so this wrapper always reports one result.
			LuaInterface.ToLua.Push(L, obj);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckOnPress(System.IntPtr L)
	{
		int result;
		try
		{
			// One argument, the instance; the result of the reflected call is not pushed.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object item_Item = LuaInterface.ToLua.CheckObject(L, 1);
			System.Reflection.MethodInfo method = classType.GetMethod("CheckOnPress");
			method.Invoke(item_Item, null);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetIconActive(System.IntPtr L)
	{
		int result;
		try
		{
			// Two slots are expected: the instance, then a Lua boolean that is passed as the
			// method's only argument.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			object item_Item = LuaInterface.ToLua.CheckObject(L, 1);
			bool active = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			object[] args = new object[] { active };
			System.Reflection.MethodInfo method = classType.GetMethod("SetIconActive");
			method.Invoke(item_Item, args);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSelect(System.IntPtr L)
	{
		int result;
		try
		{
			// Mirrors SetIconActive: the instance plus one boolean, with no result returned to
			// Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			object item_Item = LuaInterface.ToLua.CheckObject(L, 1);
			bool isActive = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			object[] args = new object[] { isActive };
			System.Reflection.MethodInfo method = classType.GetMethod("SetSelect");
			method.Invoke(item_Item, args);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so the casts below throw InvalidCastException for any
			// non-null value that is not a UnityEngine.Object. That exception becomes a Lua error,
			// so comparing an item with a plain table through == fails instead of returning false.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==. A destroyed Unity object therefore
			// compares equal to null, which a plain reference comparison would not do.
			bool b = lhs == rhs;
			// Exactly one boolean is pushed, matching the result count of 1.
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ItemData(System.IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read from slot 1, possibly
		// null, to toluaL_exception together with the message.
		object obj = null;
		int result;
		try
		{
			// ToObject does not validate the type. A wrong or missing instance surfaces later,
			// when GetValue throws TargetException for a null target or ArgumentException for an
			// object of another type.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// GetField with only a name finds public fields only. The cast requires the stored
			// value to be a UnityEngine.Object or null, otherwise it throws InvalidCastException.
			UnityEngine.Object obj2 = (UnityEngine.Object)classType.GetField("ItemData").GetValue(obj);
			LuaInterface.ToLua.Push(L, obj2);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemData on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CurNum(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Value-type fields come back boxed. Push then chooses how to represent the value in
			// Lua from its runtime type rather than from the field's declared type.
			object curNum = classType.GetField("CurNum").GetValue(obj);
			LuaInterface.ToLua.Push(L, curNum);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index CurNum on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CurName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// No cast is applied, so whatever object the field holds is pushed as is, including
			// null.
			object curName = classType.GetField("CurName").GetValue(obj);
			LuaInterface.ToLua.Push(L, curName);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index CurName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_NeedNum(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			object needNum = classType.GetField("NeedNum").GetValue(obj);
			LuaInterface.ToLua.Push(L, needNum);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index NeedNum on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_bShowEffect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			object bShowEffect = classType.GetField("bShowEffect").GetValue(obj);
			LuaInterface.ToLua.Push(L, bShowEffect);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bShowEffect on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isOnlyShowICon(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// The Lua-visible name and the reflected field name are the same string. Both must
			// keep the same spelling as the member in the target class, or the lookup fails.
			object isOnlyShowICon = classType.GetField("isOnlyShowICon").GetValue(obj);
			LuaInterface.ToLua.Push(L, isOnlyShowICon);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOnlyShowICon on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isShowBookRes(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			object isShowBookRes = classType.GetField("isShowBookRes").GetValue(obj);
			LuaInterface.ToLua.Push(L, isShowBookRes);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowBookRes on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_fScal(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			object fScal = classType.GetField("fScal").GetValue(obj);
			LuaInterface.ToLua.Push(L, fScal);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index fScal on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LabelName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Cast to UnityEngine.Object before pushing, as with the other object-typed getters,
			// so a value stored under a non-Unity type raises an InvalidCastException.
			UnityEngine.Object labelName = (UnityEngine.Object)classType.GetField("LabelName").GetValue(obj);
			LuaInterface.ToLua.Push(L, labelName);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index LabelName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_DoubleHit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// The matching setter accepts only a GameObject, but this getter needs nothing
			// narrower than UnityEngine.Object, which GameObject derives from.
			UnityEngine.Object doubleHit = (UnityEngine.Object)classType.GetField("DoubleHit").GetValue(obj);
			LuaInterface.ToLua.Push(L, doubleHit);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index DoubleHit on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LabelCount(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object labelCount = (UnityEngine.Object)classType.GetField("LabelCount").GetValue(obj);
			LuaInterface.ToLua.Push(L, labelCount);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index LabelCount on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GridStar(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object gridStar = (UnityEngine.Object)classType.GetField("GridStar").GetValue(obj);
			LuaInterface.ToLua.Push(L, gridStar);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index GridStar on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LabelAdd(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object labelAdd = (UnityEngine.Object)classType.GetField("LabelAdd").GetValue(obj);
			LuaInterface.ToLua.Push(L, labelAdd);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index LabelAdd on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isOnPress(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Read the same way as the other boolean fields: boxed, then pushed by runtime type.
			object isOnPress = classType.GetField("isOnPress").GetValue(obj);
			LuaInterface.ToLua.Push(L, isOnPress);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOnPress on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PressObj(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object pressObj = (UnityEngine.Object)classType.GetField("PressObj").GetValue(obj);
			LuaInterface.ToLua.Push(L, pressObj);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index PressObj on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PressDepth(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Read without conversion. Whatever numeric type the field has determines the value
			// Lua receives.
			object pressDepth = classType.GetField("PressDepth").GetValue(obj);
			LuaInterface.ToLua.Push(L, pressDepth);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index PressDepth on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ItemData(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Slot 2 accepts any object without a type argument. A mismatch with the field's
			// declared type is only detected by SetValue, as an ArgumentException.
			object itemData = LuaInterface.ToLua.CheckObject(L, 2);
			classType.GetField("ItemData").SetValue(obj, itemData);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemData on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CurNum(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Truncated like the InitUIByLua integers: assigning 7.8 from Lua stores 7. SetValue
			// then requires the field to accept a boxed int.
			int num1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			classType.GetField("CurNum").SetValue(obj, num1);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index CurNum on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CurName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// CheckString requires slot 2 to be usable as a string; a value that fails the check
			// raises a Lua error before the field is touched.
			string curName = LuaInterface.ToLua.CheckString(L, 2);
			classType.GetField("CurName").SetValue(obj, curName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index CurName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_NeedNum(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int num1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Same truncating conversion as CurNum. NeedNum and CurNum are written independently,
			// and nothing here relates their values.
			classType.GetField("NeedNum").SetValue(obj, num1);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index NeedNum on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_bShowEffect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Requires a real Lua boolean in slot 2, as in the method wrappers above.
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			classType.GetField("bShowEffect").SetValue(obj, flag);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bShowEffect on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isOnlyShowICon(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			classType.GetField("isOnlyShowICon").SetValue(obj, flag);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOnlyShowICon on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isShowBookRes(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			classType.GetField("isShowBookRes").SetValue(obj, flag);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowBookRes on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_fScal(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Kept as a double here; the conversion is left to Convert.ChangeType using the
			// field's declared type.
			double num1 = LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Reflection.FieldInfo field = classType.GetField("fScal");
			// ChangeType adapts to whatever the field actually is. For a float field, 1.5 is
			// stored as 1.5f. For an integer field, Convert rounds half to even, so 2.5 stores 2
			// and 3.5 stores 4, unlike the truncating casts in set_CurNum and set_NeedNum. An
			// out-of-range value raises an OverflowException.
			field.SetValue(obj, System.Convert.ChangeType(num1, field.FieldType));
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index fScal on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_LabelName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// CheckObject with a type validates slot 2 before the cast, so only UnityEngine.Object
			// values or nil get through.
			UnityEngine.Object labelName = (UnityEngine.Object)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Object));
			classType.GetField("LabelName").SetValue(obj, labelName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index LabelName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_DoubleHit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// This setter requires a GameObject specifically, which is narrower than what
			// get_DoubleHit casts to. A value of a different component type is rejected here even
			// though the getter could return it.
			UnityEngine.GameObject doubleHit = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			classType.GetField("DoubleHit").SetValue(obj, doubleHit);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index DoubleHit on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_LabelCount(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Same GameObject requirement as DoubleHit, checked on the Lua side before the field
			// is written.
			UnityEngine.GameObject labelCount = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			classType.GetField("LabelCount").SetValue(obj, labelCount);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index LabelCount on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_GridStar(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject gridStar = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			classType.GetField("GridStar").SetValue(obj, gridStar);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index GridStar on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_LabelAdd(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject labelAdd = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			classType.GetField("LabelAdd").SetValue(obj, labelAdd);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index LabelAdd on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isOnPress(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Writes the boolean field directly. No method on the instance is invoked, so anything
			// the component derives from isOnPress is not recomputed by this call.
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			classType.GetField("isOnPress").SetValue(obj, flag);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOnPress on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_PressObj(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Requires a GameObject, like the other object-typed setters except LabelName and
			// ItemData.
			UnityEngine.GameObject pressObj = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			classType.GetField("PressObj").SetValue(obj, pressObj);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index PressObj on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_PressDepth(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Converted through ChangeType like fScal. If the field is an int, 7.6 from Lua stores
			// 8, where a cast would have stored 7.
			double num1 = LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Reflection.FieldInfo field = classType.GetField("PressDepth");
			// The FieldInfo is fetched once into a local so that both the conversion target type
			// and the write use the same field.
			field.SetValue(obj, System.Convert.ChangeType(num1, field.FieldType));
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index PressDepth on a nil value");
		}
		return result;
	}
}
