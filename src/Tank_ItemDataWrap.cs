/// <summary>
/// Lets Lua scripts create and use items of a type that is loaded at run time from a separate game
/// library, reached through Driver.Instance. Register attaches every callback to the Lua class, so
/// it must run before any script touches Tank_ItemData. The method wrappers check for a single self
/// argument and forward the call by name to Driver.Instance.getItemReflect. The field accessors
/// read and write public fields on the reflected type through FieldInfo, treating each value as an
/// int. All callbacks share the static classType, so the game library must be loaded before this
/// class is first used.
/// </summary>
public class Tank_ItemDataWrap {
	/// <summary>
	/// Marks the method as a Lua C callback so AOT platforms can generate the native entry point
	/// Lua calls into.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateTank_ItemData(System.IntPtr L) {
		// Anything thrown while building the instance, for example by a missing constructor, is
		// caught below and turned into a Lua error instead of escaping into native Lua code.
		try {
			// Counts the arguments Lua passed to Tank_ItemData.New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Only an argument-free call builds an item. Tank_ItemData.New() gives count 0 and
			// succeeds, while Tank_ItemData.New(5) gives count 1 and reaches the error branch.
			if (count == 0) {
				// Activator.CreateInstance(Type) needs a public parameterless constructor on the
				// reflected type. Without one it throws MissingMethodException, which the catch
				// reports to Lua.
				object o = System.Activator.CreateInstance(classType);
				// Leaves the new object on the Lua stack as the only value that the return below
				// counts.
				LuaInterface.ToLua.PushObject(L, o);
				// A result count of 1 makes the pushed object the value of the New call in the
				// script.
				return 1;
			}
			else {
				// Any other argument count is rejected with a Lua error naming the constructor.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Tank_ItemData.New");
			}
		}
		catch(System.Exception e) {
			// Converts the managed exception into a Lua error. Unlike the field accessors, no
			// instance or fallback message is passed here, because no object exists yet.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards item:getType() to the game library by name and hands back whatever object the
	/// reflected call returns.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getType(System.IntPtr L) {
		// The argument check, the object check and the reflected call all run inside this try, so
		// a failure in any of them ends up as a Lua error.
		try {
			// Exactly one argument is accepted: the item itself, as passed by a colon call such as
			// item:getID() from Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua argument error when slot 1 is not a usable object, before
			// any reflection call is made.
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// The method is named by a string and resolved at run time. Renaming it in the game
			// library is not caught at compile time and only shows up as an error when a script
			// calls it.
			object o = Driver.Instance.getItemReflect("getType",obj);
			// The result is pushed as a general object, so its Lua type depends on what the
			// reflected call returned at run time.
			LuaInterface.ToLua.Push(L, o);
			// Returning 1 tells Lua that one value was left on the stack as the result.
			return 1;
		}
		catch(System.Exception e) {
			// Only the exception is passed. The wrapper methods have no nil-self message because
			// CheckObject has already rejected a bad self.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as getType. Only the method-name string passed to getItemReflect differs among
	/// these method wrappers.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getID(System.IntPtr L) {
		try {
			// Calling it with extra arguments, such as item:getID(1), fails this count check
			// before the game library is reached.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// The string must match the name getItemReflect looks up. A mismatch surfaces only
			// when a script calls getID.
			object o = Driver.Instance.getItemReflect("getID",obj);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			// Errors from the reflected call, including any thrown by the game library itself, are
			// reported to the script at this point.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards item:getTypeID() through getItemReflect. It is distinct from the TypeID field
	/// accessor registered with RegVar.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getTypeID(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// Resolved by name at call time, like the other method wrappers.
			object o = Driver.Instance.getItemReflect("getTypeID",obj);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Differs from the other method wrappers: the reflected result is converted to text, so Lua
	/// receives a string rather than a general object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getName(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// The raw result may be of any type. The conversion below is what fixes the Lua value
			// as a string.
			object o = Driver.Instance.getItemReflect("getName",obj);
			// ToString throws on a null result. That exception is caught below and becomes a Lua
			// error rather than a nil string.
			string ret = (string)o.ToString();
			// Uses the string overload of Push, so the script gets a Lua string even when getName
			// returned a number or another object.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			// A null result from getName reaches this catch through the ToString call above.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards item:getIcon() to the game library, with the same checks as getType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getIcon(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// The icon value is passed through unchanged. Its Lua form is decided by its run-time
			// type when pushed.
			object o = Driver.Instance.getItemReflect("getIcon",obj);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards item:getCount(). It is separate from the count field exposed through RegVar, which
	/// reads the field directly.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getCount(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// Goes through getItemReflect, not FieldInfo, so any logic in the game library's
			// getCount applies.
			object o = Driver.Instance.getItemReflect("getCount",obj);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards item:getStar() by name, with one argument required.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getStar(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// The result is not converted. Lua gets the object exactly as the reflected call
			// produced it.
			object o = Driver.Instance.getItemReflect("getStar",obj);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards item:getInfo(). It is separate from the info field accessor, which reads the field
	/// itself.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getInfo(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// The string passed here is case-sensitive as written, and differs from the field name
			// info only in capitalisation.
			object o = Driver.Instance.getItemReflect("getInfo",obj);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards item:getWayFrom(), the last of the method wrappers registered under Register.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getWayFrom(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			object obj = LuaInterface.ToLua.CheckObject(L, 1);
			// Like the others, the result is pushed as returned, with no conversion.
			object o = Driver.Instance.getItemReflect("getWayFrom",obj);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Runs when a script reads item.ID, because Register pairs it with set_ID under the name ID.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ID(System.IntPtr L) {
		// Declared outside the try so the catch can pass the instance to toluaL_exception. If the
		// object from Lua was nil, o stays null and the "attempt to index ... on a nil value"
		// message is used.
		object o = null;
		
		try {
			// ToObject is used rather than CheckObject, so a nil or wrong self gets this far. It
			// then fails inside reflection and is reported by the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The pattern for every field getter is the same. The field is looked up by name on
			// the reflected type and read from the instance, then unboxed as int. The field must
			// hold a boxed int: any other stored type makes the (int) cast throw
			// InvalidCastException, which the catch turns into a Lua error.
			object ret = (object)classType.GetField("ID").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			// Here o is whatever ToObject returned, so a valid item with a bad field reports the
			// real exception.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ID on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.TypeID.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TypeID(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Type.GetField(string) finds public fields only and returns null when none has that
			// name. The GetValue call on that null then throws, and the catch reports it.
			object ret = (object)classType.GetField("TypeID").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TypeID on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.Name.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Name(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Same unboxing rule as the other getters: the value read here must be a boxed int for
			// the cast in the next statement to succeed.
			object ret = (object)classType.GetField("Name").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Name on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.QueType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_QueType(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// FieldInfo.GetValue on an instance field with a null o throws TargetException, which
			// is how a nil self ends up in the catch.
			object ret = (object)classType.GetField("QueType").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index QueType on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.dataType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_dataType(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Field names are matched case-sensitively, so dataType and a field named DataType
			// would be different lookups.
			object ret = (object)classType.GetField("dataType").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index dataType on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.Que_type. It is registered separately from QueType although the two
	/// names are close.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Que_type(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Looks up Que_type exactly as spelled. This is a distinct field from QueType.
			object ret = (object)classType.GetField("Que_type").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Que_type on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.Que_index.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Que_index(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("Que_index").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Que_index on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.Quality.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Quality(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The field is looked up again on each read. No FieldInfo is kept between calls.
			object ret = (object)classType.GetField("Quality").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Quality on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.info. Scripts reach the method form through getInfo instead.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_info(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("info").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index info on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.UseId.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_UseId(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("UseId").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index UseId on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.composeto.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_composeto(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("composeto").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index composeto on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.P_componum.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_P_componum(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("P_componum").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index P_componum on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.composeType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_composeType(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("composeType").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index composeType on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.count. This is the field, whereas item:getCount() goes through
	/// reflection on the method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_count(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("count").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.Gold.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Gold(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("Gold").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Gold on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.Icon. This is the field, whereas item:getIcon() calls the method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Icon(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("Icon").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Icon on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.strDrop.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_strDrop(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Unboxed as int like every getter here. A field holding any other type makes this
			// read fail in the cast.
			object ret = (object)classType.GetField("strDrop").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index strDrop on a nil value");
		}
	}

	/// <summary>
	/// Runs for reads of item.Tip, the last field getter registered.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Tip(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			object ret = (object)classType.GetField("Tip").GetValue(o);
			LuaInterface.ToLua.Push(L, (int)ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Tip on a nil value");
		}
	}

	/// <summary>
	/// Runs when a script assigns item.ID = value. Lua places the object at index 1 and the new
	/// value at index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ID(System.IntPtr L) {
		object o = null;
		
		try {
			// The object is fetched first, so that the catch can tell a nil self apart from a bad
			// value when reporting.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The pattern for every field setter is the same. luaL_checknumber raises a Lua error
			// when argument 2 is not a number. The double is then truncated toward zero by the int
			// cast, so 3.7 is stored as 3 and -2.5 as -2. The result is written by field name
			// through reflection.
			classType.GetField("ID").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			// Setters push nothing, so they report zero results to Lua.
			return 0;
		}
		catch(System.Exception e) {
			// A non-number value or a failed SetValue is reported here with the same nil-index
			// fallback as the getter.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ID on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.TypeID = value and follows the same truncate-then-reflect steps as set_ID.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_TypeID(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// FieldInfo.SetValue throws ArgumentException when the boxed int cannot be stored in
			// the field's declared type.
			classType.GetField("TypeID").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TypeID on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.Name = value. Only numbers pass the check, so item.Name = "x" raises a Lua
	/// error before any field is written.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Name(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The number is truncated to int before it is stored, as in every setter here.
			classType.GetField("Name").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Name on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.QueType = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_QueType(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A nil self makes SetValue throw TargetException, which the catch reports with the
			// QueType message.
			classType.GetField("QueType").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index QueType on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.dataType = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_dataType(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("dataType").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index dataType on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.Que_type = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Que_type(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("Que_type").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Que_type on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.Que_index = value. Assigning 4.9 stores 4.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Que_index(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("Que_index").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Que_index on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.Quality = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Quality(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("Quality").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Quality on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.info = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_info(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("info").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index info on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.UseId = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_UseId(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("UseId").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index UseId on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.composeto = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_composeto(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("composeto").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index composeto on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.P_componum = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_P_componum(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("P_componum").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index P_componum on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.composeType = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_composeType(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("composeType").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index composeType on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.count = value. Assigning -1.5 stores -1, because the int cast truncates toward
	/// zero.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_count(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("count").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.Gold = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Gold(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("Gold").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Gold on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.Icon = value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Icon(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("Icon").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Icon on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.strDrop = value. Non-numeric strings are rejected by luaL_checknumber.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_strDrop(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("strDrop").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index strDrop on a nil value");
		}
	}

	/// <summary>
	/// Runs for item.Tip = value, the last setter paired in Register.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Tip(System.IntPtr L) {
		object o = null;
		
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			classType.GetField("Tip").SetValue(o, (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Tip on a nil value");
		}
	}

	/// <summary>
	/// The names given here are the ones Lua scripts see. RegFunction entries are callable as
	/// methods, and RegVar pairs a getter with a setter under one field name. All of them must sit
	/// between BeginClass and EndClass so they attach to this class's metatable.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		// The class is registered against the reflected type, with System.Object as its base.
		L.BeginClass(classType, typeof(System.Object), null);
		// Method names registered here are the keys scripts use after a colon, as in
		// item:getType(). Each one maps to the wrapper of the same name above.
		L.RegFunction("getType", getType);
		L.RegFunction("getID", getID);
		L.RegFunction("getTypeID", getTypeID);
		L.RegFunction("getName", getName);
		L.RegFunction("getIcon", getIcon);
		L.RegFunction("getCount", getCount);
		L.RegFunction("getStar", getStar);
		L.RegFunction("getInfo", getInfo);
		L.RegFunction("getWayFrom", getWayFrom);
		// Exposed to scripts as Tank_ItemData.New.
		L.RegFunction("New", _CreateTank_ItemData);
		// Lets tostring() on an item from Lua go through the shared tolua# conversion.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar ties a Lua field name to one getter and one setter. A read or a write of
		// item.ID goes to get_ID or set_ID respectively.
		L.RegVar("ID", get_ID, set_ID);
		L.RegVar("TypeID", get_TypeID, set_TypeID);
		// The getter and setter for Name follow the same int read and write path as the other
		// fields.
		L.RegVar("Name", get_Name, set_Name);
		L.RegVar("QueType", get_QueType, set_QueType);
		L.RegVar("dataType", get_dataType, set_dataType);
		// Que_type and QueType are registered as two separate Lua fields, each backed by its own
		// C# field name.
		L.RegVar("Que_type", get_Que_type, set_Que_type);
		L.RegVar("Que_index", get_Que_index, set_Que_index);
		L.RegVar("Quality", get_Quality, set_Quality);
		L.RegVar("info", get_info, set_info);
		L.RegVar("UseId", get_UseId, set_UseId);
		L.RegVar("composeto", get_composeto, set_composeto);
		L.RegVar("P_componum", get_P_componum, set_P_componum);
		L.RegVar("composeType", get_composeType, set_composeType);
		L.RegVar("count", get_count, set_count);
		L.RegVar("Gold", get_Gold, set_Gold);
		// The field Icon and the method getIcon are registered separately, so scripts can use
		// either form.
		L.RegVar("Icon", get_Icon, set_Icon);
		L.RegVar("strDrop", get_strDrop, set_strDrop);
		// The last field registered before the class is closed.
		L.RegVar("Tip", get_Tip, set_Tip);
		// Closes the class opened by BeginClass. Any registration added after this call would not
		// attach to Tank_ItemData.
		L.EndClass();
	}
	
	/// <summary>
	/// Resolved once, when the wrapper class is first touched. The separately loaded game library
	/// must already be in place on Driver.Instance at that point. Every getter, setter and Register
	/// depends on this type.
	/// </summary>
	private static System.Type classType=Driver.Instance.Tankdll.GetType("Tank_ItemData");
}
