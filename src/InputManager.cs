using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! 入力管理.
	//! Reads the engine's Input, which the player loop refreshes each frame, so it has no
	//! per-frame work of its own.
	//===============================================================
	public static class InputManager
	{
		//-----------------------------------------------------------
		// @name 初期化・終了.
		//-----------------------------------------------------------
		//! @brief 初期化.
		public static void Initialize()
		{
		}

		//! @brief 終了.
		public static void Terminate()
		{
			SetGyroEnabled(false);
		}

		//-----------------------------------------------------------
		// @name ジャイロ.
		//-----------------------------------------------------------
		//! @brief ジャイロの有効化.
		//! @param b true:有効、false:無効
		public static void SetGyroEnabled(bool b)
		{
			Input.gyro.enabled = b;
		}

		//-----------------------------------------------------------
		// @name キー・マウス.
		//-----------------------------------------------------------
		//! @brief キーがこのフレームで押されたか.
		public static bool GetKeyDown(KeyCode key)
		{
			return Input.GetKeyDown(key);
		}

		//! @brief マウスボタン（タッチ）がこのフレームで押されたか.
		//! @param button 0:左、1:右、2:中
		public static bool GetMouseButtonDown(int button)
		{
			return Input.GetMouseButtonDown(button);
		}
	}
}
