/*
 * Combines four conditions into one cached flag: the UI's own enable, the exclusive-control lock,
 * suspension and destruction. updateTotalizedEnableState recomputes the flag after any of these
 * inputs changes. It calls totalizedEnableStatedChanged only when the value flips, so subclasses
 * see changes, not every update.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 操作できるUI. 自分の有効/無効(setEnableControl), 排他制御によるロック, 隠れている状態をまとめて
	/// 「操作できるか」を決め, それが変わった時にtotalizedEnableStatedChangedを呼ぶ.
	/// </summary>
	public class UIControllable : UIBase
	{
		private bool enableControlFlag = true;
		private bool lockByExclusiveControlFlag;
		private bool totalizedEnableFlag = true;

		public UIControllable(UICanvas _uiCanvas) : base(_uiCanvas)
		{
		}

		public void setEnableControl(bool enable)
		{
			enableControlFlag = enable;
			updateTotalizedEnableState();
		}

		//! 操作できるか(自分の設定, 排他制御, 隠れているかをまとめたもの).
		public bool getEnableControl()
		{
			return totalizedEnableFlag;
		}

		//! UIManagerの排他制御から呼ばれる. 子UIの操作できるものも同じになる.
		public void setLockByExclusiveControl(bool lockFlag)
		{
			lockByExclusiveControlFlag = lockFlag;
			updateTotalizedEnableState();
			// The lock is passed down recursively to each optionalUI child that is a
			// UIControllable, so locking a parent locks its whole tree; children of other types
			// are skipped.
			for (int i = 0; i < optionalUI.Count; i++) {
				UIControllable child = optionalUI[i] as UIControllable;
				if (child != null) {
					child.setLockByExclusiveControl(lockFlag);
				}
			}
		}

		protected override void afterInstantiateOrResume(bool instantiate)
		{
			base.afterInstantiateOrResume(instantiate);
			// Suspend and resume change getSuspendFlag, so the flag is recomputed after the base
			// class has updated that state.
			updateTotalizedEnableState();
		}

		protected override void resetParamtersAtSuspend()
		{
			base.resetParamtersAtSuspend();
			updateTotalizedEnableState();
		}

		//! 操作できる状態が変わった時に呼ばれる.
		protected virtual void totalizedEnableStatedChanged(bool enable)
		{
		}

		private void updateTotalizedEnableState()
		{
			bool enable = enableControlFlag && lockByExclusiveControlFlag == false && getSuspendFlag() == false && destroyedFlag == false;
			if (enable != totalizedEnableFlag) {
				totalizedEnableFlag = enable;
				totalizedEnableStatedChanged(enable);
			}
		}
	}
}
