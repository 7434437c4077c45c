/*
 * Drives a screenshot scene through a state machine that advances one step per Update call. Start
 * records the field, the context and the boot type, then enters Load, which falls through to Init.
 * Init creates a hidden flash fade, follows canvas orientation changes and, for CameraMan, opens
 * the snap menu. Other boot types go straight to saving, while CameraMan waits in Update for a
 * touch off the menu or for the End button. Entering StartScreenshotSave requests authorization.
 * Once granted, the image is saved while the field is suspended, a white flash fades out, and the
 * scene returns to Update or goes to Release. A denied permission shows an alert or a log message
 * instead, and Release tears down the alert, the flash and the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Briletro
{
	public class ScreenshotMain : IScene
	{
		/// <summary>
		/// Seconds the white flash takes to fade to transparent in StateWaitUIVisible.
		/// </summary>
		const float flashTime = 0.4f;

		enum StateId
		{
			Null,
			Load,
			Init,
			Update,
			StartScreenshotSave,
			WaitScreenshotSave,
			WaitUIVisible,
			WaitFade,
			WaitAlert,
			Release,
		}

		/// <summary>
		/// Null is the enum's first value and so the default, which makes IsFinished true before
		/// Start is called and after StateRelease.
		/// </summary>
		StateId			_state;
		FieldMain		_field;
		FieldContext	_fieldContext;
		FieldMessageResource _message;
		LegacyUICreator _uiCreator;
		ScreenshotType	_bootType;
		UIPopupWindow	_alert;

		LegacyUIFade	cameraFlash;

		//! CameraMan: the snap menu (its filters put their effect on the field camera; End leaves).
		UICameraSnapMenu	_snapMenu;
		/// <summary>
		/// Set by the End button; StateUpdate reads it on its next run and moves to Release.
		/// </summary>
		bool				_snapMenuEnd;

		public ScreenshotMain()
		{
		}

		public void Start(ScreenshotType type, FieldMain field, FieldContext fieldContext, LegacyUICreator uiCreator)
		{
			_field = field;
			_fieldContext = fieldContext;
			_bootType = type;
			_message = fieldContext.messageResource;
			_uiCreator = uiCreator;
			SetState(StateId.Load);
		}

		public void Destroy()
		{
			Release();
		}

		public void Update()
		{
			switch(_state)
			{
			case StateId.Load:						StateLoad();							break;
			case StateId.Init:						StateInit();							break;
			case StateId.Update:					StateUpdate();							break;
			case StateId.StartScreenshotSave:		StateStartScreenshotSave();				break;
			case StateId.WaitScreenshotSave:		StateWaitScreenshotSave();				break;
			case StateId.WaitUIVisible:				StateWaitUIVisible();					break;
			case StateId.WaitFade:					StateWaitFade();						break;
			case StateId.WaitAlert:					StateWaitAlert();						break;
			case StateId.Release:					StateRelease();							break;
			}
		}

		public bool IsFinished()
		{
			return (_state == StateId.Null);
		}

		public ScreenshotType GetBootType()
		{
			return _bootType;
		}

		/// <summary>
		/// Entry actions run only for Load and StartScreenshotSave. The authorization request is
		/// therefore sent once, on entry, and StateStartScreenshotSave then polls it each frame.
		/// </summary>
		private void SetState(StateId state)
		{
			_state = state;

			switch(_state)
			{
			case StateId.Load:						Load();										break;
			case StateId.StartScreenshotSave:		Screenshot.RequestAuthorization();			break;
			}
		}

		private void Load()
		{
		}

		private void Init()
		{
			// フェード生成.
            cameraFlash = CreateFade(UICanvasManager.getInstance().getCanvas(30).canvasTransform);
			// Stays hidden until a save finishes and StateWaitScreenshotSave turns it white and
			// active.
			cameraFlash.gameObject.SetActive(false);

			_fieldContext.canvasOrientation.didChangeNotification += Resize;
			// Called once directly so the flash fits the current orientation, not only after the
			// next change.
			Resize(_fieldContext.canvasOrientation);

			if(_bootType == ScreenshotType.CameraMan)
			{
				CreateSnapMenu();
			}
		}

		//! The snap menu on the field's HUD canvas, which the picture leaves out.
		private void CreateSnapMenu()
		{
			_snapMenu = new UICameraSnapMenu(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD), _uiCreator);
			_snapMenu.SetOnButtonEvent(UICameraSnapMenu.ButtonType.End, OnSnapMenuEnd);
			_snapMenu.SetOnFilterEvent(UICameraSnapMenu.FilterType.Monochrome, SetPostEffect<Monochrome>);
			_snapMenu.SetOnFilterEvent(UICameraSnapMenu.FilterType.Sepia, SetPostEffect<Sepia>);
			_snapMenu.Show();
		}

		private bool IsOnSnapMenu(Vector2 screenPoint)
		{
			// The menu is looked up by the name "CameraSnapMenu". If it is not found, a touch
			// anywhere counts as off the menu.
			RectTransform menu = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD).canvasTransform.Find("CameraSnapMenu") as RectTransform;
			return menu != null && menu.RectangleContainsScreenPoint(screenPoint, null);
		}

		private void OnSnapMenuEnd()
		{
			_snapMenu.Close();
			_snapMenuEnd = true;
		}

		//! Turns the post effect T of the field camera on or off (made on first use).
		private void SetPostEffect<T>(bool enable) where T : IPostEffect
		{
			Camera camera = CameraManager.Camera;
			if(camera == null)
			{
				return;
			}
			T effect = camera.GetComponent<T>();
			// When the effect is missing and is being disabled, nothing is added. For example,
			// turning Sepia off before it was ever on adds no component.
			if(effect == null)
			{
				if(!enable)
				{
					return;
				}
				effect = camera.gameObject.AddComponent<T>();
			}
			effect.enabled = enable;
		}

		private LegacyUIFade CreateFade(Transform parent)
		{
			RawImage image = _uiCreator.CreateRawImage();
			GameObject go = image.gameObject;
			LegacyUIFade fade = go.AddComponent<LegacyUIFade>();
			go.transform.SetParent(parent, false);
			fade.SetCurrentColor(new Color(0, 0, 0, 1.0f));

			return fade;
		}

		private void CreateAlert(string title, string msg)
		{
			// The alert is reused: a second denial only swaps the title and text and resumes the
			// existing window.
			if( _alert == null )
			{
				_alert = UIPopupWindow.createNewPopupWindowWithOK(title, msg, _message.commonMessage.GetMessage(101));
				_alert.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(_alert);
			}
			else
			{
				_alert.setTitle(title);
				_alert.setText(msg);
				_alert.resume();
			}

            _alert.setDefaultPosition();
		}

		private void Resize(LegacyUICanvasAutorotation sender)
		{
			cameraFlash.Resize(sender);
		}

		private void Release()
		{
			// Release can run twice, from StateRelease and from Destroy. The null checks below
			// make the second pass skip the alert, the flash and the menu.
			_fieldContext.canvasOrientation.didChangeNotification -= Resize;

			if(_alert != null)
			{
				_alert.setDestroyImmediately();
				_alert = null;
			}

			if(cameraFlash != null)
			{
				UnityEngine.Object.DestroyImmediate(cameraFlash.gameObject);
				cameraFlash = null;
			}

			// Closing turns every filter off.
			if(_snapMenu != null)
			{
				_snapMenu.Close();
				_snapMenu.Destroy();
				_snapMenu = null;
			}
		}

		private void StateLoad()
		{
			SetState(StateId.Init);
		}

		private void StateInit()
		{
			Init();

			if(_bootType == ScreenshotType.CameraMan)
			{
				SetState(StateId.Update);
			}
			else
			{
				SetState(StateId.StartScreenshotSave);
			}
		}

		/// <summary>
		/// CameraMan: the snap menu runs; a touch on the picture (on no UI) takes it, and the
		/// menu's End leaves.
		/// </summary>
		private void StateUpdate()
		{
			if(_snapMenu == null)
			{
				return;
			}
			_snapMenu.Update();
			if(_snapMenuEnd)
			{
				SetState(StateId.Release);
			}
			else if(InputManager.GetMouseButtonDown(0) && !IsOnSnapMenu(Input.mousePosition))
			{
				SetState(StateId.StartScreenshotSave);
			}
		}

		private void StateStartScreenshotSave()
		{
			if(!Screenshot.IsRequestAuthorizationFinished())
			{
				return;
			}

			// Progress is counted once authorization finishes, before the status is checked, so a
			// denied attempt is counted too.
			_fieldContext.missionManager.CountProgress(MissionAchievementMissionCategory.ScreenShot, 1);

			ScreenshotAuthorizationStatus authorizationStatus = Screenshot.GetAuthorizationStatus();

			// A status of 0 is accepted the same way as Authorized.
			if( ((int)authorizationStatus == 0) ||
                (authorizationStatus == ScreenshotAuthorizationStatus.Authorized)    )
			{
				// Named from local time down to the second in the yyyy-MM-dd-HH-mm-ss pattern.
				string fileName = "Screenshot_" + System.DateTime.Now.ToString ("yyyy-MM-dd-HH-mm-ss") + ".png";
				// The field is suspended for the save and resumed in StateWaitScreenshotSave,
				// whether the save succeeds or fails.
				_field.OnSuspendScreenShot();
				Screenshot.Save(fileName);
				SetState(StateId.WaitScreenshotSave);
			}
			else
			{
				int errorTitleMessageId = -1;
				int errorMessageId = -1;

				// Restricted leaves both ids at -1, so only log message 3011 is written. Any other
				// status sets ids 201 and 202 and opens the alert.
				if(authorizationStatus == ScreenshotAuthorizationStatus.Restricted)
				{
					// ignore to alert
				}
				else
				{
					// request permission as other authorizationStatus
					errorTitleMessageId = 201;
					errorMessageId = 202;
				}

				if((errorTitleMessageId == -1) || (errorMessageId == -1))
				{
					_fieldContext.uiLogWindowController.AddSystemLogMessage(ChatCategory.ScreenShot, _message.fieldMessage.GetMessage(3011));

					if(_bootType == ScreenshotType.CameraMan)
					{
						SetState(StateId.Update);
					}
					else
					{
						SetState(StateId.Release);
					}
				}
				else
				{
					CreateAlert(_fieldContext.messageResource.fieldMessage.GetMessage(errorTitleMessageId), _fieldContext.messageResource.fieldMessage.GetMessage(errorMessageId));
					SetState(StateId.WaitAlert);
				}
			}
		}

		private void StateWaitScreenshotSave()
		{
			// Screenshot.Update is driven from here each frame until IsFinished reports the save
			// done.
			Screenshot.Update();

			if(!Screenshot.IsFinished())
			{
				return;
			}

			int message;
			if(Screenshot.IsError())
			{
				message = 3010;	// 画像の保存に失敗しました。
			}
			else
			{
				message = 3009;	// 画像を保存しました。
			}
			_fieldContext.uiLogWindowController.AddSystemLogMessage(ChatCategory.ScreenShot, _message.fieldMessage.GetMessage(message));
			_field.OnResumeScreenShot();

			// シャッター音+フラッシュ開始.
			cameraFlash.SetCurrentColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			cameraFlash.gameObject.SetActive(true);
			SoundManager.PlaySE(1009);

            // The next frame starts the fade from the current opaque white to transparent white.
            SetState(StateId.WaitUIVisible);
		}

		private void StateWaitUIVisible()
		{
			cameraFlash.FadeIn(flashTime, cameraFlash.GetCurrentColor(), new Color(1.0f, 1.0f, 1.0f, 0.0f));
			SetState(StateId.WaitFade);
		}

		private void StateWaitFade()
		{
			// フェード終了待ち.
			if(!cameraFlash.IsPlayAnimation())
			{
				if(_bootType == ScreenshotType.CameraMan)
				{
					SetState(StateId.Update);
				}
				else
				{
					SetState(StateId.Release);
				}
			}
		}

		private void StateWaitAlert()
		{
			// Answering the alert (any result other than -1) suspends it in the else branch. Later
			// frames see the suspend flag and leave once it is suspended without closing.
			if(_alert.getSuspendFlag())
			{
				if(_alert.getSuspendedFlagWithOutClosing())
				{
					if(_bootType == ScreenshotType.CameraMan)
					{
						SetState(StateId.Update);
					}
					else
					{
						SetState(StateId.Release);
						// For non-CameraMan boots, when Android reports that no rationale should
						// be shown for the storage permission, the app's details settings page is
						// opened.
						if(!AndroidPermission.ShouldShowRequestPermissionRationale("android.permission.WRITE_EXTERNAL_STORAGE"))
						{
							AndroidSetting.OpenApplicationDetailsSettings(GlobalData.gameConfigData.GetAppId());
						}
					}
				}
			}
			else
			{
				int result = _alert.getResult();
				if(result != -1)
				{
					_alert.setSuspendImmediately();
				}
			}
		}

		private void StateRelease()
		{
			// Release runs first, and then the state becomes Null so that IsFinished reports true.
			Release();
			SetState(StateId.Null);
		}
	}
}
