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
		private ScriptContainer _bootScript;	//! 起動スクリプト.
		private bool _bootScriptStarted;		//! 起動スクリプトのコルーチンを開始したか.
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
			StartPlatformServices();

			_screenWidth = Screen.width;
			_screenHeight = Screen.height;
			Hardware.screenSafeArea.Update();
			ApplyScreenLayout();

			// The boot script's coroutine starts once the file has loaded (see Update).
			ScriptManager.Initialize();
			_bootScript = ScriptManager.GetContainer();
			_bootScript.RegistCoroutine("boot");
			_bootScript.LoadExecute("boot", new LuaNativeFunctionEntry[0]);

			// The first scene is the title flow; after the login it hands over to the field.
			TitleMain title = new TitleMain(GlobalData.saveData, GlobalData.gameConfigData, pushTool);
			title.Start();
			_scene = title;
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
			ResourceManager.Update();
			if (Application.platform == RuntimePlatform.Android)
			{
				xigncode.Update();
			}
			UrlConnectionManager.Update();

			if (!_bootScriptStarted && !_bootScript.IsLoading)
			{
				_bootScript.StartCoroutine("boot");
				_bootScriptStarted = true;
			}
			ScriptManager.Update();
			EffectManager.Update();

			UIGlobal.uiManager.update();

			if (_scene != null)
			{
				_scene.Update();
				if (_scene.IsFinished())
				{
					TitleMain title = _scene as TitleMain;
					IScene next = (title != null) ? title.nextScene : null;
					_scene.Destroy();
					_scene = next;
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
			StopPlatformServices();
			ScriptManager.ReleaseContainer(_bootScript);
			ScriptManager.Terminate();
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

		//-----------------------------------------------------------
		/// @name プラットフォームサービス (platform branch)
		//-----------------------------------------------------------
		public Purchaser purchaser = new Purchaser();								//! 課金. The shop sets its listener.
		public TrackingTool trackingTool = new TrackingTool();						//! 計測.
		public SocialService socialService = new SocialService();					//! ソーシャル.
		public CrashReportingTool crashReportingTool = new CrashReportingTool();	//! クラッシュレポート.
		public Xigncode xigncode = new Xigncode();									//! チート対策, reached through the Java bridge: Android only.
		public FacebookService facebookService = new FacebookService();
		public PushTool pushTool = new PushTool();									//! プッシュ通知. The title starts it once signed in.

		void StartPlatformServices()
		{
			crashReportingTool.Initialize();
			if (Application.platform == RuntimePlatform.Android)
			{
				xigncode.Initialize();
			}
			trackingTool.Initialize(GlobalData.gameConfigData.GetAppId());
			facebookService.SetFacebookServiceListener(trackingTool);
			facebookService.Initialize();
			socialService.Initialize();
			purchaser.Initialize();
		}

		void StopPlatformServices()
		{
			purchaser.Terminate();
			pushTool.Terminate();
			socialService.Terminate();
			facebookService.Terminate();
			trackingTool.Terminate();
			xigncode.Terminate();
			crashReportingTool.Terminate();
		}

		void OnApplicationPause(bool pauseStatus)
		{
			crashReportingTool.OnApplicationPause(pauseStatus);
			if (Application.platform == RuntimePlatform.Android)
			{
				xigncode.OnApplicationPause(pauseStatus);
			}
			facebookService.OnApplicationPause(pauseStatus);
		}
	}
}
