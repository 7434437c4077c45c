/*
 * Pairs a global name with a native function, so that LuaScript.SetRegister can expose the
 * function to Lua under that name.
 */
using KeraLua;

namespace Briletro {
    public class LuaNativeFunctionEntry {
        public string name;
        public LuaNativeFunction func;
        public LuaNativeFunctionEntry(string name, LuaNativeFunction func) {
            this.name = name;
            this.func = func;
        }
    }
}
