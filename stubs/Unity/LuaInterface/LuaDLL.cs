// Stand-in for uLua's LuaDLL (Lua 5.1 C API): the calls the battle code makes, handed on to KeraLua (Lua 5.4).
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    public class LuaIndexes
    {
        public static int LUA_GLOBALSINDEX = -10002;
    }

    public class LuaDLL
    {
        // Delegates handed to Lua must stay alive; each C# function is wrapped once.
        static readonly Dictionary<LuaCSFunction, KeraLua.LuaFunction> wrapped = new Dictionary<LuaCSFunction, KeraLua.LuaFunction>();
        // An exception can't cross Lua's C frames: it is kept and thrown once Lua has returned.
        [ThreadStatic] static ExceptionDispatchInfo pending;

        public static void lua_pushstdcallcfunction(IntPtr luaState, LuaCSFunction function, int n = 0)
        {
            KeraLua.LuaFunction f;
            if (!wrapped.TryGetValue(function, out f))
            {
                f = L => { try { return function(L); } catch (Exception e) { pending = ExceptionDispatchInfo.Capture(e); return 0; } };
                wrapped[function] = f;
            }
            Lua.FromIntPtr(luaState).PushCClosure(f, n);
        }

        internal static bool HasPending() { return pending != null; }

        internal static void ThrowPending()
        {
            ExceptionDispatchInfo e = pending;
            pending = null;
            if (e != null) { e.Throw(); }
        }

        public static void lua_setfield(IntPtr luaState, int stackPos, string meta)
        {
            Lua l = Lua.FromIntPtr(luaState);
            if (stackPos == LuaIndexes.LUA_GLOBALSINDEX) { l.SetGlobal(meta); }
            else { l.SetField(stackPos, meta); }
        }

        public static void lua_pushnumber(IntPtr luaState, double number)
        {
            Lua l = Lua.FromIntPtr(luaState);
            // Lua 5.1 prints a whole number as "5", Lua 5.4 a float as "5.0": whole numbers go in as integers.
            if (number == Math.Floor(number) && Math.Abs(number) < 9e15) { l.PushInteger((long)number); }
            else { l.PushNumber(number); }
        }

        public static void lua_pushstring(IntPtr luaState, string str)
        {
            Lua.FromIntPtr(luaState).PushString(str);
        }

        public static double lua_tonumber(IntPtr luaState, int index)
        {
            return Lua.FromIntPtr(luaState).ToNumber(index);
        }

        public static string lua_tostring(IntPtr luaState, int index)
        {
            return Lua.FromIntPtr(luaState).ToString(index, false);
        }
    }
}
