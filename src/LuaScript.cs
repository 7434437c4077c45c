/*
 * Owns one NLua interpreter and runs script text in it, decrypting with XXTEA first whenever a key
 * has been set. An embedded Lua helper keeps a table of coroutines keyed by integer. The CP2
 * methods register, resume and query those coroutines through three Lua functions that
 * LoadCoroutinePackage2 fetches once. Create must come before every other call, and
 * LoadCoroutinePackage2 must come before the CP2 methods.
 */
using System;
using NLua;
using KeraLua;
using UnityEngine;

namespace Briletro {
    public class LuaScript {
        public const int InvalidIndex = -1;
        
        const string CoroutinePackage2 =
@"
local _tbl={}
function cp2_regist(i, item)
	_tbl[i] = coroutine.create(item)
end
function cp2_resume(i, ...)
	local co = _tbl[i]
	if co ~= nil and coroutine.status(co) ~= 'dead' then
		return coroutine.resume(co, ...)
	end
	return 0
end
function cp2_isdead(i)
	local co = _tbl[i]
	if co == nil or coroutine.status(co) == 'dead' then
		return true
	end
	return false
end
";

        NLua.Lua _env;
        LuaFunction _addFunction;
        LuaFunction _resumeFunction;
        LuaFunction _isdeadFunction;
        byte[] _xxteaKey;

        public LuaScript() {}

        public void Create() {
            _env = new NLua.Lua();
        }

        public void Destroy() {
            if(_env != null) {
                _env.Close();
                _env = null;
            }
        }

        public bool ExecuteString(UnityEngine.Object res) {
            TextAsset textAsset = res as TextAsset;
            if (textAsset == null) {
                return false;
            }
            return ExecuteStringBinary(textAsset.bytes);
        }
        public bool ExecuteStringBinary(byte[] data) {
            if(_xxteaKey != null) {
                data = XXTEA.Decrypt(data, _xxteaKey);
            }
            // Script errors surface as exceptions from DoString, so true is returned only when the
            // chunk ran.
            _env.DoString(data);
            return true;
        }

        public void LoadCoroutinePackage2() {
            _env.DoString(CoroutinePackage2);
            // Cached so that CP2 calls skip a global lookup; these fields stay null until this
            // method runs.
            _addFunction = _env.GetFunction("cp2_regist");
            _resumeFunction = _env.GetFunction("cp2_resume");
            _isdeadFunction = _env.GetFunction("cp2_isdead");
        }

        public void SetRegister(LuaNativeFunctionEntry[] entrys) {
            foreach(var entry in entrys) {
                // Each entry becomes a global in the interpreter; a repeated name replaces the
                // earlier function.
                _env[entry.name] = KeraLua.Lua.LuaNetFunction(entry.func);
            }
        }

        public object[] ExecuteGlobalFunction(string functionName, params object[] args) {
            LuaFunction func = _env.GetFunction(functionName);
            if(func == null) {
                // A missing global gives null rather than an exception, and callers must check for
                // it.
                return null;
            }
            return func.Call(args);
        }

        public void CP2_RegistCoroutine(int index, string functionName) {
            LuaFunction func = _env.GetFunction(functionName);
            if(func != null) {
                // An unknown function name is ignored, leaving any earlier coroutine at that index
                // in place; a known name replaces it.
                _addFunction.Call(index, func);
            }
        }

        public object[] CP2_ResumeCoroutine(int index, params object[] args) {
            // The Lua side takes the index first, so the arguments shift one place: index 4 with
            // ("a", 2) is passed as (4, "a", 2). The result is coroutine.resume's values, a
            // success flag and then the yielded values, or a single 0 when the coroutine is
            // missing or dead.
            object[] args_ = new object[args.Length + 1];
            args_[0] = index;
            for(int i = 0; i < args.Length; i++) {
                args_[i + 1] = args[i];
            }
            return _resumeFunction.Call(args_);
        }

        public bool CP2_IsDeadCoroutine(int index) {
            // An index that was never registered also counts as dead.
            return (bool)(_isdeadFunction.Call(index)[0]);
        }

        public void SetXXTEAKey(byte[] key) {
            // Applies to scripts executed after this call; null turns decryption off.
            _xxteaKey = key;
        }

        //- property
        public bool IsReady() { return _env != null; }
        public LuaState GetState() { return _env.LuaState; }
    }
}
