using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// タイトルシーン: GameMain's first scene. It runs, one step per Update:
	///   TitleMigration (the terms through TitleTerms, the sign-in through Authenticate, the account menu);
	///   the push notifications (PushTool) once signed in;
	///   the character list (NetworkControllerCharacterList), shown in a popup whose OK goes on;
	///   when the account has no character, NetworkControllerCreateCharacter (after a popup naming it);
	///   NetworkControllerLogin; then the field: FieldMain on the logged-in connection, handed to
	///   GameMain through nextScene.
	/// Declining the terms, a failed sign-in, or a failed connection (after its popup) ends the flow
	/// with no next scene.
	/// </summary>
	public class TitleMain : IScene
	{
		//! 手順.
		private enum Step
		{
			None,
			Migration,
			CharacterList,
			CharacterSelect,
			CreateConfirm,
			CreateCharacter,
			Login,
			ErrorPopup,
			Finished,
		}

		private Step _step = Step.None;

		private SaveData _saveData;
		private GameConfigData _gameConfigData;
		private PushTool _pushTool;

		private Message _commonMessage;
		private Message _titleMessage;
		private LegacyUIConnectingIcon _connectingIcon;
		private UIWebView _uiWebView;
		private UIAlert _alert;

		private TitleTerms _terms;
		private Authenticate _authenticate;
		private TitleMigration _migration;

		private NetworkControllerCharacterList _characterList;
		private NetworkControllerCreateCharacter _createCharacter;
		private NetworkControllerLogin _login;
		//! キャラクターの居るマップ (キャラクター一覧の答え). The field loads it on entry.
		private int _mapId;

		//! ログイン後のシーン(フィールド). GameMain runs it when this one finishes.
		public IScene nextScene;

		public TitleMain(SaveData saveData, GameConfigData gameConfigData, PushTool pushTool)
		{
			_saveData = saveData;
			_gameConfigData = gameConfigData;
			_pushTool = pushTool;
		}

		public void Start()
		{
			_commonMessage = new Message("common");
			_titleMessage = new Message("title");
			_connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.VERY_FRONT_MENU).canvasTransform);
			_alert = new UIAlert(_commonMessage);

			// The terms' web view stays hidden (suspended) until TitleTerms resumes it for a page.
			_uiWebView = new UIWebView(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.VERY_FRONT_MENU));
			_uiWebView.setVisible(true);
			UIGlobal.uiManager.instantiateAndAdd(_uiWebView);
			_uiWebView.setSuspendImmediately();

			_terms = new TitleTerms();
			_authenticate = new Authenticate();
			_migration = new TitleMigration();
			_migration.Start(_terms, _authenticate, _connectingIcon, _commonMessage, _saveData, _gameConfigData, _uiWebView);
			_step = Step.Migration;
		}

		public void Update()
		{
			switch (_step)
			{
			case Step.Migration:
				_migration.Update();
				if (_migration.IsFinished())
				{
					// The terms popup is kept (suspended) by TitleTerms until it is destroyed.
					_terms.Destroy();
					if (_terms.GetResult() == TitleTerms.MenuResult.Agree && _authenticate.IsReady() && _authenticate.IsLoginDone()
						&& _authenticate.GetAuthResultCode() == GarnorexAuthResultCode.Success)
					{
						// The push SDK is told the signed-in id.
						if (_pushTool != null && !_pushTool.IsReady())
						{
							_pushTool.Initialize(_authenticate, _gameConfigData, _saveData.language);
						}
						StartCharacterList();
					}
					else
					{
						_step = Step.Finished;
					}
				}
				break;

			case Step.CharacterList:
				_characterList.Update();
				if (_characterList.IsFinished())
				{
					_connectingIcon.Hide();
					bool success = _characterList.networkSuccess;
					bool created = _characterList.characterCreated;
					string originalId = _characterList.originalId;
					_mapId = _characterList.hintMapId;
					_characterList.Destroy();
					_characterList = null;
					if (!success)
					{
						ShowError(3);
					}
					else if (created)
					{
						_alert.AlertOK(TextUtil.Replace(_titleMessage.GetMessage(1), originalId));
						_step = Step.CharacterSelect;
					}
					else
					{
						_alert.AlertOK(TextUtil.Replace(_titleMessage.GetMessage(2), _titleMessage.GetMessage(6)));
						_step = Step.CreateConfirm;
					}
				}
				break;

			case Step.CharacterSelect:
				if (_alert.TryOK())
				{
					StartLogin();
				}
				break;

			case Step.CreateConfirm:
				if (_alert.TryOK())
				{
					_createCharacter = new NetworkControllerCreateCharacter();
					_createCharacter.StartCreateCharacter(new NetworkClient(), _authenticate, _gameConfigData, _titleMessage.GetMessage(6), new HumanAvatarData());
					_connectingIcon.Show();
					_step = Step.CreateCharacter;
				}
				break;

			case Step.CreateCharacter:
				_createCharacter.Update();
				if (_createCharacter.IsFinished())
				{
					_connectingIcon.Hide();
					bool created = _createCharacter.networkSuccess && _createCharacter.successToCreate;
					_createCharacter.Destroy();
					_createCharacter = null;
					if (created)
					{
						StartLogin();
					}
					else
					{
						ShowError(4);
					}
				}
				break;

			case Step.Login:
				_login.Update();
				if (_login.IsFinished())
				{
					_connectingIcon.Hide();
					if (_login.loginEvent != null)
					{
						// The logged-in connection becomes the field's; it is not closed here.
						FieldContext fieldContext = new FieldContext();
						fieldContext.sendBuffer = new NetworkCommandBuffer(_login.networkClient);
						fieldContext.connectingIcon = _connectingIcon;
						fieldContext.authenticate = _authenticate;
						FieldMain field = new FieldMain(fieldContext);
						field.Start(_login.networkClient);
						field.LoadMap(_mapId);
						// What the server sent after the login reply is the field's to read: the party's status
						// fills the save's characters and brings them onto the field, the inventory the user's bag.
						field.netField.AddReceiver(GlobalData.saveData);
						field.netField.AddReceiver(fieldContext.characterManager);
						field.netField.AddReceiver(GlobalData.userData.inventory);
						foreach (SerializedEventBytes eventBytes in _login.receiveEventList.EventList)
						{
							field.netField.receiveBuffer.Add(eventBytes);
						}
						nextScene = field;
						_login = null;
						_step = Step.Finished;
					}
					else
					{
						_login.Destroy();
						_login = null;
						ShowError(5);
					}
				}
				break;

			case Step.ErrorPopup:
				if (_alert.TryOK())
				{
					_step = Step.Finished;
				}
				break;
			}
		}

		public bool IsFinished()
		{
			return _step == Step.Finished;
		}

		public void Destroy()
		{
			if (_characterList != null)
			{
				_characterList.Destroy();
				_characterList = null;
			}
			if (_createCharacter != null)
			{
				_createCharacter.Destroy();
				_createCharacter = null;
			}
			if (_login != null)
			{
				_login.Destroy();
				_login = null;
			}
			if (_terms != null)
			{
				_terms.Destroy();
			}
			if (_alert != null)
			{
				_alert.Release();
				_alert = null;
			}
			if (_uiWebView != null)
			{
				_uiWebView.setDestroyImmediately();
				_uiWebView = null;
			}
			// After a login the sign-in stays for the field; otherwise it is let go with the flow.
			if (nextScene == null)
			{
				if (_authenticate != null)
				{
					_authenticate.Terminate();
				}
				if (_connectingIcon != null)
				{
					_connectingIcon.Hide();
				}
			}
		}

		private void StartCharacterList()
		{
			_characterList = new NetworkControllerCharacterList();
			_characterList.StartCharacterCreateCheck(new NetworkClient(), _authenticate, _gameConfigData);
			_connectingIcon.Show();
			_step = Step.CharacterList;
		}

		private void StartLogin()
		{
			_login = new NetworkControllerLogin();
			_login.StartLogin(new NetworkClient(), _gameConfigData.GetGameServerForRandom(), _authenticate, _gameConfigData);
			_connectingIcon.Show();
			_step = Step.Login;
		}

		private void ShowError(int messageId)
		{
			_alert.AlertOK(_titleMessage.GetMessage(messageId));
			_step = Step.ErrorPopup;
		}
	}
}
