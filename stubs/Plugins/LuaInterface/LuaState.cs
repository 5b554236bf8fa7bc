// Stand-in for tolua (LuaInterface): a Lua 5.4 state (KeraLua) with class registration for the *Wrap
// files and what a host needs (DoString, globals, Dispose).
//
// A class is a global table of its functions; objects are userdata holding an id into the state's
// object table, with the class's metatable (functions, then RegVar fields, then the base class).
// C# never raises a Lua error (a longjmp through managed frames hangs or kills the process): every
// registered C# function runs behind a Lua function that raises the error C# recorded.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaState : IDisposable
    {
        const string Helper = @"
local sentinel = {}
local error, rawequal, rawget, rawset, select, setmetatable, tostring =
    error, rawequal, rawget, rawset, select, setmetatable, tostring

local function finish(...)
    if rawequal((...), sentinel) then
        error(select(2, ...), 0)
    end
    return ...
end

local function wrap(f)
    return function(...)
        return finish(f(...))
    end
end

local function find(info, key)
    repeat
        local f = rawget(info.funcs, key)
        if f ~= nil then
            return f, nil
        end
        local g = info.get[key]
        if g ~= nil then
            return nil, g
        end
        info = info.base
    until info == nil
    return nil, nil
end

local function store(info, obj, key, value, isClass)
    repeat
        local s = info.set[key]
        if s then
            s(obj, value)
            return
        elseif s == false then
            error(""field or property '"" .. tostring(key) .. ""' is read-only"", 3)
        end
        info = info.base
    until info == nil
    if isClass then
        rawset(obj, key, value)
    else
        error(""field or property '"" .. tostring(key) .. ""' does not exist"", 3)
    end
end

local function newclass(name, gc, eq, tostr)
    local cls = {}
    local info = { funcs = cls, get = {}, set = {} }
    local function index(obj, key)
        local f, g = find(info, key)
        if g ~= nil then
            return g(obj)
        end
        return f
    end
    local mt = { __name = name, __gc = gc, __eq = eq, __tostring = tostr, __tolua = true, __index = index }
    mt.__newindex = function(obj, key, value)
        store(info, obj, key, value, false)
    end
    setmetatable(cls, {
        __toluaclass = true,
        __index = index,
        __newindex = function(t, key, value)
            store(info, t, key, value, true)
        end,
    })
    return info, cls, mt
end

return sentinel, wrap, newclass
";

        sealed class Registered
        {
            public string Name;
            public LuaCSFunction Function;
        }

        sealed class ClassInfo
        {
            public Type Type;
            public Type BaseType;
            public string Name;
            public int InfoRef;
            public int TableRef;
            public int MetaRef;
        }

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        // Keeps every delegate reachable from Lua alive; a closure's first upvalue is its index here.
        static readonly List<Registered> functions = new List<Registered>();
        static readonly KeraLua.LuaFunction dispatch = Dispatch;
        static readonly KeraLua.LuaFunction collect = Collect;

        [ThreadStatic] static string pendingError;
        [ThreadStatic] static string currentFunction;
        [ThreadStatic] static bool closing;

        internal readonly Lua lua;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        int nextId;
        readonly List<ClassInfo> classes = new List<ClassInfo>();
        readonly Dictionary<Type, ClassInfo> classByType = new Dictionary<Type, ClassInfo>();
        readonly Dictionary<Type, int> plainMetas = new Dictionary<Type, int>();
        int sentinelRef, wrapRef, newClassRef, gcRef, eqRef, toStringRef;
        ClassInfo current;

        public LuaState()
        {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            states[lua.Handle] = this;

            if (lua.LoadString(Helper, "tolua") != LuaStatus.OK || lua.PCall(0, 3, 0) != LuaStatus.OK)
                throw new LuaException(lua.ToString(-1, false));
            newClassRef = lua.Ref(LuaRegistry.Index);
            wrapRef = lua.Ref(LuaRegistry.Index);
            sentinelRef = lua.Ref(LuaRegistry.Index);

            lua.PushCFunction(collect);
            gcRef = lua.Ref(LuaRegistry.Index);
            PushFunction("__eq", DefaultEquals);
            eqRef = lua.Ref(LuaRegistry.Index);
            PushFunction("__tostring", ToLua.op_ToString);
            toStringRef = lua.Ref(LuaRegistry.Index);
        }

        public void DoString(string chunk, string chunkName = "chunk")
        {
            int top = lua.GetTop();
            LuaStatus status = lua.LoadString(chunk, chunkName);
            if (status == LuaStatus.OK)
                status = lua.PCall(0, 0, 0);
            if (status != LuaStatus.OK)
            {
                string message = ErrorText(lua, -1);
                lua.SetTop(top);
                throw new LuaException(message);
            }
            lua.SetTop(top);
        }

        // A Lua function comes back as a LuaFunction; setting a LuaCSFunction makes a Lua function.
        public object this[string name]
        {
            get
            {
                // The whole name is a single raw key of the global table in this stub, so a dotted
                // name such as "a.b" is not followed through nested tables the way tolua's indexer
                // does.
                lua.PushGlobalTable();
                lua.PushString(name);
                lua.RawGet(-2);
                object value = ToHostObject(lua, -1);
                lua.Pop(2);
                return value;
            }
            set
            {
                lua.PushGlobalTable();
                lua.PushString(name);
                LuaCSFunction function = value as LuaCSFunction;
                if (function != null)
                    PushFunction(name, function);
                else
                    ToLua.Push(lua.Handle, value);
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        public void BeginClass(Type type, Type baseType, string name = null)
        {
            current = new ClassInfo();
            current.Type = type;
            current.BaseType = baseType;
            current.Name = name ?? (type == null ? null : type.Name);
            NewClass(lua, current.Name ?? "?", out current.InfoRef, out current.TableRef, out current.MetaRef);
        }

        // Names starting with "__" are metamethods of the class's objects.
        public void RegFunction(string name, LuaCSFunction function)
        {
            lua.RawGetInteger(LuaRegistry.Index, name.StartsWith("__") ? current.MetaRef : current.TableRef);
            lua.PushString(name);
            PushFunction(name, function);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        // A null setter makes the field read-only.
        public void RegVar(string name, LuaCSFunction getter, LuaCSFunction setter)
        {
            lua.RawGetInteger(LuaRegistry.Index, current.InfoRef);
            lua.PushString("get");
            lua.RawGet(-2);
            lua.PushString(name);
            if (getter == null)
                lua.PushNil();
            else
                PushFunction(name, getter);
            lua.RawSet(-3);
            lua.Pop(1);

            lua.PushString("set");
            lua.RawGet(-2);
            lua.PushString(name);
            if (setter == null)
                lua.PushBoolean(false);
            else
                PushFunction(name, setter);
            lua.RawSet(-3);
            lua.Pop(2);
        }

        public void EndClass()
        {
            if (current.Name != null)
            {
                lua.PushGlobalTable();
                lua.PushString(current.Name);
                lua.RawGetInteger(LuaRegistry.Index, current.TableRef);
                lua.RawSet(-3);
                lua.Pop(1);
            }
            classes.Add(current);
            if (current.Type != null)
                classByType[current.Type] = current;
            current = null;

            foreach (ClassInfo c in classes)
            {
                ClassInfo b = FindClass(c.BaseType);
                lua.RawGetInteger(LuaRegistry.Index, c.InfoRef);
                lua.PushString("base");
                if (b == null || b == c)
                    lua.PushNil();
                else
                    lua.RawGetInteger(LuaRegistry.Index, b.InfoRef);
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        public void Dispose()
        {
            if (!states.Remove(lua.Handle))
                return;
            closing = true;
            try
            {
                lua.Close();
            }
            finally
            {
                closing = false;
            }
            objects.Clear();
        }

        ClassInfo FindClass(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                ClassInfo c;
                if (classByType.TryGetValue(type, out c))
                    return c;
            }
            return null;
        }

        // Runs on the given thread (the main one, or the coroutine a callback runs in).
        void NewClass(Lua thread, string name, out int infoRef, out int tableRef, out int metaRef)
        {
            thread.RawGetInteger(LuaRegistry.Index, newClassRef);
            thread.PushString(name);
            thread.RawGetInteger(LuaRegistry.Index, gcRef);
            thread.RawGetInteger(LuaRegistry.Index, eqRef);
            thread.RawGetInteger(LuaRegistry.Index, toStringRef);
            if (thread.PCall(4, 3, 0) != LuaStatus.OK)
                throw new LuaException(ErrorText(thread, -1));
            metaRef = thread.Ref(LuaRegistry.Index);
            tableRef = thread.Ref(LuaRegistry.Index);
            infoRef = thread.Ref(LuaRegistry.Index);
        }

        // Pushes the Lua function that calls the C# function and raises the error it records.
        void PushFunction(string name, LuaCSFunction function)
        {
            int id;
            lock (functions)
            {
                functions.Add(new Registered { Name = name, Function = function });
                id = functions.Count - 1;
            }
            lua.RawGetInteger(LuaRegistry.Index, wrapRef);
            lua.PushInteger(id);
            lua.RawGetInteger(LuaRegistry.Index, sentinelRef);
            lua.PushCClosure(dispatch, 2);
            if (lua.PCall(1, 1, 0) != LuaStatus.OK)
                throw new LuaException(ErrorText(lua, -1));
        }

        static int Dispatch(IntPtr L)
        {
            Lua lua = Lua.FromIntPtr(L);
            Registered entry;
            lock (functions)
                entry = functions[(int)lua.ToInteger(Lua.UpValueIndex(1))];

            string outerError = pendingError;
            string outerFunction = currentFunction;
            pendingError = null;
            currentFunction = entry.Name;
            int results;
            try
            {
                results = entry.Function(L);
            }
            catch (Exception e)
            {
                RecordError(MessageOf(e));
                results = 0;
            }
            string error = pendingError;
            pendingError = outerError;
            currentFunction = outerFunction;

            if (error != null)
            {
                lua.SetTop(0);
                lua.PushCopy(Lua.UpValueIndex(2));
                lua.PushString(error);
                return 2;
            }
            int top = lua.GetTop();
            if (results > top)
                results = top;
            return results < 0 ? 0 : results;
        }

        static int Collect(IntPtr L)
        {
            if (closing)
                return 0;
            try
            {
                Lua lua = Lua.FromIntPtr(L);
                LuaState state = Get(lua);
                IntPtr block = lua.ToUserData(1);
                if (state != null && block != IntPtr.Zero)
                    state.objects.Remove(Marshal.ReadInt32(block));
            }
            catch (Exception)
            {
            }
            return 0;
        }

        static int DefaultEquals(IntPtr L)
        {
            object a = ToLua.ToObject(L, 1);
            object b = ToLua.ToObject(L, 2);
            LuaDLL.lua_pushboolean(L, Equals(a, b));
            return 1;
        }

        internal static LuaState Get(Lua lua)
        {
            LuaState state;
            states.TryGetValue(lua.MainThread.Handle, out state);
            return state;
        }

        internal static string CurrentFunction
        {
            get { return currentFunction; }
        }

        // The first error recorded during a call is the one raised; outside a call there is no one to
        // raise it.
        internal static void RecordError(string message)
        {
            if (currentFunction != null && pendingError == null)
                pendingError = message ?? "error";
        }

        // Records the error and gives the exception to throw, so the wrapper stops before it acts on a
        // bad argument; its catch may record again, but the first error stays.
        internal static LuaException ArgError(Lua lua, int index, string expected)
        {
            return Fail(string.Format("bad argument #{0} to '{1}' ({2} expected, got {3})",
                index, currentFunction ?? "?", expected, TypeNameOf(lua, index)));
        }

        internal static LuaException Fail(string message)
        {
            RecordError(message);
            return new LuaException(message);
        }

        internal static string MessageOf(Exception e)
        {
            while ((e is TargetInvocationException || e is TypeInitializationException) && e.InnerException != null)
                e = e.InnerException;
            return e.Message;
        }

        static string TypeNameOf(Lua lua, int index)
        {
            if (lua.GetMetaField(index, "__name") == LuaType.String)
            {
                string name = lua.ToString(-1, false);
                lua.Pop(1);
                return name;
            }
            if (lua.Type(index) == LuaType.LightUserData)
                return "light userdata";
            return lua.TypeName(index);
        }

        internal static string ErrorText(Lua lua, int index)
        {
            LuaType type = lua.Type(index);
            if (type == LuaType.String || type == LuaType.Number)
                return lua.ToString(index, false);
            return "(error object is a " + lua.TypeName(index) + " value)";
        }

        // Pushes onto the given thread's stack.
        internal void PushNewObject(Lua thread, object obj)
        {
            int metaRef = MetaFor(thread, obj.GetType());
            int id = ++nextId;
            objects[id] = obj;
            IntPtr block = thread.NewUserData(sizeof(int));
            Marshal.WriteInt32(block, id);
            thread.RawGetInteger(LuaRegistry.Index, metaRef);
            thread.SetMetaTable(-2);
        }

        // A type without a registered class (or registered base) gets a metatable of its own with no
        // functions or fields.
        int MetaFor(Lua thread, Type type)
        {
            ClassInfo c = FindClass(type);
            if (c != null)
                return c.MetaRef;
            int metaRef;
            if (!plainMetas.TryGetValue(type, out metaRef))
            {
                int infoRef, tableRef;
                NewClass(thread, type.Name, out infoRef, out tableRef, out metaRef);
                thread.Unref(LuaRegistry.Index, infoRef);
                thread.Unref(LuaRegistry.Index, tableRef);
                plainMetas[type] = metaRef;
            }
            return metaRef;
        }

        // Our userdata: its object (null if the id is gone). Anything else: not found.
        internal static bool TryGetObject(Lua lua, int index, out object obj)
        {
            obj = null;
            if (lua.Type(index) != LuaType.UserData || !HasMetaField(lua, index, "__tolua"))
                return false;
            LuaState state = Get(lua);
            IntPtr block = lua.ToUserData(index);
            if (state != null)
                state.objects.TryGetValue(Marshal.ReadInt32(block), out obj);
            return true;
        }

        internal static bool IsClassTable(Lua lua, int index)
        {
            return lua.Type(index) == LuaType.Table && HasMetaField(lua, index, "__toluaclass");
        }

        static bool HasMetaField(Lua lua, int index, string field)
        {
            if (lua.GetMetaField(index, field) == LuaType.Nil)
                return false;
            bool value = lua.ToBoolean(-1);
            lua.Pop(1);
            return value;
        }

        internal static object ToHostObject(Lua lua, int index)
        {
            if (lua.Type(index) == LuaType.Function)
            {
                LuaState state = Get(lua);
                lua.PushCopy(index);
                return new LuaFunction(state, lua.Ref(LuaRegistry.Index));
            }
            return ToLua.ToObject(lua.Handle, index);
        }
    }
}
