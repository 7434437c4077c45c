using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! アプリケーションのエントリーポイント.
	//! The engine creates it on the first GameObject; Hardware.GetEntryPoint() returns it.
	//===============================================================
	public class GameMain : SingletonBehaviour<GameMain>
	{
		//-----------------------------------------------------------
		/// @name 内部変数
		//-----------------------------------------------------------
		private List<IPostUpdateable> _postUpdateables = new List<IPostUpdateable>();						//! 毎フレーム最後に呼ぶもの.
		private List<IBehaviourLateUpdateable> _lateUpdateables = new List<IBehaviourLateUpdateable>();	//! LateUpdateで呼ぶもの.
		private IScene _scene;			//! 実行中のシーン.
		private int _screenWidth;		//! 前のフレームの画面の幅.
		private int _screenHeight;		//! 前のフレームの画面の高さ.

		//-----------------------------------------------------------
		/// @name 登録
		//-----------------------------------------------------------
		//! @brief 毎フレーム、シーンの更新の後に呼ぶものを登録.
		public void AddPostUpdatable(IPostUpdateable postUpdateable)
		{
			_postUpdateables.Add(postUpdateable);
		}

		//! @brief 登録解除.
		public void RemovePostUpdatable(IPostUpdateable postUpdateable)
		{
			_postUpdateables.Remove(postUpdateable);
		}

		//! @brief LateUpdateで呼ぶものを登録.
		public void AddBehaviourLateUpdateable(IBehaviourLateUpdateable lateUpdateable)
		{
			_lateUpdateables.Add(lateUpdateable);
		}

		//! @brief 登録解除.
		public void RemoveBehaviourLateUpdateable(IBehaviourLateUpdateable lateUpdateable)
		{
			_lateUpdateables.Remove(lateUpdateable);
		}

		//-----------------------------------------------------------
		/// @name エンジンから呼ばれる処理
		//-----------------------------------------------------------
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		void Start()
		{
			HardwareInitParam param = new HardwareInitParam();
			param.entryPoint = this;
			Hardware.Initialize(param);

			_screenWidth = Screen.width;
			_screenHeight = Screen.height;
			Hardware.screenSafeArea.Update();
			ApplyScreenLayout();

			// The title flow becomes the first scene once it is written; until then none runs.
			_scene = null;
		}

		void Update()
		{
			// The engine sends no message when the screen changes size (rotation, window) or its
			// safe area moves, so both are watched here and handed on to Hardware and the UI.
			bool resized = Screen.width != _screenWidth || Screen.height != _screenHeight;
			if (resized)
			{
				_screenWidth = Screen.width;
				_screenHeight = Screen.height;
				Hardware.Resize();
			}
			if (Hardware.screenSafeArea.Update() || resized)
			{
				ApplyScreenLayout();
				UIGlobal.uiManager.calledChangedScreenSize();
			}

			FileManager.Update();
			UrlConnectionManager.Update();
			UIGlobal.uiManager.update();

			if (_scene != null)
			{
				_scene.Update();
				if (_scene.IsFinished())
				{
					_scene.Destroy();
					_scene = null;
				}
			}

			// A copy is walked, so an entry may add or remove entries from its own call; one removed
			// meanwhile is skipped, one added meanwhile runs from the next frame.
			foreach (IPostUpdateable postUpdateable in _postUpdateables.ToArray())
			{
				if (_postUpdateables.Contains(postUpdateable))
				{
					postUpdateable.PostUpdate();
				}
			}
		}

		void LateUpdate()
		{
			foreach (IBehaviourLateUpdateable lateUpdateable in _lateUpdateables.ToArray())
			{
				if (_lateUpdateables.Contains(lateUpdateable))
				{
					lateUpdateable.BehaviourLateUpdate();
				}
			}
		}

		void OnApplicationQuit()
		{
			Hardware.Terminate();
		}

		//-----------------------------------------------------------
		/// @name 内部処理
		//-----------------------------------------------------------
		//! 画面の大きさとセーフエリアをUIの座標系へ.
		private void ApplyScreenLayout()
		{
			ScreenSafeArea safeArea = Hardware.screenSafeArea;
			UIGlobal.uiScreen.coords.setSafeArea(safeArea.GetLeft(), safeArea.GetRight(), safeArea.GetTop(), safeArea.GetBottom());
			UIGlobal.uiScreen.coords.update();
		}
	}
}
