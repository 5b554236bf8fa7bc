/*
 * Exposes a script type, looked up by name, to Lua as a class deriving from MonoBehaviour.
 * Register binds Lua names to static callbacks. Each callback reads its arguments from the Lua
 * stack, finds the matching field or method on classType by reflection, invokes it and returns how
 * many values it pushed back. Exceptions raised inside the try blocks are turned into Lua errors
 * through toluaL_exception.
 */
using System;
using System.Runtime.CompilerServices;

public class SlotCtrlWrap
{
	/// <summary>
	/// Every reflective lookup below goes through this type, which is resolved from the script
	/// assembly by its name rather than referenced at compile time.
	/// </summary>
	private static System.Type classType = Driver.Instance.AScript.GetType("SlotCtrl");

	public static void Register(LuaInterface.LuaState L)
	{
		// All RegFunction and RegVar calls must sit between BeginClass and EndClass so they attach
		// to this class.
		L.BeginClass(SlotCtrlWrap.classType, typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("InitData", new LuaInterface.LuaCSFunction(SlotCtrlWrap.InitData));
		L.RegFunction("SetAnimover", new LuaInterface.LuaCSFunction(SlotCtrlWrap.SetAnimover));
		L.RegFunction("BeginMove", new LuaInterface.LuaCSFunction(SlotCtrlWrap.BeginMove));
		L.RegFunction("ReleaseUI", new LuaInterface.LuaCSFunction(SlotCtrlWrap.ReleaseUI));
		// Lua calls to New always raise an error instead of creating an instance.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(SlotCtrlWrap._CreateSlotCtrl));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(SlotCtrlWrap.GetClassType));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(SlotCtrlWrap.Lua_Eq));
		// bNum is exposed as a property whose getter and setter reach the field by reflection on
		// each access.
		L.RegVar("bNum", new LuaInterface.LuaCSFunction(SlotCtrlWrap.get_bNum), new LuaInterface.LuaCSFunction(SlotCtrlWrap.set_bNum));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateSlotCtrl(IntPtr L)
	{
		LuaInterface.LuaDLL.tolua_error(L, "SlotCtrl class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, SlotCtrlWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_bNum(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			object value = obj;
			// The field value is converted to a double because Lua numbers are doubles; an int 7
			// is pushed as 7.0. A nil instance makes GetValue throw, and the catch reports the
			// nil-index message.
			object o = SlotCtrlWrap.classType.GetField("bNum").GetValue(value);
			LuaInterface.LuaDLL.lua_pushnumber(L, Convert.ToDouble(o));
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bNum on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_bNum(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			object value = obj;
			// luaL_checknumber raises a Lua error when argument 2 is not a number, and the int
			// cast truncates toward zero, so 3.9 is stored as 3.
			SlotCtrlWrap.classType.GetField("bNum").SetValue(value, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bNum on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int InitData(IntPtr L)
	{
		int result;
		try
		{
			// The single argument is the instance itself, as passed by a colon call.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			System.Reflection.MethodInfo method = SlotCtrlWrap.classType.GetMethod("InitData");
			method.Invoke(obj, null);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAnimover(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			System.Reflection.MethodInfo method = SlotCtrlWrap.classType.GetMethod("SetAnimover");
			// The Lua function is wrapped as a LuaFunction object, so the C# method can call back
			// into Lua later.
			LuaInterface.LuaFunction luaFunction = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			object[] args = new object[]
			{
				luaFunction
			};
			method.Invoke(obj, args);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BeginMove(IntPtr L)
	{
		int result;
		try
		{
			// Argument 2's Lua type selects between the string and int overloads. A numeric string
			// such as "5" reports LUA_TSTRING and takes the string overload.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (num == 2 && luaTypes == LuaInterface.LuaTypes.LUA_TSTRING)
			{
				object obj = LuaInterface.ToLua.CheckObject(L, 1);
				string text = LuaInterface.ToLua.CheckString(L, 2);
				System.Reflection.MethodInfo method = SlotCtrlWrap.classType.GetMethod("BeginMove", new Type[]
				{
					typeof(string)
				});
				object[] args = new object[]
				{
					text
				};
				method.Invoke(obj, args);
				result = 0;
			}
			else if (num == 2 && luaTypes == LuaInterface.LuaTypes.LUA_TNUMBER)
			{
				object obj = LuaInterface.ToLua.CheckObject(L, 1);
				// The number is cast to int, so 2.7 becomes 2 before the int overload is called.
				int num2 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				System.Reflection.MethodInfo method = SlotCtrlWrap.classType.GetMethod("BeginMove", new Type[]
				{
					typeof(int)
				});
				object[] args = new object[]
				{
					num2
				};
				method.Invoke(obj, args);
				result = 0;
			}
			else
			{
				// Any other argument count or type, for example a table or three arguments, ends
				// here as a Lua error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SlotCtrl.BeginMove");
			}
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ReleaseUI(IntPtr L)
	{
		int result;
		try
		{
			// The argument count is not checked, so extra Lua arguments are ignored.
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			System.Reflection.MethodInfo method = SlotCtrlWrap.classType.GetMethod("ReleaseUI");
			method.Invoke(obj, null);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// A value that is not a UnityEngine.Object fails this cast, and the catch reports the
			// exception to Lua.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool b = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		// This callback has no try block, so a wrong argument count or a failed cast is not routed
		// through toluaL_exception.
		LuaInterface.ToLua.CheckArgsCount(L, 2);
		UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
		UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
		// The comparison uses UnityEngine.Object's overloaded ==, so a destroyed object compares
		// equal to nil.
		bool b = x == y;
		LuaInterface.LuaDLL.lua_pushboolean(L, b);
		return 1;
	}
}
