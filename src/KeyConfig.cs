/*
 * Maps abstract actions to keys: back reads Escape through InputManager, menu decide reads the
 * release of Return or Space directly from Unity's Input, and any other action type returns false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 操作の意味とキーの結び付け. 戻るはEscape(端末の戻るキーもこれになる), メニューの決定はReturnとSpace.
	/// </summary>
	public static class KeyConfig
	{
		//! 戻るの操作がこのフレームで押されたか.
		public static bool ActionBackDown()
		{
			return InputManager.GetKeyDown(KeyCode.Escape);
		}

		//! 操作のキーがこのフレームで離されたか.
		public static bool ActionUp(KeyActionType type)
		{
			switch (type) {
			case KeyActionType.MenuDecide:
				return Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space);
			}
			return false;
		}
	}
}
