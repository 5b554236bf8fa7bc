// Stand-in for tolua (LuaInterface): the raw Lua calls the wrappers make, over KeraLua's Lua 5.4.
// No call here raises a Lua error: a failed check records the message and throws a LuaException
// for the wrapper's catch, and the Lua side of the registered function raises the recorded error
// (see LuaState).
using System;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)(int)Lua.FromIntPtr(L).Type(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return Lua.FromIntPtr(L).ToNumber(index);
        }

        // Like Lua's own: numbers and numeric strings pass.
        public static double luaL_checknumber(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            double? value = lua.ToNumberX(index);
            if (value == null)
            {
                throw LuaState.ArgError(lua, index, "number");
            }
            return value.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(index) != LuaType.Boolean)
            {
                throw LuaState.ArgError(lua, index, "boolean");
            }
            return lua.ToBoolean(index);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Lua.FromIntPtr(L).PushBoolean(value);
        }

        public static void lua_pushinteger(IntPtr L, long value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        // Lua 5.4 shows a whole float as "4.0"; tolua's Lua shows "4", so a whole number goes in as an integer.
        public static void lua_pushnumber(IntPtr L, double value)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (value == Math.Floor(value) && Math.Abs(value) < 9e18)
                lua.PushInteger((long)value);
            else
                lua.PushNumber(value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (value == null)
                lua.PushNil();
            else
                lua.PushString(value);
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.RecordError(message);
            return 0;
        }

        public static int tolua_error(IntPtr L, string message)
        {
            LuaState.RecordError(message);
            return 0;
        }

        // With a null object and a message (a field read on nil), the message stands for the exception.
        public static int toluaL_exception(IntPtr L, Exception e, object obj = null, string message = null)
        {
            if (obj == null && message != null)
                LuaState.RecordError(message);
            else
                LuaState.RecordError(LuaState.MessageOf(e));
            return 0;
        }
    }
}
