/// <summary>
/// Exposes a scripted UI component to Lua through the ToLua runtime, using reflection because the
/// C# type is looked up by name at run time rather than referenced directly. Register publishes one
/// Lua class with two methods, equality and tostring metamethods, and field accessors. Each
/// callback reads its receiver and arguments from the Lua stack, uses the cached classType to call
/// a method or read and write a public field, and pushes any result. Every failure is caught and
/// handed to toluaL_exception so it surfaces as a Lua error instead of escaping into native code.
/// </summary>
public class UI_ItemTipsWrap
{
	#region Register LuaBinder
	/// <summary>
	/// Must be called between the Lua state's module setup calls; classType has to be resolved
	/// before this runs, since BeginClass keys the Lua class on it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Declares MonoBehaviour as the base class, so Lua code can also use the members that
		// ToLua exposes for MonoBehaviour on these objects.
		L.BeginClass (classType, typeof(UnityEngine.MonoBehaviour),null);
		L.RegFunction ("Init", Init);
		L.RegFunction ("Check", Check);
		// Lua only uses __eq when both operands are userdata, so comparisons against nil do not
		// reach this callback.
		L.RegFunction ("__eq", op_Equality);
		L.RegFunction ("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar ("TarPos", get_TarPos, set_TarPos);
		L.RegVar ("TarTrs", get_TarTrs, set_TarTrs);
		L.RegVar ("IsPlayerTank", get_IsPlayerTank, set_IsPlayerTank);
		L.RegVar ("ItemDataBase", get_ItemDataBase, set_ItemDataBase);
		L.RegVar ("TankData", get_TankData, set_TankData);
		L.RegVar ("SkillData", get_SkillData, set_SkillData);
		L.RegVar ("MemberData", get_MemberData, set_MemberData);
		L.RegVar ("CurState", get_CurState, set_CurState);
		L.RegVar ("SkillStarRate", get_SkillStarRate, set_SkillStarRate);
		// Passing null as the setter makes Instance read-only from Lua.
		L.RegVar ("Instance", get_Instance, null);
		L.EndClass ();
	}
	#endregion
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try {
			// Two arguments are expected: the receiver at index 1 and the integer at index 2, as
			// with a colon call such as obj:Init(5).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// luaL_checknumber returns a double and the cast truncates toward zero, so 2.7 becomes
			// 2 and -1.5 becomes -1.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Exceptions thrown inside Init arrive wrapped in TargetInvocationException, which the
			// catch below reports.
			classType.GetMethod("Init").Invoke(obj, new object[] { arg0 });
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Check(System.IntPtr L)
	{
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// Whatever Check returns is discarded and nothing is pushed, so Lua receives no
			// results from this call.
			object o = classType.GetMethod("Check").Invoke(obj, null);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object, so Unity's overloaded == applies: a
			// destroyed object compares equal to nil-backed null. A non-Unity operand makes the
			// cast throw, and that is reported as a Lua error.
			UnityEngine.Object obj1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			var obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = obj1 == obj2 ;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TarPos(System.IntPtr L)
	{
		object o = null;
		try {
			// ToObject leaves o null for a nil receiver instead of raising at once. The reflective
			// access below then fails, and the catch passes o so the error can name the field
			// being indexed.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// GetValue boxes the struct, and the unbox needs the field to be exactly Vector3. Push
			// sends a copy, so changing it in Lua does not change the component.
			UnityEngine.Vector3 ret = (UnityEngine.Vector3)classType.GetField("TarPos").GetValue(o);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch(System.Exception e) {
			// The message and o are given to the handler so that a nil receiver is reported as an
			// indexing error on this field.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TarPos on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TarTrs(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The field is read as UnityEngine.Object so the generic Push can wrap it; a null
			// field is pushed as nil.
			UnityEngine.Object ret = (UnityEngine.Object)classType.GetField("TarTrs").GetValue(o);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TarTrs on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsPlayerTank(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Unboxing requires the field to be a bool; any other type throws
			// InvalidCastException.
			bool ret = (bool)classType.GetField("IsPlayerTank").GetValue(o);
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsPlayerTank on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ItemDataBase(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object ret = (UnityEngine.Object)classType.GetField("ItemDataBase").GetValue(o);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ItemDataBase on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TankData(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object ret = (UnityEngine.Object)classType.GetField("TankData").GetValue(o);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TankData on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SkillData(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object ret = (UnityEngine.Object)classType.GetField("SkillData").GetValue(o);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SkillData on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MemberData(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object ret = (UnityEngine.Object)classType.GetField("MemberData").GetValue(o);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MemberData on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CurState(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Unboxing requires the field to be exactly int; an enum or long field would throw
			// here.
			int ret = (int)classType.GetField("CurState").GetValue(o);
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index CurState on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SkillStarRate(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The field must be a float, and lua_pushnumber widens it to a Lua number without
			// loss.
			float ret = (float)classType.GetField("SkillStarRate").GetValue(o);
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SkillStarRate on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		try {
			// CheckObject here, unlike ToObject in the other getters, raises a Lua error at once
			// when index 1 does not hold a usable object.
			object o = LuaInterface.ToLua.CheckObject(L, 1);
			UnityEngine.Object ret = (UnityEngine.Object)classType.GetField("Instance").GetValue(o);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_TarPos(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// ToVector3 converts the Lua-side vector table at index 2 into a new struct value.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L,2);
			classType.GetField("TarPos").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TarPos on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_TarTrs(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// CheckObject with typeof(Transform) rejects any argument that is not a Transform
			// before the field is touched.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
			classType.GetField("TarTrs").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TarTrs on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsPlayerTank(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			classType.GetField("IsPlayerTank").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsPlayerTank on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ItemDataBase(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Any object is accepted here. FieldInfo.SetValue throws ArgumentException if it
			// cannot be assigned to the field's declared type, and that is reported as a Lua
			// error.
			object arg0 = LuaInterface.ToLua.CheckObject(L, 2);
			classType.GetField("ItemDataBase").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ItemDataBase on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_TankData(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object arg0 = LuaInterface.ToLua.CheckObject(L, 2);
			classType.GetField("TankData").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TankData on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SkillData(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object arg0 = LuaInterface.ToLua.CheckObject(L, 2);
			classType.GetField("SkillData").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SkillData on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MemberData(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object arg0 = LuaInterface.ToLua.CheckObject(L, 2);
			classType.GetField("MemberData").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MemberData on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CurState(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A non-numeric argument raises a Lua error; fractional values are truncated, so 3.9
			// stores 3.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			classType.GetField("CurState").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index CurState on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SkillStarRate(System.IntPtr L)
	{
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The Lua double is narrowed to float, so precision beyond about seven significant
			// digits is lost; 0.123456789 is stored as roughly 0.1234568.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			classType.GetField("SkillStarRate").SetValue(o, arg0);
			return 0;
		} catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SkillStarRate on a nil value");
		}
	}
	/// <summary>
	/// Resolved once by name from Driver.Instance.AScript when this class's statics are first used,
	/// so Driver.Instance must already be set up by then. If the lookup yields null, every
	/// reflective call in this class throws.
	/// </summary>
	private static System.Type classType = Driver.Instance.AScript.GetType("zenlanix_UI_ItemTips");
}
