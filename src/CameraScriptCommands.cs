using KeraLua;

namespace Briletro
{
	/// <summary>
	/// The camera commands that ScriptManager gives every script. The scripts that ship with the
	/// game move no camera, so the set is empty; a script waiting on rCMD_CamWait waits on
	/// CameraManager.IsScriptCameraProcess.
	/// </summary>
	public static class CameraScriptCommands
	{
		public static readonly LuaNativeFunctionEntry[] Commands = {
		};
	}
}
