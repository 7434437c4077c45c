/*
 * Keeps every registered UI in one list, ordered by draw priority and by increasing objectId, and
 * drives it once per frame through update(). update() first forwards a pending screen-size change,
 * then updates every UI, including ones added during the pass, then applies deletions queued by
 * delete(). Deletion finds UIs by binary search on objectId, which works because ids only grow and
 * new UIs are only appended. Exclusive control keeps a stack of controlling UIs: the newest one
 * stays unlocked while every other UIControllable is locked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// UIを一括管理するクラス
	/// </summary>
	public class UIManager
	{
		/// <summary>
		/// Set by calledChangedScreenSize and consumed at the start of the next update(), so
		/// several size changes in one frame cause a single recalculation.
		/// </summary>
		private bool changedScreenSizeFlag = false;

		// リストがUIの描画優先順位と完全に一致している
		private List<UIBase> uiList = new List<UIBase>();
		private List<UIBase> deleteList = new List<UIBase>();
		private List<UIControllable> listExclusiveControlLockingUI = new List<UIControllable>();

		/// <summary>
		/// Never reset, not even by absoluteDeleteAll, so ids stay strictly increasing and uiList
		/// stays sorted for BinarySearch.
		/// </summary>
		private int objectId = 1;
		private bool isExclusiveControlFlag = false;

		/// <summary>
		/// UIを新規に追加
		/// </summary>
		public void instantiateAndAdd(UIBase uiBase)
		{
			uiBase.objectId = objectId++;
			this.uiList.Add(uiBase);
			uiBase.Instantiate();
		}
		
		/// <summary>
		/// UIを削除予約する(次フレームで削除)
		/// </summary>
		public void delete(UIBase uiBase)
		{
			this.deleteList.Add(uiBase);
		}
		
		/// <summary>
		/// UIを即全削除する
		/// </summary>
		public void absoluteDeleteAll()
		{
			this.uiList.Clear();
			this.deleteList.Clear();
		}
		
		/// <summary>
		/// uiManager管理下の全ゲーム画面を更新　毎フレーム更新。
		/// MonoBehaviorのUpdateを進化させて
		/// より汎用的にしたもの
		/// </summary>
		public void update()
		{
			// Destroyed UIs can still be in the list until the delete step runs, so they are
			// skipped here.
			if (this.changedScreenSizeFlag == true) {
				this.changedScreenSizeFlag = false;
				// deleteで消えているものなど考慮して再計算
				for (int i = 0, loopSize = this.uiList.Count; i < loopSize; i++) {
					UIBase uiModel = this.uiList [i];
					if (uiModel.destroyedFlag == false) {
						uiModel.CalledChangedScreenSize ();
					}
				}
			}

			// The outer loop only updates the entries appended since the previous pass. For
			// example, with 3 UIs where one adds 2 during its Update, the first pass covers 0 to 2
			// and the second covers 3 to 4. It then stops, because the count stays at 5.
			int sizeCopyPre = 0; //int.MinValue の初期値だとsizeCopyPre != sizeCopyが直近のbreak後の再判定か判定できない
			int sizeCopy = this.uiList.Count;
			do {
				for (int i = sizeCopyPre ; i < sizeCopy; i++) { 
					// このループ内で動的にUI追加される可能性があるので必ずここでuiList.Countを呼び出す 参照：gameは可変的にUI追加するもの。
					this.uiList [i].Update ();
				}
				sizeCopyPre = sizeCopy;
				sizeCopy = this.uiList.Count;
			} while(sizeCopyPre < sizeCopy); // loop内でリスト追加された場合、その分もUpdateしたいので

			if (this.deleteList.Count > 0) {
				// idが若い旧UIは、基本、optionallistの先頭にあるので負荷の軽いsort()をあえて使わず、逆順ループで荒くremoveで対応
				// idをソートして二分探査検索(BinarySearch)法を使い、新UIから検索したいところだが、
				// リストに追加した順番が秩序的でない、FadeLayersとかが一瞬リストに入って、非同期処理の途中で消えていくのでダメ。
				for (int i = this.deleteList.Count - 1; i >= 0; i--) {
					UIBase deleteUI = this.deleteList [i];
					UIBase parentUI = deleteUI.parentUI;
					if(parentUI != null && parentUI.destroyedFlag == false )
					{
						// hideなのか(どっかでuiList.Add()して)renderQueueしたのか or 親Windowが消えた( != null (isNull扱い)) or 親ボタンが消えた場合でも-1になる
						(parentUI).optionalUI.Remove (deleteUI);
					}
					int arrayIndex = this.BinarySearch(deleteUI.objectId);
					if (arrayIndex >= 0) {
						this.uiList.RemoveAt (arrayIndex);
					}
					// NullReferrence( deleteUI.objectId )エラーが出た場合
					// GameObject.Destroy( hogehogebase.go ) をして
					// hogehogebaseをnullにしていないかご確認下さい。
					// そういう実装にした場合、上のparentUI.optionalUIの操作はNG
				}
				this.deleteList.Clear ();
			}
		}

		public void calledChangedScreenSize()
		{
			this.changedScreenSizeFlag = true;
		}

		/// <summary>
		/// 排他制御のUIを全てロック
		/// </summary>
		private void setExclusiveControl()
		{
			for (int i = 0, loopSize = this.uiList.Count; i < loopSize; i++) {
				UIControllable uiModel = this.uiList [i] as UIControllable;
				if (uiModel != null && uiModel.destroyedFlag == false) {
					uiModel.setLockByExclusiveControl (true);
				}
			}
			this.isExclusiveControlFlag = true;
		}
		
		/// <summary>
		/// 排他制御をかける
		/// </summary>
		public void setExclusiveControl( UIControllable exclusiveControlUI )
		{
			// Each call pushes onto the stack, so nested exclusive UIs can be released in turn.
			this.setExclusiveControl ();

			// 排他的にしたいUIを有効に
			exclusiveControlUI.setLockByExclusiveControl (false);
			// 排他制御中のUIとして登録
			this.listExclusiveControlLockingUI.Add (exclusiveControlUI);
		}
		
		/// <summary>
		/// 排他制御を解除する
		/// </summary>
		public void releaseExclusiveControl( UIControllable exclusiveControlUI )
		{
			// A UI that never took exclusive control is ignored, so a stray release leaves the
			// locks unchanged.
			if (this.listExclusiveControlLockingUI.Contains (exclusiveControlUI)) {
				for (int i = 0, loopSize = this.uiList.Count; i < loopSize; i++) {
					UIControllable uiModel = this.uiList [i] as UIControllable;
					if (uiModel != null && uiModel.destroyedFlag == false) {
						uiModel.setLockByExclusiveControl (false);
					}
				}
				this.isExclusiveControlFlag = false;

				//自分対象から除外
				this.listExclusiveControlLockingUI.Remove (exclusiveControlUI);
				// For example, if A and then B took control, releasing B relocks everything and
				// unlocks A alone.
				int lastId = this.listExclusiveControlLockingUI.Count;
				if (lastId >= 1) {
					//残っている直前の排他制御UIだけを有効に戻す
					this.setExclusiveControl ();
					this.listExclusiveControlLockingUI [lastId - 1].setLockByExclusiveControl (false);
				}
			}
		}
		
		/// <summary>
		/// 現在排他制御状態かを取得
		/// </summary>
		public bool isExclusiveControl()
		{
			return this.isExclusiveControlFlag;
		}

		/// <summary>
		/// UIのidをuiListから２分探査検索する
		/// 対象のものがない場合-1を返す。
		/// </summary>
		/// <returns>uiListからの要素番号</returns>
		/// <param name="id">UIID</param>
		public int BinarySearch(int id)
		{
			int l = 0;
			int u = this.uiList.Count;
			while (l < u) {
				int idx = (l + u) >> 1;
				int val = this.uiList [idx].objectId;
				if (id < val) {
					u = idx;
				} else if (id > val) { 
					l = idx + 1;
				} else {
					return idx;
				}
			}
			return -1;
		}
	}
}
