namespace Briletro
{
	/// <summary>
	/// The script camera part of CameraManager: the resume test of ScriptManager's rCMD_CamWait.
	/// </summary>
	public static partial class CameraManager
	{
		//! @brief スクリプトカメラ処理中か. No script camera is started here, so it is always false.
		public static bool IsScriptCameraProcess()
		{
			return false;
		}
	}
}
