/*
 * Shows a treasure-hunt minimap through a state machine that advances once per Update call. Start
 * picks a canvas, keeps the passed data and begins loading the minimap texture. StateLoad polls
 * that load each frame, and then Init builds the observer and the UITreasureHuntMap, gives it the
 * texture and place name, and sizes it to the canvas. StateUpdate waits for the map to report a
 * press, after which StateRelease frees the UI and the texture and returns to None, which
 * IsFinished reports. Destroy and StateRelease share the null-guarded Release, so a second call
 * skips anything already freed.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 「宝探し」地図を表示するシーン
	/// </summary>
	public class TreasureHuntMapMain : UIControllableObserverListner, IScene
	{
		/// <summary>ステートID</summary>
		private enum StateId
		{
			None = 0,	//未選択状態
			Load,		//ロード
			Init,		//初期化
			Update,		//常駐動作
			Release,	//削除
		}

		/// <summary>
		/// Starts at None, so IsFinished is already true before Start is called, and it is true
		/// again after StateRelease.
		/// </summary>
		private StateId stateId = StateId.None;

		private UICanvas uiCanvas = null;
		private LegacyUICreator uiCreator = null;

		//参照情報
		private FieldMessageResource messageResource;
		private MasterDatas masterDatas;

		private UIControllableObserver uiObserver = null;

		//アイテム情報
		private TreasureHuntMapData treasureHuntMapData;

		//ミニマップテクスチャ
		private IResource minimapTexRes = null;

		private UITreasureHuntMap uiTreasureHuntMap = null;

		/// <summary>コンストラクタ</summary>
		public TreasureHuntMapMain()
		{
		}

		/// <summary>イベントの開始</summary>
		public void Start(TreasureHuntMapData inTreasureHuntMapData, FieldMessageResource inMessageResource, LegacyUICreator inUICreator, MasterDatas inMasterDatas)
		{
			this.uiCanvas = UICanvasManager.getInstance().getCanvas(16);
			this.uiCreator = inUICreator;

			this.treasureHuntMapData = inTreasureHuntMapData;
			this.messageResource = inMessageResource;
			this.masterDatas = inMasterDatas;

			// Entering Load starts the texture request inside TransitionState itself, so Update
			// only polls that request from the next frame on.
			this.TransitionState(TreasureHuntMapMain.StateId.Load);
		}

		public void Update()
		{
			switch (this.stateId)
			{
				case TreasureHuntMapMain.StateId.Load:
					StateLoad();
					break;
				case TreasureHuntMapMain.StateId.Init:
					StateInit();
					break;
				case TreasureHuntMapMain.StateId.Update:
					StateUpdate();
					break;
				case TreasureHuntMapMain.StateId.Release:
					StateRelease();
					break;
			}
		}

		public void Destroy()
		{
			// 終了していない場合は、強制解放
			this.Release();
		}

		public bool IsFinished()
		{
			return (this.stateId == TreasureHuntMapMain.StateId.None);
		}

		/// <summary>ステートを切り替え</summary>
		private void TransitionState(TreasureHuntMapMain.StateId newState)
		{
			this.stateId = newState;

			switch (this.stateId)
			{
				case StateId.Load:
					Load();
					break;
				default:
					break;
			}
		}

		/// <summary>リソースの読み込み</summary>
		private void Load()
		{
			// For example, a mapImageId of 3 gives the resource name ui/108_minimap_3.
			string resourceName = "ui/108_minimap_" + this.treasureHuntMapData.mapImageId;

			this.minimapTexRes = ResourceManager.Load(resourceName);
		}

		/// <summary>リソース読み込み中</summary>
		private void StateLoad()
		{
			// Init must wait until the texture is ready, because it hands GetResource straight to
			// the map UI.
			if (!this.minimapTexRes.IsReady())
			{
				return;
			}

			this.TransitionState(TreasureHuntMapMain.StateId.Init);
		}


		/// <summary>初期化</summary>
		private void StateInit()
		{
			Init();
		}

		private void Init()
		{
			this.uiObserver = new UIControllableObserver(this.uiCanvas, this);
			UIGlobal.uiManager.instantiateAndAdd(this.uiObserver);

			// Looks up the map master record by mapId and turns its nameId into the place name set
			// as the map's text.
			MapData mapData = this.masterDatas.masterMapData.GetById(this.treasureHuntMapData.mapId);
			string mapName  = this.messageResource.placeNameMessage.GetMessage((int)mapData.nameId);

			//---
			this.uiTreasureHuntMap = new UITreasureHuntMap(this.uiCanvas, this.uiCreator);
			this.uiTreasureHuntMap.SetTexture(this.minimapTexRes.GetResource());
			this.uiTreasureHuntMap.SetMapName(mapName);

			// Sizes the touch area to the canvas at once, because CalledChangedScreenSize only
			// repeats this after a later resize.
			this.LocateObjects();

			// 終了待機状態に遷移
			this.TransitionState(TreasureHuntMapMain.StateId.Update);
		}

		/// <summary>常駐動作</summary>
		private void StateUpdate()
		{
			if (this.uiTreasureHuntMap.GetPushedFlag())
			{
				this.TransitionState(TreasureHuntMapMain.StateId.Release);
			}
		}

		//---
		private void StateRelease()
		{
			this.Release();

			this.TransitionState(TreasureHuntMapMain.StateId.None);
		}

		/// <summary>終了処理</summary>
		private void Release()
		{
			if (this.uiObserver != null)
			{
				this.uiObserver.setDestroyImmediately();
				this.uiObserver = null;
			}
			
			//---
			if (this.uiTreasureHuntMap != null)
			{
				this.uiTreasureHuntMap.Destroy();
				this.uiTreasureHuntMap = null;
			}

			//---
			if (this.minimapTexRes != null)
			{
				ResourceManager.UnloadImmidiate(this.minimapTexRes);
				this.minimapTexRes = null;
			}
		}

		public void CalledChangedScreenSize()
		{
			// Relayout runs only in the Update state, the one case left for default, because in
			// None, Load and Init the map UI has not been built yet and LocateObjects would
			// dereference null.
			switch (this.stateId)
			{
				case TreasureHuntMapMain.StateId.None:
				case TreasureHuntMapMain.StateId.Load:
				case TreasureHuntMapMain.StateId.Init:
				case TreasureHuntMapMain.StateId.Release:
					break;
				default:
					this.LocateObjects();
					break;
			}
		}

		public void TotalizedEnableStatedChanged(bool b)
		{
			// ポーズ中に表示されているUIを無効化
			if (this.uiTreasureHuntMap != null)
			{
				this.uiTreasureHuntMap.SetEnableControl(b);
			}
		}
		
		private void LocateObjects()
		{
			// 地図の表示位置をリサイズさせる
			this.uiTreasureHuntMap.SetSize(this.uiCanvas.getWidth(), this.uiCanvas.getHeight());
		}
	}
}
