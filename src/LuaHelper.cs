/*
 * Static wrappers over the KeraLua C API that move bool, int, float and string values between C#
 * and a Lua stack. They also yield and read values from NLua call results. Push places a value on
 * top; FromStack reads at a given index without popping; Pop reads the top through FromStack and
 * then removes it.
 */
using UnityEngine;
using KeraLua;

namespace Briletro {
    public static class LuaHelper {
        // method Push
        public static void Push(LuaState vm, bool value) {
            // Lua booleans cross the C API as ints, so true becomes 1 and false becomes 0.
            Lua.LuaPushBoolean(vm, value ? 1 : 0);
        }
        public static void Push(LuaState vm, int value) {
            // Ints and floats both become Lua numbers; there is no separate integer push here.
            Lua.LuaPushNumber(vm, value);
        }
        public static void Push(LuaState vm, float value) {
            Lua.LuaPushNumber(vm, value);
        }
        public static void Push(LuaState vm, string value) {
            Lua.LuaPushString(vm, value);
        }

        // method Pop
        public static void Pop(LuaState vm, out bool value) {
            FromStack(vm, out value, -1);
            // lua_settop with -2 lowers the top by one, removing exactly the value just read.
            Lua.LuaSetTop(vm, -1 - 1);
        }
        public static void Pop(LuaState vm, out int value) {
            FromStack(vm, out value, -1);
            Lua.LuaSetTop(vm, -1 - 1);
        }
        public static void Pop(LuaState vm, out float value) {
            FromStack(vm, out value, -1);
            Lua.LuaSetTop(vm, -1 - 1);
        }
        public static void Pop(LuaState vm, out string value) {
            FromStack(vm, out value, -1);
            Lua.LuaSetTop(vm, -1 - 1);
        }

        // method FromStack
        public static void FromStack(LuaState vm, out bool    value, int index) { value = (Lua.LuaToBoolean(vm, index) != 0) ? true : false; }
        public static void FromStack(LuaState vm, out byte    value, int index) { value = (byte)Lua.LuaNetToNumber(vm, index); }
        /// <summary>
        /// The cast truncates toward zero, so a Lua number 3.9 reads as 3 and -3.9 reads as -3. The
        /// byte and float overloads cast the same way.
        /// </summary>
        public static void FromStack(LuaState vm, out int     value, int index) { value = (int)Lua.LuaNetToNumber(vm, index); }
        public static void FromStack(LuaState vm, out float   value, int index) { value = (float)Lua.LuaNetToNumber(vm, index); }
        public static void FromStack(LuaState vm, out string  value, int index) {
            uint size = 0;
            value = Lua.LuaToLString(vm, index, out size).ToString();
        }
        
        // method Yield
        public static int Yield(LuaState vm) { return Lua.LuaYield(vm, 0); }
        /// <summary>
        /// n is the number of values on top of the stack handed back to the resume call; the other
        /// overload yields none.
        /// </summary>
        public static int Yield(LuaState vm, int n) { return Lua.LuaYield(vm, n); }

        /// <summary>
        /// NLua returns a Lua float as double and a Lua integer as long, so the value is converted
        /// to double before being cast to int.
        /// </summary>
        public static void FromResult(object[] result, out int     value, int index) { value = (int)System.Convert.ToDouble(result[index]); }
        /// <summary>
        /// Casts directly, so a null result gives null and a result of any other non-string type
        /// throws InvalidCastException.
        /// </summary>
        public static void FromResult(object[] result, out string  value, int index) { value = (string)result[index]; }

        // from LuaNet
        public static LuaState LuaNetGetMainState(LuaState vm) { return Lua.LuaNetGetMainState(vm); }
    }
}
