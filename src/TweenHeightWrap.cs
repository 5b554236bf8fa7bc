/// <summary>
/// Exposes TweenHeight to Lua: Register declares the class with UITweener as its base and binds
/// each Lua-visible name to a static callback in this class. Every callback receives the raw Lua
/// state pointer and reads its arguments by stack index, with the receiver at index 1. It then
/// calls the matching TweenHeight member, pushes any result and returns how many values it pushed.
/// No exception leaves a callback; each catch hands it to toluaL_exception and returns that call's
/// result.
/// </summary>
public class TweenHeightWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming UITweener as the base links this class table to the one registered for UITweener,
		// so base members stay reachable from Lua.
		L.BeginClass(typeof(TweenHeight), typeof(UITweener), null);
		L.RegFunction("Begin", new LuaInterface.LuaCSFunction(TweenHeightWrap.Begin));
		L.RegFunction("SetStartToCurrentValue", new LuaInterface.LuaCSFunction(TweenHeightWrap.SetStartToCurrentValue));
		L.RegFunction("SetEndToCurrentValue", new LuaInterface.LuaCSFunction(TweenHeightWrap.SetEndToCurrentValue));
		// Lua == on two of these objects goes through op_Equality, so comparison follows Unity
		// object equality rather than userdata identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(TweenHeightWrap.op_Equality));
		// The shared ToLua helper serves __tostring; this class has no wrapper of its own for it.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so both Lua reads and Lua assignments of the
		// field pass through these callbacks.
		L.RegVar("from", new LuaInterface.LuaCSFunction(TweenHeightWrap.get_from), new LuaInterface.LuaCSFunction(TweenHeightWrap.set_from));
		L.RegVar("to", new LuaInterface.LuaCSFunction(TweenHeightWrap.get_to), new LuaInterface.LuaCSFunction(TweenHeightWrap.set_to));
		L.RegVar("updateTable", new LuaInterface.LuaCSFunction(TweenHeightWrap.get_updateTable), new LuaInterface.LuaCSFunction(TweenHeightWrap.set_updateTable));
		// The null setter leaves cachedWidget readable but not assignable from Lua.
		L.RegVar("cachedWidget", new LuaInterface.LuaCSFunction(TweenHeightWrap.get_cachedWidget), null);
		L.RegVar("value", new LuaInterface.LuaCSFunction(TweenHeightWrap.get_value), new LuaInterface.LuaCSFunction(TweenHeightWrap.set_value));
		L.EndClass();
	}

	/// <summary>
	/// Lua form is Begin(widget, number, number) and it returns the new tween; CheckArgsCount
	/// demands exactly three arguments and CheckObject rejects a first argument that is not a
	/// UIWidget.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Begin(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UIWidget arg = (UIWidget)LuaInterface.ToLua.CheckObject<UIWidget>(L, 1);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The Lua number arrives as a double and the cast truncates toward zero, so 120.7
			// becomes 120 and -0.5 becomes 0.
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			TweenHeight o = TweenHeight.Begin(arg, arg2, arg3);
			// The cast picks the Push overload for Unity objects; one value goes on the stack,
			// hence the count of 1.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			// Converts the managed exception into a Lua error instead of letting it cross the
			// native boundary.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetStartToCurrentValue(System.IntPtr L)
	{
		int result;
		try
		{
			// Only the receiver is expected, so a call written tween:SetStartToCurrentValue()
			// passes exactly one argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			TweenHeight tweenHeight = (TweenHeight)LuaInterface.ToLua.CheckObject<TweenHeight>(L, 1);
			tweenHeight.SetStartToCurrentValue();
			// Nothing was pushed, so Lua sees no return value.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetEndToCurrentValue(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			TweenHeight tweenHeight = (TweenHeight)LuaInterface.ToLua.CheckObject<TweenHeight>(L, 1);
			tweenHeight.SetEndToCurrentValue();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check; an argument that is not a UnityEngine.Object makes this
			// cast throw, and the catch reports it.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == applies, so two nils compare equal and a destroyed object
			// compares equal to nil.
			bool b = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_from(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// Getters neither count arguments nor check the receiver's type; a nil receiver
			// reaches the field access as null and throws there, and a receiver of another type
			// fails the cast.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			int from = tweenHeight.from;
			// The int field is pushed as a Lua integer, with no float conversion.
			LuaInterface.LuaDLL.lua_pushinteger(L, from);
			result = 1;
		}
		catch (System.Exception e)
		{
			// obj is declared before the try so it still holds the receiver here; passing it with
			// a message naming the field lets the error describe a nil receiver.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index from on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_to(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			int to = tweenHeight.to;
			LuaInterface.LuaDLL.lua_pushinteger(L, to);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index to on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_updateTable(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			bool updateTable = tweenHeight.updateTable;
			LuaInterface.LuaDLL.lua_pushboolean(L, updateTable);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index updateTable on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_cachedWidget(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			UIWidget uIWidget = (UIWidget)tweenHeight.cachedWidget;
			// The Unity-object Push overload is used for the widget, matching Begin.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)uIWidget);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index cachedWidget on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_value(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			int value = tweenHeight.value;
			LuaInterface.LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index value on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_from(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			// Argument 2 is the assigned value because index 1 holds the receiver; non-numbers
			// raise an error, and the cast truncates, so 2.9 stores 2 and -2.9 stores -2.
			int from = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			tweenHeight.from = from;
			// Setters push nothing and return 0.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index from on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_to(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			int to = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			tweenHeight.to = to;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index to on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_updateTable(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			bool updateTable = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			tweenHeight.updateTable = updateTable;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index updateTable on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_value(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TweenHeight tweenHeight = (TweenHeight)obj;
			// Same truncation as the other int setters: assigning 45.9 stores 45.
			int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			tweenHeight.value = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index value on a nil value");
		}
		return result;
	}
}
