// Stand-in for uLua's LuaState/LuaTable/LuaFunction: a Lua state of KeraLua (Lua 5.4) and values read from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState
    {
        public IntPtr L;
        internal readonly Lua lua;

        public LuaState()
        {
            lua = new Lua();
            lua.Encoding = Encoding.UTF8;
            L = lua.Handle;
        }

        public object[] DoString(string chunk)
        {
            int top = lua.GetTop();
            if (lua.LoadString(chunk, "chunk") != LuaStatus.OK) { throw Fail(top); }
            return Run(top, 0);
        }

        // Runs the function and arguments above top; the results as uLua gives them (null when none).
        internal object[] Run(int top, int nargs)
        {
            LuaStatus st = lua.PCall(nargs, -1, 0);
            if (st != LuaStatus.OK) { Exception e = Fail(top); LuaDLL.ThrowPending(); throw e; }
            int n = lua.GetTop() - top;
            if (LuaDLL.HasPending()) { lua.SetTop(top); LuaDLL.ThrowPending(); }
            if (n == 0) { return null; }
            object[] r = new object[n];
            for (int i = 0; i < n; i++) { r[i] = Get(top + 1 + i); }
            lua.SetTop(top);
            return r;
        }

        Exception Fail(int top)
        {
            string msg = lua.ToString(-1, false);
            lua.SetTop(top);
            return new Exception("Lua: " + msg);
        }

        // Lua value -> C# as uLua: numbers are double.
        internal object Get(int index)
        {
            switch (lua.Type(index))
            {
                case LuaType.Number: return lua.ToNumber(index);
                case LuaType.String: return lua.ToString(index, false);
                case LuaType.Boolean: return lua.ToBoolean(index);
                case LuaType.Table: lua.PushCopy(index); return new LuaTable(lua.Ref(LuaRegistry.Index), this);
                case LuaType.Function: lua.PushCopy(index); return new LuaFunction(lua.Ref(LuaRegistry.Index), this);
                default: return null;
            }
        }

        internal void Push(object o)
        {
            if (o == null) { lua.PushNil(); }
            else if (o is string) { lua.PushString((string)o); }
            else if (o is bool) { lua.PushBoolean((bool)o); }
            else { LuaDLL.lua_pushnumber(L, Convert.ToDouble(o)); }
        }

        public object this[string fullPath]
        {
            get { lua.GetGlobal(fullPath); object o = Get(-1); lua.Pop(1); return o; }
            set { Push(value); lua.SetGlobal(fullPath); }
        }

        public LuaFunction GetFunction(string fullPath)
        {
            return (LuaFunction)this[fullPath];
        }

        public void Close()
        {
            lua.Close();
        }
    }

    public class LuaTable
    {
        readonly int _ref;
        readonly LuaState _state;

        internal LuaTable(int reference, LuaState state) { _ref = reference; _state = state; }

        public object this[string field]
        {
            get
            {
                Lua l = _state.lua;
                l.RawGetInteger(LuaRegistry.Index, _ref);
                l.GetField(-1, field);
                object o = _state.Get(-1);
                l.Pop(2);
                return o;
            }
        }

        public ICollection Keys { get { return Dict().Keys; } }

        public ICollection Values { get { return Dict().Values; } }

        Dictionary<object, object> Dict()
        {
            Lua l = _state.lua;
            Dictionary<object, object> d = new Dictionary<object, object>();
            l.RawGetInteger(LuaRegistry.Index, _ref);
            l.PushNil();
            while (l.Next(-2))
            {
                d[_state.Get(-2)] = _state.Get(-1);
                l.Pop(1);
            }
            l.Pop(1);
            return d;
        }
    }

    public class LuaFunction
    {
        readonly int _ref;
        readonly LuaState _state;

        internal LuaFunction(int reference, LuaState state) { _ref = reference; _state = state; }

        public object[] Call(params object[] args)
        {
            Lua l = _state.lua;
            int top = l.GetTop();
            l.RawGetInteger(LuaRegistry.Index, _ref);
            foreach (object a in args) { _state.Push(a); }
            return _state.Run(top, args.Length);
        }
    }
}
