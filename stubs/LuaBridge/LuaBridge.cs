// Bridge: the older KeraLua/NLua API forms that src/ calls, mapped onto the served KeraLua 1.4 and NLua 1.7 packages.
extern alias KeraLuaNative;

using System;
using System.Runtime.CompilerServices;
using NativeLua = KeraLuaNative::KeraLua.Lua;
using NativeFunction = KeraLuaNative::KeraLua.LuaFunction;

namespace KeraLua
{
	/// <summary>Handle of a Lua state or thread, as the older API passed it.</summary>
	public struct LuaState
	{
		public IntPtr Handle;

		public LuaState(IntPtr handle)
		{
			Handle = handle;
		}

		//! The scripts' text is UTF-8 (the native wrapper reads and writes ASCII unless told).
		internal NativeLua Native
		{
			get
			{
				NativeLua native = NativeLua.FromIntPtr(Handle);
				native.Encoding = System.Text.Encoding.UTF8;
				return native;
			}
		}
	}

	/// <summary>Native function called from Lua with the calling state.</summary>
	public delegate int LuaNativeFunction(LuaState luaState);

	/// <summary>The static calls of the older API.</summary>
	public static class Lua
	{
		// One native delegate per bridged function, kept alive as long as the function is.
		private static readonly ConditionalWeakTable<LuaNativeFunction, NativeFunction> _natives = new ConditionalWeakTable<LuaNativeFunction, NativeFunction>();

		public static void LuaPushBoolean(LuaState luaState, int value) { luaState.Native.PushBoolean(value != 0); }
		public static void LuaPushNumber(LuaState luaState, double value) { luaState.Native.PushNumber(value); }
		public static void LuaPushString(LuaState luaState, string value) { luaState.Native.PushString(value); }
		public static void LuaSetTop(LuaState luaState, int index) { luaState.Native.SetTop(index); }
		public static int LuaToBoolean(LuaState luaState, int index) { return luaState.Native.ToBoolean(index) ? 1 : 0; }
		public static double LuaNetToNumber(LuaState luaState, int index) { return luaState.Native.ToNumber(index); }

		public static string LuaToLString(LuaState luaState, int index, out uint length)
		{
			string value = luaState.Native.ToString(index, false);
			length = (value != null) ? (uint)value.Length : 0;
			return value;
		}

		public static int LuaYield(LuaState luaState, int results) { return luaState.Native.Yield(results); }

		public static LuaState LuaNetGetMainState(LuaState luaState) { return new LuaState(luaState.Native.MainThread.Handle); }

		/// <summary>The form NLua pushes to Lua as a C function.</summary>
		public static object LuaNetFunction(LuaNativeFunction function)
		{
			return _natives.GetValue(function, f => (NativeFunction)(handle => f(new LuaState(handle))));
		}
	}

	public static class NLuaBridge
	{
		extension(NLua.Lua lua)
		{
			/// <summary>The main state of the environment.</summary>
			public LuaState LuaState
			{
				get { return new LuaState(lua.State.Handle); }
			}
		}
	}
}
