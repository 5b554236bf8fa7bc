// Stand-in for tolua (LuaInterface): a reference to a Lua function that C# can call.
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        int reference;

        internal LuaFunction(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        // Results come back as ToLua.ToObject gives them (numbers as double); a Lua error becomes a
        // LuaException with Lua's message.
        public object[] Call(params object[] args)
        {
            if (reference == 0 || LuaState.Get(state.lua) != state)
                throw new ObjectDisposedException("LuaFunction");
            Lua lua = state.lua;
            args = args ?? new object[0];
            int top = lua.GetTop();
            if (!lua.CheckStack(args.Length + 1))
                throw new LuaException("stack overflow");
            lua.RawGetInteger(LuaRegistry.Index, reference);
            foreach (object arg in args)
                ToLua.Push(lua.Handle, arg);
            if (lua.PCall(args.Length, -1, 0) != LuaStatus.OK)
            {
                string message = LuaState.ErrorText(lua, -1);
                lua.SetTop(top);
                throw new LuaException(message);
            }
            object[] results = new object[lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
                results[i] = LuaState.ToHostObject(lua, top + 1 + i);
            lua.SetTop(top);
            return results;
        }

        public void Dispose()
        {
            if (reference != 0 && LuaState.Get(state.lua) == state)
                state.lua.Unref(LuaRegistry.Index, reference);
            reference = 0;
        }

        internal void Push(Lua lua)
        {
            lua.RawGetInteger(LuaRegistry.Index, reference);
        }
    }
}
