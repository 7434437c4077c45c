/*
 * Keeps a static record of the screen size and gamepad button roles, and wraps Unity's Screen and
 * Application calls for resolution, orientation, sleep, URLs and quitting. Initialize must come
 * first: it stores the screen size that GetOriginalScreenSize, SetResolution and
 * SetScreenOrientationWithResolution scale from, sets Circle as Enter, and starts the subsystems
 * in a fixed order that Terminate undoes in exact reverse. The stored size changes only through
 * Initialize or Resize, not with later screen rotation.
 */
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! ハードウェア.
	//===============================================================
	public static class Hardware
	{
		//-----------------------------------------------------------
		/// @name 内部変数
		//-----------------------------------------------------------
		private static HardwareInitParam _param;		//! 初期化時パラメータ.
		/// <summary>
		/// Stored size, taken from Screen at Initialize or from DeviceInfo at Resize.
		/// </summary>
		private static int _screenWidth;				//! 画面の幅.
		private static int _screenHeight;				//! 画面の高さ.
		private static PadButtonMeaning _padButtonMeaning;		//! ゲームパッドボタン確定ボタン番号.
		/// <summary>
		/// Kept in step with _padButtonCancel by SetPadButtonEnter: one is always Circle and the
		/// other Cross.
		/// </summary>
		private static PadButton _padButtonEnter;				//! 確定ボタン.
		private static PadButton _padButtonCancel;				//! キャンセルボタン.

        //! セーフエリア.
        public static ScreenSafeArea screenSafeArea = new ScreenSafeArea();

        //-----------------------------------------------------------
        /// @name 初期化などに関する処理
        //-----------------------------------------------------------
        //! @brief 初期化.
        //! @param param HardwareInitParam初期化に必要な設定パラメータ
		public static void Initialize(HardwareInitParam param)
		{
			_param = param;

			_screenWidth = Screen.width;
			_screenHeight = Screen.height;

			SetPadButtonEnter(PadButtonMeaning.CircleIsEnter);

			// Started in this order and stopped by Terminate in exactly the opposite order, so any
			// new subsystem needs a matching slot in both.
			InputManager.Initialize();
			FileManager.Initialize();
			AssetManager.Initialize();
			ResourceManager.Initialize();
			SoundManager.Initialize();
			ShaderManager.Initialize();
			EffectManager.Initialize();
			DynamicsFieldManager.Initialize();
			MaterialPropertyEditor.Initialize();
			UrlConnectionManager.Initialize();

			// ゲーム用にoffにしとく（GyroHIDManagerから起動される時も多いかもしれないので、Initialize呼び出し後にこの処理を入れています）
			InputManager.SetGyroEnabled(false);
		}

		//! @brief 終了.
		public static void Terminate()
		{
			UrlConnectionManager.Terminate();
			MaterialPropertyEditor.Terminate();
			DynamicsFieldManager.Terminate();
			EffectManager.Terminate();
			ShaderManager.Terminate();
			SoundManager.Terminate();
			ResourceManager.Terminate();
			AssetManager.Terminate();
			FileManager.Terminate();
			InputManager.Terminate();
		}

		//! @brief サイズ変更.
		public static void Resize()
		{
			DisplayMetrics metrics;
			DeviceInfo.GetDisplayMetrics(out metrics);
			_screenWidth = metrics.width;
			_screenHeight = metrics.height;
		}

		//! @brief アプリケーションのMainから呼び出される最初に処理されるスクリプトを取得.
		//! 互換性切る前の処理。今後は使わない
		//! @return Application MonoBehaviour.
		public static MonoBehaviour GetEntryPoint()
		{
			// Only meaningful after Initialize has stored the parameter.
			return _param.entryPoint;
		}

		//-----------------------------------------------------------
		/// @name ゲームパッドの確定ボタン関連
		//-----------------------------------------------------------
		//! @brief 確定ボタン番号を指定.
		//! @param meaning ボタン配置番号.
		public static void SetPadButtonEnter(PadButtonMeaning meaning)
		{
			_padButtonMeaning = meaning;

			// Only CrossIsEnter puts Enter on Cross; every other value, CircleIsEnter included,
			// puts it on Circle.
			if (_padButtonMeaning != PadButtonMeaning.CrossIsEnter)
			{
				_padButtonEnter = PadButton.Circle;
				_padButtonCancel = PadButton.Cross;
			}
			else
			{
				_padButtonEnter = PadButton.Cross;
				_padButtonCancel = PadButton.Circle;
			}
		}

		//! @brief 確定ボタン番号を取得.
		//! ゲームパッドの機種に依存しない確定ボタン番号を取得.
		//! @return PadButton 確定ボタン番号.
		public static PadButton GetPadButtonEnter()
		{
			return _padButtonEnter;
		}

		//! @brief キャンセルボタン番号を取得.
		//! ゲームパッドの機種に依存しないキャンセルボタン番号を取得.
		//! @return PadButton キャンセルボタン番号.
		public static PadButton GetPadButtonCancel()
		{
			return _padButtonCancel;
		}

		//-----------------------------------------------------------
		/// @name 画面解像度の取得と変更に関する処理
		//-----------------------------------------------------------
		//! 画面回転状態の取得.
		public static bool IsLandscape()
		{
			// Uses the live Screen size; a square screen counts as landscape.
			return Screen.width < Screen.height ? false : true;
		}

		//! 画面回転によるサイズ補正前の解像度の取得.
		//! @param int width 幅.
		//! @param int height 高さ.
		public static void GetOriginalScreenSize(out int width, out int height)
		{
			// For a stored 1920x1080, IsDeviceLandscape holds and 1920 < 1080 fails, so 1920x1080
			// is returned; for a stored 1080x1920 the portrait branch returns 1080x1920.
			if (IsDeviceLandscape())
			{
				if (_screenWidth < _screenHeight)
				{
					width = _screenHeight;
					height = _screenWidth;
				}
				else
				{
					width = _screenWidth;
					height = _screenHeight;
				}
			}
			else
			{
				if (_screenWidth < _screenHeight)
				{
					width = _screenWidth;
					height = _screenHeight;
				}
				else
				{
					width = _screenHeight;
					height = _screenWidth;
				}
			}
		}

		//! @brief 解像度を指定.
		//! アスペクト比を維持した上で最大限高解像度にする.
		//! @param height 最大解像度.
		public static void SetResolution(int height)
		{
			// Ratio of the requested height to the shorter stored side, capped at 1 so the screen
			// is never scaled up: stored 1080x1920 with height 720 gives 0.667, with 1440 gives 1.
			float scale = Mathf.Min((float)height / (float)Mathf.Min(_screenWidth, _screenHeight), 1.0f);

			int width, height2;
			GetOriginalScreenSize(out width, out height2);

			// The cast truncates, so 1920 x 0.667 gives 1280; the current fullscreen mode is kept.
			Screen.SetResolution((int)(width * scale), (int)(height2 * scale), Screen.fullScreen);
		}

		//! @brief 画面スリープ状態を指定.
		//! @param b True keep screen active，False re-activate screen timeout.
		public static void SetIdleTimerDisabled(bool b)
		{
			if (b)
			{
				// NeverSleep keeps the display on; SystemSetting hands the timeout back to the
				// device settings.
				Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
			}
			else
			{
				Screen.sleepTimeout = UnityEngine.SleepTimeout.SystemSetting;
			}
		}

		//! @brief 最大解像度を指定して画面向きを指定.
		//! @param ScreenOrientation 画面向き.
		//! @param w 幅.
		//! @param h 高さ.
		public static void SetScreenOrientationWithSize(ScreenOrientation orientation, int w, int h)
		{
			// 希望する画面縦横と解像度縦横が合わない場合は入れ替える
			switch (orientation)
			{
			case ScreenOrientation.LandscapeLeft:
			case ScreenOrientation.LandscapeRight:
				// Landscape needs the longer side as width: 1080x1920 becomes 1920x1080.
				if (h > w)
				{
					int tmp = w;
					w = h;
					h = tmp;
				}
				break;

			case ScreenOrientation.Portrait:
			case ScreenOrientation.PortraitUpsideDown:
				// Portrait needs the longer side as height.
				if (w > h)
				{
					int tmp = w;
					w = h;
					h = tmp;
				}
				break;

			default:
				// AutoRotation and any other value leave orientation and resolution untouched.
				return;
			}

			// Orientation is set before the resolution that was swapped to match it.
			Screen.orientation = orientation;
			Screen.SetResolution(w, h, Screen.fullScreen);
		}

		//! @brief 最大解像度を指定して画面向きを指定.
		//! @param ScreenOrientation 画面向き.
		//! @param height 最大解像度.
		public static void SetScreenOrientationWithResolution(ScreenOrientation orientation, int height)
		{
			float scale = Mathf.Min((float)height / (float)Mathf.Min(_screenWidth, _screenHeight), 1.0f);

			int width, height2;
			GetOriginalScreenSize(out width, out height2);

			// Same scale as SetResolution, then swapped to fit the requested orientation.
			SetScreenOrientationWithSize(orientation, (int)(width * scale), (int)(height2 * scale));
		}

		//! @brief 画面向きを指定.
		//! @param ScreenOrientation 画面向き.
		public static void SetScreenOrientation(ScreenOrientation orientation)
		{
			// Keeps the current pixel count, only swapping width and height if the orientation
			// needs it.
			SetScreenOrientationWithSize(orientation, Screen.width, Screen.height);
		}

		//! @brief 画面向きの自動回転の有効化.
		//! @param landscapeLeft Landscape (home button on the right side)，
		//! @param landscapeRight Landscape (home button on the left side)，
		//! @param portrait Portrait (home button at the bottom)，
		//! @param portraitUpsideDown Portrait (home button at the top)
		public static void SetScreenAutoRotation(bool landscapeLeft, bool landscapeRight, bool portrait, bool portraitUpsideDown)
		{
			// Unity applies the four autorotate flags below only while orientation is
			// AutoRotation.
			Screen.orientation = ScreenOrientation.AutoRotation;

			Screen.autorotateToLandscapeLeft = landscapeLeft;
			Screen.autorotateToLandscapeRight = landscapeRight;
			Screen.autorotateToPortrait = portrait;
			Screen.autorotateToPortraitUpsideDown = portraitUpsideDown;
		}

		//! @brief 画面回転ロックの有効化.
		//! @param flag false：画面回転ロックOFF、true：画面回転ロックします
		public static void SetScreenOrientationLockFlag(bool flag)
		{
			if (flag)
			{
				ScreenOrientation orientation;

				// Locks to a fixed orientation that matches the live aspect; when the reported
				// orientation disagrees with it, LandscapeLeft or Portrait is chosen instead. For
				// example, Screen.orientation Portrait on a screen wider than tall locks to
				// LandscapeLeft.
				switch (Screen.orientation)
				{
				case ScreenOrientation.LandscapeLeft:
					if (IsLandscape())
						orientation = ScreenOrientation.LandscapeLeft;
					else
						orientation = ScreenOrientation.Portrait;
					break;

				case ScreenOrientation.LandscapeRight:
					if (IsLandscape())
						orientation = ScreenOrientation.LandscapeRight;
					else
						orientation = ScreenOrientation.Portrait;
					break;

				case ScreenOrientation.Portrait:
					if (IsLandscape())
						orientation = ScreenOrientation.LandscapeLeft;
					else
						orientation = ScreenOrientation.Portrait;
					break;

				case ScreenOrientation.PortraitUpsideDown:
					if (IsLandscape())
						orientation = ScreenOrientation.LandscapeLeft;
					else
						orientation = ScreenOrientation.PortraitUpsideDown;
					break;

				// AutoRotation and other values fall back to the aspect alone.
				default:
					if (IsLandscape())
						orientation = ScreenOrientation.LandscapeLeft;
					else
						orientation = ScreenOrientation.Portrait;
					break;
				}

				Screen.orientation = orientation;
			}
			else
			{
				// Unlocking returns to auto-rotation with whatever autorotate flags were set last.
				Screen.orientation = ScreenOrientation.AutoRotation;
			}
		}

		//! @brief 画面回転状態を取得 横持ち.
		//! @return true：橫持ち、false：縦持ち
		public static bool IsScreenOrientationLandscape()
		{
			ScreenOrientation orientation = Screen.orientation;
			// AutoRotation and unknown values give false here and in IsScreenOrientationPortrait,
			// so both can be false at once.
			if (orientation == ScreenOrientation.LandscapeLeft ||
				orientation == ScreenOrientation.LandscapeRight)
			{
				return true;
			}

			return false;
		}

		//! @brief 画面回転状態を取得 縦持ち.
		//! @return true：縦持ち、false：横持ち
		public static bool IsScreenOrientationPortrait()
		{
			ScreenOrientation orientation = Screen.orientation;
			if (orientation == ScreenOrientation.Portrait ||
				orientation == ScreenOrientation.PortraitUpsideDown)
			{
				return true;
			}

			return false;
		}

		//! @brief ブラウザを開く.
		//! Androidでは確認なしでそのままブラウザが起動。iOSでは確認ダイアログがシステムによって表示されます.
		public static void OpenUrl(string url)
		{
			Application.OpenURL(url);
		}

		//! @brief 終了.
		public static void Quit()
		{
			Application.Quit();
		}

		//-----------------------------------------------------------
		/// @name 内部処理
		//-----------------------------------------------------------
		//! デバイスは横持ちとして作られているかを調べる.
		private static bool IsDeviceLandscape()
		{
			// Judged from the stored size, not the live screen; equal sides count as landscape.
			return _screenWidth < _screenHeight ? false : true;
		}
	}
}
