/*
 * Exposes static members of Util_Lua to Lua scripts through tolua, under the class name Util.
 * Register builds the class table, and each private callback becomes one Lua function. Most
 * callbacks check the argument count, read arguments by position from the Lua stack, convert Lua
 * numbers to int or float, call the matching Util_Lua method and push at most one result. Each
 * callback returns how many values it pushed. Any .NET exception on the way becomes a Lua error
 * through toluaL_exception, and isApplePlatform is exposed as a read-only property that is read
 * again on every access.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Has no fields and keeps no state of its own; Register is its only public entry point, and every
/// other member is a callback installed by Register.
/// </summary>
public class Util_LuaWrap
{
	/// <summary>
	/// Must run on a LuaState before any script touches Util. Every RegFunction and RegVar between
	/// BeginClass and EndClass attaches to the same class table, so EndClass has to come after the
	/// last registration.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Lua sees the table as Util, not Util_Lua, so a script calls Util.LuaPath(p) or
		// Util.New().
		L.BeginClass(typeof(Util_Lua), typeof(object), "Util");
		L.RegFunction("LuaPath", new LuaCSFunction(Util_LuaWrap.LuaPath));
		L.RegFunction("RequestDataByLua", new LuaCSFunction(Util_LuaWrap.RequestDataByLua));
		L.RegFunction("GetVipPackItem", new LuaCSFunction(Util_LuaWrap.GetVipPackItem));
		L.RegFunction("OpenMovieByLua", new LuaCSFunction(Util_LuaWrap.OpenMovieByLua));
		L.RegFunction("CheckNoticeMenuByLua", new LuaCSFunction(Util_LuaWrap.CheckNoticeMenuByLua));
		L.RegFunction("ShowTipsByLua", new LuaCSFunction(Util_LuaWrap.ShowTipsByLua));
		L.RegFunction("SaveNoticeDataByLua", new LuaCSFunction(Util_LuaWrap.SaveNoticeDataByLua));
		L.RegFunction("PluginsLoadByLua", new LuaCSFunction(Util_LuaWrap.PluginsLoadByLua));
		L.RegFunction("GetBaseDataByID", new LuaCSFunction(Util_LuaWrap.GetBaseDataByID));
		L.RegFunction("GetItemByLua", new LuaCSFunction(Util_LuaWrap.GetItemByLua));
		L.RegFunction("GetPlayerData", new LuaCSFunction(Util_LuaWrap.GetPlayerData));
		L.RegFunction("GetPlayerBPayFirst", new LuaCSFunction(Util_LuaWrap.GetPlayerBPayFirst));
		L.RegFunction("GetPlayerIsPayFirst", new LuaCSFunction(Util_LuaWrap.GetPlayerIsPayFirst));
		L.RegFunction("GetVersion", new LuaCSFunction(Util_LuaWrap.GetVersion));
		L.RegFunction("RegisterMessageID", new LuaCSFunction(Util_LuaWrap.RegisterMessageID));
		L.RegFunction("CreatTipsByLua", new LuaCSFunction(Util_LuaWrap.CreatTipsByLua));
		L.RegFunction("ClearTipsByLua", new LuaCSFunction(Util_LuaWrap.ClearTipsByLua));
		L.RegFunction("ShowTopInfoByLua", new LuaCSFunction(Util_LuaWrap.ShowTopInfoByLua));
		L.RegFunction("AddNPCAinmByLua", new LuaCSFunction(Util_LuaWrap.AddNPCAinmByLua));
		L.RegFunction("LoadLuckRound", new LuaCSFunction(Util_LuaWrap.LoadLuckRound));
		L.RegFunction("EffectGoldFall", new LuaCSFunction(Util_LuaWrap.EffectGoldFall));
		L.RegFunction("EffectGemFall", new LuaCSFunction(Util_LuaWrap.EffectGemFall));
		L.RegFunction("AddEffectToPanelByLua", new LuaCSFunction(Util_LuaWrap.AddEffectToPanelByLua));
		L.RegFunction("ShowGetItemWin", new LuaCSFunction(Util_LuaWrap.ShowGetItemWin));
		L.RegFunction("ShowBookResult", new LuaCSFunction(Util_LuaWrap.ShowBookResult));
		L.RegFunction("ShowRobBuyByLua", new LuaCSFunction(Util_LuaWrap.ShowRobBuyByLua));
		L.RegFunction("ShowPackContentByLua", new LuaCSFunction(Util_LuaWrap.ShowPackContentByLua));
		L.RegFunction("ClearBookResultByLua", new LuaCSFunction(Util_LuaWrap.ClearBookResultByLua));
		L.RegFunction("HideMenuByLua", new LuaCSFunction(Util_LuaWrap.HideMenuByLua));
		L.RegFunction("LoadingPlaySoundUIByLua", new LuaCSFunction(Util_LuaWrap.LoadingPlaySoundUIByLua));
		L.RegFunction("GetProgressStrByLua", new LuaCSFunction(Util_LuaWrap.GetProgressStrByLua));
		L.RegFunction("LoadSourceDofunc", new LuaCSFunction(Util_LuaWrap.LoadSourceDofunc));
		L.RegFunction("LoadOtherSourceDofunc", new LuaCSFunction(Util_LuaWrap.LoadOtherSourceDofunc));
		L.RegFunction("LoadUIAtlat", new LuaCSFunction(Util_LuaWrap.LoadUIAtlat));
		L.RegFunction("GetUIObj", new LuaCSFunction(Util_LuaWrap.GetUIObj));
		L.RegFunction("ReleaseUnUseUIToLua", new LuaCSFunction(Util_LuaWrap.ReleaseUnUseUIToLua));
		L.RegFunction("GetCurrentLuaUI", new LuaCSFunction(Util_LuaWrap.GetCurrentLuaUI));
		L.RegFunction("SetEffectData", new LuaCSFunction(Util_LuaWrap.SetEffectData));
		L.RegFunction("CreatLightningEffect", new LuaCSFunction(Util_LuaWrap.CreatLightningEffect));
		L.RegFunction("isModelOpen", new LuaCSFunction(Util_LuaWrap.isModelOpen));
		L.RegFunction("ToDoSomethingByLua", new LuaCSFunction(Util_LuaWrap.ToDoSomethingByLua));
		L.RegFunction("Log", new LuaCSFunction(Util_LuaWrap.Log));
		L.RegFunction("LogWarning", new LuaCSFunction(Util_LuaWrap.LogWarning));
		L.RegFunction("LogError", new LuaCSFunction(Util_LuaWrap.LogError));
		L.RegFunction("CheckEnvironment", new LuaCSFunction(Util_LuaWrap.CheckEnvironment));
		// New is the Lua-side constructor and accepts only a call with no arguments; see
		// _CreateUtil_Lua.
		L.RegFunction("New", new LuaCSFunction(Util_LuaWrap._CreateUtil_Lua));
		// Makes tostring() on a Util instance return the .NET ToString text.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegFunction("ShareByLua", new LuaCSFunction(Util_LuaWrap.ShareByLua));
		// Only a getter is given and the setter is null, so isApplePlatform can be read from Lua
		// but not assigned.
		L.RegVar("isApplePlatform", new LuaCSFunction(Util_LuaWrap.get_isApplePlatform), null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code, which
	/// ahead-of-time compiled platforms require for delegates handed to native code. The int return
	/// value is the number of results left on the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUtil_Lua(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only a call with no arguments builds an object; Util.New(x) with any argument
			// reaches luaL_throw instead and raises a Lua error.
			if (num == 0)
			{
				Util_Lua o = new Util_Lua();
				// Pushes the new instance as one userdata result.
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Util_Lua.New");
			}
		}
		catch (Exception ex)
		{
			// Converts the .NET exception into a Lua error so it does not unwind through the
			// native Lua call. The same catch ends every callback below.
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaPath(IntPtr L)
	{
		int result;
		try
		{
			// Rejects any argument count other than one before the string is read from stack index
			// 1, since Lua stack indices start at 1.
			ToLua.CheckArgsCount(L, 1);
			string path = ToLua.CheckString(L, 1);
			string s = Util_Lua.LuaPath(path);
			// The path comes back as a plain Lua string, not as a wrapped object.
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestDataByLua(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The fifth and sixth values are chosen by argument count. With four arguments they
			// default to 207 and 0, so Util.RequestDataByLua(1, 2, 3, 4) becomes
			// Util_Lua.RequestDataByLua(1, 2, 3, 4, 207, 0).
			if (num == 4)
			{
				// luaL_checknumber yields a double, and the int cast drops the fraction toward
				// zero, so 2.9 arrives as 2 and -2.9 as -2.
				int d = (int)LuaDLL.luaL_checknumber(L, 1);
				int a = (int)LuaDLL.luaL_checknumber(L, 2);
				int b = (int)LuaDLL.luaL_checknumber(L, 3);
				int c = (int)LuaDLL.luaL_checknumber(L, 4);
				Util_Lua.RequestDataByLua(d, a, b, c, 207, 0);
				result = 0;
			}
			else if (num == 5)
			{
				// With five arguments, only the sixth value defaults to 0.
				int d2 = (int)LuaDLL.luaL_checknumber(L, 1);
				int a2 = (int)LuaDLL.luaL_checknumber(L, 2);
				int b2 = (int)LuaDLL.luaL_checknumber(L, 3);
				int c2 = (int)LuaDLL.luaL_checknumber(L, 4);
				int a3 = (int)LuaDLL.luaL_checknumber(L, 5);
				Util_Lua.RequestDataByLua(d2, a2, b2, c2, a3, 0);
				result = 0;
			}
			else if (num == 6)
			{
				// With six arguments, every value is passed through unchanged.
				int d3 = (int)LuaDLL.luaL_checknumber(L, 1);
				int a4 = (int)LuaDLL.luaL_checknumber(L, 2);
				int b3 = (int)LuaDLL.luaL_checknumber(L, 3);
				int c3 = (int)LuaDLL.luaL_checknumber(L, 4);
				int a5 = (int)LuaDLL.luaL_checknumber(L, 5);
				int b4 = (int)LuaDLL.luaL_checknumber(L, 6);
				Util_Lua.RequestDataByLua(d3, a4, b3, c3, a5, b4);
				result = 0;
			}
			else
			{
				// Any other count, from zero to three or more than six, raises a Lua error instead
				// of calling through.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: Util_Lua.RequestDataByLua");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShareByLua(IntPtr L)
	{
		int result;
		try
		{
			// Needs exactly four arguments in the order number, string, string, string. No value
			// is returned to Lua.
			ToLua.CheckArgsCount(L, 4);
			int type = (int)LuaDLL.luaL_checknumber(L, 1);
			string luaTxt = ToLua.CheckString(L, 2);
			string jpeg = ToLua.CheckString(L, 3);
			string text = ToLua.CheckString(L, 4);
			Util_Lua.ShareByLua(type, luaTxt, jpeg, text);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetVipPackItem(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int vipLv = (int)LuaDLL.luaL_checknumber(L, 1);
			// The result is held as object, so ToLua.Push chooses the Lua representation from its
			// runtime type. The other callbacks that push an object work the same way.
			object vipPackItem = Util_Lua.GetVipPackItem(vipLv);
			ToLua.Push(L, vipPackItem);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OpenMovieByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes two numbers and then a string. Both numbers are truncated to int.
			ToLua.CheckArgsCount(L, 3);
			int l = (int)LuaDLL.luaL_checknumber(L, 1);
			int height = (int)LuaDLL.luaL_checknumber(L, 2);
			string value = ToLua.CheckString(L, 3);
			Util_Lua.OpenMovieByLua(l, height, value);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckNoticeMenuByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes two numbers, both truncated to int, and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 2);
			int type = (int)LuaDLL.luaL_checknumber(L, 1);
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			Util_Lua.CheckNoticeMenuByLua(type, value);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowTipsByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single string and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			string tipsStr = ToLua.CheckString(L, 1);
			Util_Lua.ShowTipsByLua(tipsStr);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SaveNoticeDataByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single number, truncated to int, and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			int type = (int)LuaDLL.luaL_checknumber(L, 1);
			Util_Lua.SaveNoticeDataByLua(type);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PluginsLoadByLua(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Reads argument 1 as a Lua boolean through luaL_checkboolean, not as a number.
			bool enable = LuaDLL.luaL_checkboolean(L, 1);
			Util_Lua.PluginsLoadByLua(enable);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBaseDataByID(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single id and returns one value.
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			object baseDataByID = Util_Lua.GetBaseDataByID(id);
			ToLua.Push(L, baseDataByID);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetItemByLua(IntPtr L)
	{
		int result;
		try
		{
			// Has the same shape as GetBaseDataByID but forwards to a different Util_Lua method.
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			object itemByLua = Util_Lua.GetItemByLua(id);
			ToLua.Push(L, itemByLua);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlayerData(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments, and an extra argument from Lua is rejected by CheckArgsCount.
			ToLua.CheckArgsCount(L, 0);
			object playerData = Util_Lua.GetPlayerData();
			ToLua.Push(L, playerData);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlayerBPayFirst(IntPtr L)
	{
		int result;
		try
		{
			// GetPlayerBPayFirst and GetPlayerIsPayFirst are registered separately, and each
			// forwards to its own Util_Lua method.
			ToLua.CheckArgsCount(L, 0);
			object playerBPayFirst = Util_Lua.GetPlayerBPayFirst();
			ToLua.Push(L, playerBPayFirst);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlayerIsPayFirst(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			object playerBPayFirst = Util_Lua.GetPlayerIsPayFirst();
			ToLua.Push(L, playerBPayFirst);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetVersion(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and pushes whatever Util_Lua.GetVersion yields as one value.
			ToLua.CheckArgsCount(L, 0);
			object version = Util_Lua.GetVersion();
			ToLua.Push(L, version);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegisterMessageID(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single number, truncated to int, and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			int nID = (int)LuaDLL.luaL_checknumber(L, 1);
			Util_Lua.RegisterMessageID(nID);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreatTipsByLua(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				ToLua.CheckArgsCount(L, 1);
				IntPtr intPtr = ToLua.CheckIntPtr(L, 1);
			}
			else if (num == 2)
			{
				// With two arguments, the first must be a GameObject and the second a Lua
				// function, and both are handed to Util_Lua.CreatTipsByLua.
				ToLua.CheckArgsCount(L, 2);
				GameObject parentGame = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
				LuaFunction func = ToLua.CheckLuaFunction(L, 2);
				Util_Lua.CreatTipsByLua(parentGame, func);
			}
			// This callback pushes nothing, so Lua callers receive no value.
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearTipsByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns nothing.
			ToLua.CheckArgsCount(L, 0);
			Util_Lua.ClearTipsByLua();
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowTopInfoByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns nothing.
			ToLua.CheckArgsCount(L, 0);
			Util_Lua.ShowTopInfoByLua();
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddNPCAinmByLua(IntPtr L)
	{
		int result;
		try
		{
			// Needs number, number and GameObject, in that order.
			ToLua.CheckArgsCount(L, 3);
			int suitID = (int)LuaDLL.luaL_checknumber(L, 1);
			int pauseFrame = (int)LuaDLL.luaL_checknumber(L, 2);
			// CheckObject checks argument 3 against GameObject before the cast, so a value of the
			// wrong type fails in that check and is turned into a Lua error by the catch.
			GameObject player = (GameObject)ToLua.CheckObject(L, 3, typeof(GameObject));
			Util_Lua.AddNPCAinmByLua(suitID, pauseFrame, player);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadLuckRound(IntPtr L)
	{
		int result;
		try
		{
			// Needs string, string, number and GameObject, in that order. The number is truncated
			// to int.
			ToLua.CheckArgsCount(L, 4);
			string name = ToLua.CheckString(L, 1);
			string uiProPath = ToLua.CheckString(L, 2);
			int num = (int)LuaDLL.luaL_checknumber(L, 3);
			GameObject effectGame = (GameObject)ToLua.CheckObject(L, 4, typeof(GameObject));
			Util_Lua.LoadLuckRound(name, uiProPath, num, effectGame);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EffectGoldFall(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns nothing.
			ToLua.CheckArgsCount(L, 0);
			Util_Lua.EffectGoldFall();
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EffectGemFall(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns nothing.
			ToLua.CheckArgsCount(L, 0);
			Util_Lua.EffectGemFall();
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddEffectToPanelByLua(IntPtr L)
	{
		int result;
		try
		{
			// Needs six arguments: a path, a parent GameObject, and then four numbers.
			ToLua.CheckArgsCount(L, 6);
			string path = ToLua.CheckString(L, 1);
			GameObject parent = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			int depth = (int)LuaDLL.luaL_checknumber(L, 3);
			int slot_id = (int)LuaDLL.luaL_checknumber(L, 4);
			// Scale and duration are narrowed from double to float, so very precise Lua values
			// lose digits. Depth and slot_id are truncated to int.
			float iScale = (float)LuaDLL.luaL_checknumber(L, 5);
			float duration = (float)LuaDLL.luaL_checknumber(L, 6);
			// Returns one value to Lua, so a script can keep hold of what Util_Lua hands back.
			object o = Util_Lua.AddEffectToPanelByLua(path, parent, depth, slot_id, iScale, duration);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowGetItemWin(IntPtr L)
	{
		int result;
		try
		{
			// Takes an item id and a count, both truncated to int.
			ToLua.CheckArgsCount(L, 2);
			int itemID = (int)LuaDLL.luaL_checknumber(L, 1);
			int itemNum = (int)LuaDLL.luaL_checknumber(L, 2);
			Util_Lua.ShowGetItemWin(itemID, itemNum);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowBookResult(IntPtr L)
	{
		int result;
		try
		{
			// Takes a number and then a string, and returns nothing.
			ToLua.CheckArgsCount(L, 2);
			int d = (int)LuaDLL.luaL_checknumber(L, 1);
			string idStr = ToLua.CheckString(L, 2);
			Util_Lua.ShowBookResult(d, idStr);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowRobBuyByLua(IntPtr L)
	{
		int result;
		try
		{
			// All eight arguments are required and positional. Because all of them are numbers, a
			// swapped pair passes every check unnoticed, so callers must keep this exact order.
			ToLua.CheckArgsCount(L, 8);
			int nID = (int)LuaDLL.luaL_checknumber(L, 1);
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			int num2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int needMoney = (int)LuaDLL.luaL_checknumber(L, 4);
			int type = (int)LuaDLL.luaL_checknumber(L, 5);
			int type2 = (int)LuaDLL.luaL_checknumber(L, 6);
			int itemID = (int)LuaDLL.luaL_checknumber(L, 7);
			int itemNum = (int)LuaDLL.luaL_checknumber(L, 8);
			Util_Lua.ShowRobBuyByLua(nID, num, num2, needMoney, type, type2, itemID, itemNum);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowPackContentByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes a parent GameObject and then a number.
			ToLua.CheckArgsCount(L, 2);
			GameObject parentGo = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
			int typeID = (int)LuaDLL.luaL_checknumber(L, 2);
			Util_Lua.ShowPackContentByLua(parentGo, typeID);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearBookResultByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns nothing.
			ToLua.CheckArgsCount(L, 0);
			Util_Lua.ClearBookResultByLua();
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HideMenuByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns nothing.
			ToLua.CheckArgsCount(L, 0);
			Util_Lua.HideMenuByLua();
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadingPlaySoundUIByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single number, truncated to int.
			ToLua.CheckArgsCount(L, 1);
			int track = (int)LuaDLL.luaL_checknumber(L, 1);
			Util_Lua.LoadingPlaySoundUIByLua(track);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetProgressStrByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single number and returns one value built by Util_Lua.
			ToLua.CheckArgsCount(L, 1);
			int slot_id = (int)LuaDLL.luaL_checknumber(L, 1);
			object progressStrByLua = Util_Lua.GetProgressStrByLua(slot_id);
			ToLua.Push(L, progressStrByLua);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadSourceDofunc(IntPtr L)
	{
		int result;
		try
		{
			// The second argument must be a Lua function. It reaches Util_Lua as a LuaFunction
			// reference, and when it is invoked is decided there.
			ToLua.CheckArgsCount(L, 2);
			string assetStr = ToLua.CheckString(L, 1);
			LuaFunction evt = ToLua.CheckLuaFunction(L, 2);
			Util_Lua.LoadSourceDofunc(assetStr, evt);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadOtherSourceDofunc(IntPtr L)
	{
		int result;
		try
		{
			// Has the same shape as LoadSourceDofunc, a string and a Lua function, but forwards to
			// a different Util_Lua method.
			ToLua.CheckArgsCount(L, 2);
			string assetStr = ToLua.CheckString(L, 1);
			LuaFunction evt = ToLua.CheckLuaFunction(L, 2);
			Util_Lua.LoadOtherSourceDofunc(assetStr, evt);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadUIAtlat(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single name and returns one value.
			ToLua.CheckArgsCount(L, 1);
			string atlatName = ToLua.CheckString(L, 1);
			object o = Util_Lua.LoadUIAtlat(atlatName);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUIObj(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single name and returns one value.
			ToLua.CheckArgsCount(L, 1);
			string strName = ToLua.CheckString(L, 1);
			object uIObj = Util_Lua.GetUIObj(strName);
			ToLua.Push(L, uIObj);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReleaseUnUseUIToLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single path and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			string resPath = ToLua.CheckString(L, 1);
			Util_Lua.ReleaseUnUseUIToLua(resPath);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCurrentLuaUI(IntPtr L)
	{
		int result;
		try
		{
			// Despite its name, this callback pushes nothing and Lua callers receive no value; the
			// two strings are only passed on.
			ToLua.CheckArgsCount(L, 2);
			string n = ToLua.CheckString(L, 1);
			string p = ToLua.CheckString(L, 2);
			Util_Lua.GetCurrentLuaUI(n, p);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetEffectData(IntPtr L)
	{
		int result;
		try
		{
			// Needs two GameObjects followed by four numbers.
			ToLua.CheckArgsCount(L, 6);
			GameObject obj = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
			GameObject parent = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			int depth = (int)LuaDLL.luaL_checknumber(L, 3);
			int matType = (int)LuaDLL.luaL_checknumber(L, 4);
			float scaleV = (float)LuaDLL.luaL_checknumber(L, 5);
			// bJfurl is read as a number, not a boolean, so passing true from Lua fails in
			// luaL_checknumber.
			int bJfurl = (int)LuaDLL.luaL_checknumber(L, 6);
			Util_Lua.SetEffectData(obj, parent, depth, matType, scaleV, bJfurl);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreatLightningEffect(IntPtr L)
	{
		int result;
		try
		{
			// Needs two GameObjects followed by two numbers, and returns nothing.
			ToLua.CheckArgsCount(L, 4);
			GameObject go = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
			GameObject parent = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			int depth = (int)LuaDLL.luaL_checknumber(L, 3);
			int matType = (int)LuaDLL.luaL_checknumber(L, 4);
			Util_Lua.CreatLightningEffect(go, parent, depth, matType);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isModelOpen(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single number and returns one value.
			ToLua.CheckArgsCount(L, 1);
			int type = (int)LuaDLL.luaL_checknumber(L, 1);
			object o = Util_Lua.isModelOpen(type);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToDoSomethingByLua(IntPtr L)
	{
		int result;
		try
		{
			// Takes a single number, truncated to int, and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			int iStyleID = (int)LuaDLL.luaL_checknumber(L, 1);
			Util_Lua.ToDoSomethingByLua(iStyleID);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Log(IntPtr L)
	{
		int result;
		try
		{
			// Log, LogWarning and LogError each take exactly one string and forward it to the
			// Util_Lua method of the same name.
			ToLua.CheckArgsCount(L, 1);
			string str = ToLua.CheckString(L, 1);
			Util_Lua.Log(str);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LogWarning(IntPtr L)
	{
		int result;
		try
		{
			// Takes exactly one string and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			string str = ToLua.CheckString(L, 1);
			Util_Lua.LogWarning(str);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LogError(IntPtr L)
	{
		int result;
		try
		{
			// Takes exactly one string and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			string str = ToLua.CheckString(L, 1);
			Util_Lua.LogError(str);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckEnvironment(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// The result is typed bool, so it is pushed directly as a Lua boolean rather than
			// through ToLua.Push.
			bool b = Util_Lua.CheckEnvironment();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isApplePlatform(IntPtr L)
	{
		int result;
		try
		{
			// Reads no arguments and does no count check. The static property is read on every
			// access, so a change on the C# side shows up in the next read from Lua.
			LuaDLL.lua_pushboolean(L, Util_Lua.isApplePlatform);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, null);
		}
		return result;
	}
}
