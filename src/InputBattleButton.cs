/*
 * Holds one battle input, made of a chosen command button and a target choice, each with its own
 * flag. Reset returns both to none, and a button index of -1 means no button. SetCommand and
 * SetTarget are independent, so one input can carry both a command and a target.
 */
using UnityEngine;

namespace Briletro {
	//----------------------------------------------------------
	//戦闘中の入力情報
	//----------------------------------------------------------
	public class InputBattleButton {
		//コマンド系
		public int CommandId;
		public bool CommandCritical;
		public int CommandButtonIndex;

		public bool IsCommandButton;

		//ターゲティング系
		public int TargetId;
		public bool IsTargetButton;

		//--------------------------------------------------
		public InputBattleButton() {
			// Starts in the cleared state, so a new instance has button index -1 rather than 0.
			Reset();
		}

		//--------------------------------------------------
		//キャンセルとほとんど内容が同じだけど
		//スタックの性質上、上がり下がりで処理が違うので、あえて分ける
		//データが見難くなるので、row要素は書かない
		public void Reset() {
			CommandId = 0;
			CommandButtonIndex = -1;
			CommandCritical = false;
			IsCommandButton = false;

			TargetId = 0;
			IsTargetButton = false;
		}

		public void SetCommand( int commandId, int buttonIndex, bool criticalFlag ) {
			CommandId = commandId;
			CommandButtonIndex = buttonIndex;
			CommandCritical = criticalFlag;
			// The flag tells a real command apart from a command ID of 0.
			IsCommandButton = true;
		}

		public void SetTarget( int targetId ) {

			TargetId = targetId;
			// Set separately from the command flag, so choosing a target does not affect a chosen
			// command.
			IsTargetButton = true;
		}
	}
}
