/*
 * Turns pointer callbacks, which can arrive at any time in a frame, into a stable per-frame
 * snapshot of button state. CanvasPartsButtonComponent forwards events here, and each handler
 * writes only the "unsync" fields. update() then copies them into the "sync" fields that every
 * getter reads, so update must run once per frame before state is queried. Clicks are queued as a
 * counter and released one per update. Drag data is copied only when drag was enabled at
 * construction; otherwise it reads as zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletro {
	public class CanvasPartsButton : CanvasPartsBase, ICanvasPartsButtonListener {
		// ボタンがカーソルが置いてあるか
		bool unsyncEnterFlag = false;
		/// <summary>
		/// Set by setEnterFlagAbsolutelyOnlyOneFrame and consumed by the next update, forcing the
		/// enter state true for that one snapshot.
		/// </summary>
		bool unsyncEnterFlagOnlyOneFrame = false;

		// 結果反映用
		bool syncEnterFlag;

		/// <summary>
		/// Pointer travel since the press, in converted screen coordinates rather than raw pixels.
		/// </summary>
		int unsyncDragX;
		int unsyncDragY;

		// 結果反映用
		int syncDragX;
		int syncDragY;
		/// <summary>
		/// The sync drag from the previous update, saved before it is overwritten, so a caller can
		/// take the per-frame delta as getDragX() - getLastDragX().
		/// </summary>
		int lastDragX;
		int lastDragY;

		bool enableDragFlag;

		bool	unsyncDraggingFlag = false;
		// 結果反映用
		bool	syncDraggingFlag;

		// スタート時間
		float	unsyncDraggingStartTime;
		// 結果反映用
		float	syncDraggingStartTime;

		int unsyncPointerX;
		int unsyncPointerY;

		// 結果反映用
		int syncPointerX;
		int syncPointerY;

		bool enablePushFlag = true;
		bool unsyncPushingFlag;

		// 結果反映用
		bool syncPushingFlag;

		/// <summary>
		/// Pending clicks. For example, two clicks arriving before one update make getPushedFlag
		/// true on two consecutive updates.
		/// </summary>
		int unsyncClickedCount;

		// 結果反映用
		int syncClickedCount;

		float unsyncKeyDownStartTime;
		float syncKeyDownStartTime;

		BoxCollider2D collider;

		/// <summary>
		/// obj must carry a BoxCollider2D and a RectTransform; setEnablePush and setSize use the
		/// collider without a null check.
		/// </summary>
		public CanvasPartsButton(UICanvas _canvas, GameObject obj, CanvasPartsButtonComponent canvasPartsButtonComponent, bool enableDragFlag)
			: base(_canvas, obj, obj.GetComponent<RectTransform>()){
			collider = obj.GetComponent<BoxCollider2D>();

			this.enableDragFlag = enableDragFlag;

			// 押された時
			canvasPartsButtonComponent.setListener(this);


		}

		public void OnPointerDrag(PointerEventData eventData){
			
			unsyncDraggingFlag = true;

			unsyncPointerX = UIGlobal.uiScreen.coords.convertFromActualScreenX((int)eventData.position.x);
			unsyncPointerY = UIGlobal.uiScreen.coords.convertFromActualScreenY((int)eventData.position.y);

			// Current position minus press position after both are converted. A press at converted
			// x 100 with the pointer now at 130 gives dragX 30.
			unsyncDragX = UIGlobal.uiScreen.coords.convertFromActualScreenX((int)eventData.position.x) - 
				UIGlobal.uiScreen.coords.convertFromActualScreenX((int)eventData.pressPosition.x);
			unsyncDragY = UIGlobal.uiScreen.coords.convertFromActualScreenY((int)eventData.position.y) - 
				UIGlobal.uiScreen.coords.convertFromActualScreenY((int)eventData.pressPosition.y);
		}


		public void OnPointerEndDrag(PointerEventData eventData){
			unsyncDraggingFlag = false;
		}
		
		public void OnPointerExit(PointerEventData eventData){
			// カーソルが外れた
			unsyncEnterFlag = false;
		}

		public void OnPointerEnter(PointerEventData eventData){
			// Re-entry only counts while the button is held, so this flag tracks whether a held
			// press is still over the button; a pointer merely hovering never sets it.
			if(false == unsyncPushingFlag) return;
			// カーソルが入った
			unsyncEnterFlag = true;
		}

		public void OnPointerUp(PointerEventData eventData){
            // 離した
            unsyncPushingFlag = false;
            unsyncDraggingFlag = false;
		}

		public void OnPointerDown(PointerEventData eventData){
            // 押した
            unsyncPushingFlag = true;

			// カーソルが入ってる判定を先に入れておく
			unsyncEnterFlag = true;

			unsyncDragX = 0;
			unsyncDragY = 0;

			// Unscaled time keeps press durations correct while Time.timeScale is zero or changed.
			unsyncKeyDownStartTime = Time.unscaledTime;

			// ドラッグ始まりの処理
			unsyncDraggingFlag = true;

			unsyncPointerX = UIGlobal.uiScreen.coords.convertFromActualScreenX((int)eventData.position.x);
			unsyncPointerY = UIGlobal.uiScreen.coords.convertFromActualScreenY((int)eventData.position.y);

			unsyncDraggingStartTime = unsyncKeyDownStartTime;

			
		}

		public void OnPointerClick(PointerEventData e){
			unsyncClickedCount++;
		}
		
		public override void update(){
			
			#region ボタン押下時処理

			if(true == enablePushFlag){

				syncKeyDownStartTime = unsyncKeyDownStartTime;
				syncPushingFlag = unsyncPushingFlag;


				// Only one queued click is released per update, and the pointer position is
				// captured with it.
				if( 1 <= unsyncClickedCount ){
					syncPointerX = unsyncPointerX;
					syncPointerY = unsyncPointerY;
					
					syncClickedCount = 1;
					unsyncClickedCount--;
				}else{
					syncClickedCount = 0;
				}

			}else{
				// While pushing is disabled, queued clicks are thrown away, so clicks made during
				// that time never show up later.
				syncPushingFlag = false;
				syncClickedCount = 0;
				unsyncClickedCount = 0;
			}

			syncEnterFlag = unsyncEnterFlag;		// カーソル位置に関するフラグはプッシュ可不可に関わらず全て取る
			if(true == unsyncEnterFlagOnlyOneFrame){
				syncEnterFlag = true;
				unsyncEnterFlagOnlyOneFrame = false;
			}
			#endregion


			#region ドラッグ判定

			if(enableDragFlag){

				// 位置は常に取得する
				syncPointerX = unsyncPointerX;
				syncPointerY = unsyncPointerY;

				lastDragX = syncDragX;
				lastDragY = syncDragY;

				// ドラッグ状態のコピー
				syncDraggingFlag = unsyncDraggingFlag;

				if(true == syncDraggingFlag){
					syncDraggingStartTime = unsyncDraggingStartTime;

					syncDragX = unsyncDragX;
					syncDragY = unsyncDragY;

				}else{
					// Zeroing the start time makes getDraggingTime return the full unscaled time
					// while not dragging, so that value only means something while getDraggingFlag
					// is true.
					syncDraggingStartTime = 0.0f;

					syncDragX = 0;
					syncDragY = 0;
				}

			}else{
				syncDraggingStartTime = 0.0f;

				syncDraggingFlag = false;

				syncDragX = 0;
				syncDragY = 0;
			}
			#endregion


		}

		// ボタンのプッシュ可不可を設定する
		public void setEnablePush(bool _enableFlag){
			// 有効/無効が変更された場合
			if(enablePushFlag != _enableFlag){
				// コライダーを設定
				collider.enabled = _enableFlag;
			}
			
			enablePushFlag = _enableFlag;
		}

		// クリックされた状態をクリアする
		public void clearPushedStatus(){
			// プッシュ時の判定
			syncPushingFlag = false;
			syncDraggingFlag = false;
			syncClickedCount = 0;
			// カーソルが入っていて、かつ押されていない扱いの状態にする
			unsyncEnterFlag = false;
			unsyncPushingFlag = false;
			unsyncDraggingFlag = false;
			unsyncClickedCount = 0;
		}

		// プッシュされた状態を強制的に設定する
		public void setPushedFlagAbsolutely(){
			// Fakes one click for the next update. If pushing is disabled at that moment, the
			// click is discarded.
			unsyncKeyDownStartTime = Time.unscaledTime;
			unsyncClickedCount = 1;
		}

		// 当たっている状態を１フレームだけ強制的に設定する
		public void setEnterFlagAbsolutelyOnlyOneFrame(){
			unsyncEnterFlagOnlyOneFrame = true;
		}

		// Syncデータはデータが確定済みのデータのこと
		// ここからデータを取る

		// プッシュ中かどうか
		public bool getPushingFlag()
        {
            return syncPushingFlag;
		}

		// プッシュされた時true
		public bool getPushedFlag()
        {
            if (1 <= syncClickedCount)
            {
				return true;
			}
			return false;
		}

		// カーソルが当たっているかどうか
		public bool getEnterFlag()
        {
            return syncEnterFlag;
		}

		// プッシュされてからどれだけ経過したか
		public float getPushingTime()
        {
            // Measured from the last press, so it keeps growing after release; check
            // getPushingFlag first.
            return Time.unscaledTime - syncKeyDownStartTime;
		}

		// ドラッグしているかどうか
		public bool getDraggingFlag()
        {
            return syncDraggingFlag;
		}

		// ドラッグ開始からどれだけ時間が経過したか
		public float getDraggingTime()
        {
            return Time.unscaledTime - syncDraggingStartTime;
		}

		// どれだけ引っ張ったか
		public int getDragX()
        {
            return syncDragX;
		}
		public int getDragY()
        {
            return syncDragY;
        }

        // １フレーム前にどれだけ引っ張ったか
        public int getLastDragX()
        {
            return lastDragX;
		}
		public int getLastDragY()
        {
            return lastDragY;
        }

        // どこを引っ張っているか
        public int getPointerX()
        {
            return syncPointerX;
		}

		public int getPointerY() {
			return syncPointerY;
		}


		public override void setSize(int _width, int _height) {
			base.setSize(_width, _height);
			
			// Keeps the hit area the same size as the visible rect.
			collider.size = new Vector2(_width, _height);
		}
		

		
		public void addUnityChildObj(CanvasPartsBase _childParts) {

			// Resets the child to the parent's origin before parenting; SetParent keeps that local
			// position.
			_childParts.setPositionChild(0, 0);
			_childParts.SetParent(this);
		}
		
	}




}
