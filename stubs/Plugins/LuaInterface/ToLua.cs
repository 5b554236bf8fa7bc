// Stand-in for tolua (LuaInterface): moving values between C# and the Lua stack for the wrappers.
// Numbers, strings and booleans are Lua values; a Vector3 is a table {x=, y=, z=}; an array is a
// table from 1; any other object is userdata of its class (see LuaState). A failed check records
// a Lua-style argument error and throws it as a LuaException for the wrapper's catch.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int top = Lua.FromIntPtr(L).GetTop();
            if (top != count)
                throw LuaState.Fail(string.Format("no overload for method takes '{0}' arguments", top));
        }

        // Nil, booleans, numbers (as double), strings and pushed objects; null for anything else.
        public static object ToObject(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            switch (lua.Type(index))
            {
                case LuaType.Boolean:
                    return lua.ToBoolean(index);
                case LuaType.Number:
                    return lua.ToNumber(index);
                case LuaType.String:
                    return lua.ToString(index, false);
                case LuaType.LightUserData:
                    return lua.ToUserData(index);
                case LuaType.UserData:
                    object obj;
                    LuaState.TryGetObject(lua, index, out obj);
                    return obj;
                // Tables and functions give null in this stub, unlike tolua, whose ToObject turns
                // a function into a LuaFunction and a table into a LuaTable.
                default:
                    return null;
            }
        }

        // Any pushed object. A class table gives null (the target of a static member).
        public static object CheckObject(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            object obj;
            if (LuaState.TryGetObject(lua, index, out obj))
                return obj;
            if (LuaState.IsClassTable(lua, index))
                return null;
            throw LuaState.ArgError(lua, index, "object");
        }

        // A pushed object of that type, or nil.
        public static object CheckObject(IntPtr L, int index, Type type)
        {
            Lua lua = Lua.FromIntPtr(L);
            object obj;
            if (lua.Type(index) == LuaType.Nil && !type.IsValueType)
                return null;
            if (LuaState.TryGetObject(lua, index, out obj) && (obj == null || type.IsInstanceOfType(obj)))
                return obj;
            throw LuaState.ArgError(lua, index, type.Name);
        }

        public static T CheckObject<T>(IntPtr L, int index)
        {
            object obj = CheckObject(L, index, typeof(T));
            return obj is T ? (T)obj : default(T);
        }

        // Like Lua's own: a number passes as its string form.
        public static string CheckString(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            LuaType type = lua.Type(index);
            if (type != LuaType.String && type != LuaType.Number)
                throw LuaState.ArgError(lua, index, "string");
            return lua.ToString(index, false);
        }

        // A table of numbers from 1, as T[].
        public static T[] CheckNumberArray<T>(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(index) != LuaType.Table)
                throw LuaState.ArgError(lua, index, typeof(T).Name + "[]");
            T[] array = new T[lua.RawLen(index)];
            for (int i = 0; i < array.Length; i++)
            {
                lua.RawGetInteger(index, i + 1);
                array[i] = (T)Convert.ChangeType(LuaDLL.luaL_checknumber(L, -1), typeof(T));
                lua.Pop(1);
            }
            return array;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(index) != LuaType.Function)
                throw LuaState.ArgError(lua, index, "function");
            return (LuaFunction)LuaState.ToHostObject(lua, index);
        }

        // A light userdata; nil is IntPtr.Zero.
        public static IntPtr CheckIntPtr(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            LuaType type = lua.Type(index);
            if (type == LuaType.LightUserData)
                return lua.ToUserData(index);
            if (type != LuaType.Nil)
                throw LuaState.ArgError(lua, index, "IntPtr");
            return IntPtr.Zero;
        }

        public static Vector3 ToVector3(IntPtr L, int index)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(index) != LuaType.Table)
                throw LuaState.ArgError(lua, index, "Vector3");
            index = lua.AbsIndex(index);
            return new Vector3(Field(lua, index, "x"), Field(lua, index, "y"), Field(lua, index, "z"));
        }

        static float Field(Lua lua, int table, string key)
        {
            lua.PushString(key);
            lua.RawGet(table);
            float value = (float)lua.ToNumber(-1);
            lua.Pop(1);
            return value;
        }

        public static void Push(IntPtr L, int value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        public static void Push(IntPtr L, string value)
        {
            LuaDLL.lua_pushstring(L, value);
        }

        public static void Push(IntPtr L, Vector3 value)
        {
            Lua lua = Lua.FromIntPtr(L);
            // This table gets no metatable here, unlike tolua, which gives a pushed Vector3 its
            // Lua-side Vector3 class, so its methods and operators are missing in this stub.
            lua.CreateTable(0, 3);
            SetField(lua, "x", value.x);
            SetField(lua, "y", value.y);
            SetField(lua, "z", value.z);
        }

        static void SetField(Lua lua, string key, double value)
        {
            lua.PushString(key);
            LuaDLL.lua_pushnumber(lua.Handle, value);
            lua.RawSet(-3);
        }

        public static void Push(IntPtr L, int[] array)
        {
            // An array becomes a Lua table indexed from 1 in this stub, unlike tolua, which pushes
            // arrays as userdata indexed from 0.
            Push(L, (object)array);
        }

        // A destroyed object is nil, as it compares equal to null.
        public static void Push(IntPtr L, UnityEngine.Object obj)
        {
            if (obj == null)
                Lua.FromIntPtr(L).PushNil();
            else
                PushObject(L, obj);
        }

        public static void Push(IntPtr L, object obj)
        {
            Lua lua = Lua.FromIntPtr(L);
            switch (obj)
            {
                case null:
                    lua.PushNil();
                    break;
                case string s:
                    lua.PushString(s);
                    break;
                case bool b:
                    lua.PushBoolean(b);
                    break;
                case int or short or long or byte or sbyte or ushort or uint or Enum:
                    lua.PushInteger(Convert.ToInt64(obj));
                    break;
                case float or double or decimal or ulong:
                    LuaDLL.lua_pushnumber(L, Convert.ToDouble(obj));
                    break;
                case Vector3 v:
                    Push(L, v);
                    break;
                case Array array:
                    lua.CreateTable(array.Length, 0);
                    for (int i = 0; i < array.Length; i++)
                    {
                        Push(L, array.GetValue(i));
                        lua.RawSetInteger(-2, i + 1);
                    }
                    break;
                case LuaFunction function:
                    function.Push(lua);
                    break;
                case UnityEngine.Object uo:
                    Push(L, uo);
                    break;
                default:
                    PushObject(L, obj);
                    break;
            }
        }

        // Always userdata (nil for null), whatever the object.
        public static void PushObject(IntPtr L, object obj)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (obj == null)
            {
                lua.PushNil();
                return;
            }
            LuaState state = LuaState.Get(lua);
            if (state == null)
                lua.PushNil();
            else
                state.PushNewObject(lua, obj);
        }

        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, obj == null ? "nil" : obj.ToString());
            return 1;
        }
    }
}
