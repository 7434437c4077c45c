/*
 * Native Lua commands that pause a script coroutine. Wait reads seconds from stack slot 1 and
 * WaitMs reads milliseconds, and both yield one millisecond count, so Wait(2) yields 2000.
 */
using KeraLua;

namespace Briletro
{
	public static class CommonScriptCommands
	{
		public static readonly LuaNativeFunctionEntry[] Commands = {
            				new LuaNativeFunctionEntry( "Wait", Wait ),
            				new LuaNativeFunctionEntry( "WaitMs", WaitMs )
            			};


		private static int Wait( LuaState vm )
		{
			int wait;
			
			LuaHelper.FromStack ( vm, out wait, 1 );
			LuaHelper.Push ( vm, wait * 1000 );
			return LuaHelper.Yield ( vm, 1 );
		}

		private static int WaitMs( LuaState vm )
		{
			int wait;
			
			LuaHelper.FromStack ( vm, out wait, 1 );
			LuaHelper.Push ( vm, wait );
			return LuaHelper.Yield ( vm, 1 );
		}
	}
}
