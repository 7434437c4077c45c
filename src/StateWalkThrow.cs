/*
 * Housing-mode states for walking through a room and for confirming the switch into it, plus a
 * loader that fetches one prefab asynchronously. StateChangeModeToWalkthrowMode disables the UI
 * and shows a yes/no popup, then moves the state owner to WalkThrow on yes or back to Idle
 * otherwise. StateWalkThrow sets up the character, menu and camera in InitializeState and polls
 * the menu buttons on every Update to leave for edit mode or finish. HousingResourceLoader is used
 * by calling StartLoad, then polling isLoadFinish before reading loadPrefab.
 */
using UnityEngine;

namespace Briletro
{
	public class StateWalkThrow : EditState
	{
		public StateWalkThrow( HousingStateManager owner, HousingGeneralParameter param )
			: base( owner, param )
		{	
			// Runs as soon as the state object is built, so the room controller is already in
			// walk-through before InitializeState runs.
			_generalParameter.roomController.OnChangeWalkThrough();		// ウォークスルーに移行
		}

		public override void InitializeState ()
		{
			SetActiveCharacter( true );						// 主人公
			_generalParameter.editCollider.SetActive( false );
			_generalParameter.housingMenu.SetMenuType( LegacyUIHousingMenu.HousingMode.Walk );
			_generalParameter.gesture.SetModelGestureEnabled( false );

			// カメラ
			CameraManager.SetFieldCamera( false );
		}

		public override void Update()
		{

			// ChangeMode is checked first, so if both buttons report pushed in the same frame, the
			// state goes back to edit mode and Exit is ignored.
			if( _generalParameter.housingMenu.buttons.GetPushedFlag( LegacyUIHousingMenuButtons.MenuButton.ChangeMode ) )
			{
				// EditMode へ変更
				_stateOwner.ChangeState( HousingStateManager.EditStateId.ChangeModeToEditMode );
			}
			else if( _generalParameter.housingMenu.buttons.GetPushedFlag( LegacyUIHousingMenuButtons.MenuButton.Exit ) )
			{
				_stateOwner.ChangeState( HousingStateManager.EditStateId.Finish );
			}
		}

		public override void FinishState ()
		{

		}

		public override void SelectGrid( HousingGridPosition input_pos){}
	}

	public class StateChangeModeToWalkthrowMode : EditState
	{
		public StateChangeModeToWalkthrowMode( HousingStateManager owner, HousingGeneralParameter param )
			: base( owner, param ){}

		public override void InitializeState ()
		{
			SetUiEnabled( false );
			CreatePopupNoYes( "ウォークモード", "エディットモードを中断して\nウォークモードに移行します\nよろしいですか？" );
		}

		public override void Update()
		{
			UIPopupWindow popupWindow = _generalParameter.housingMenu.popupWindow;
			if( popupWindow != null )
			{
				int res = popupWindow.getResult();
				
				// A result of -1 means the popup is still unanswered; it is polled again on every
				// Update until the player answers.
				if( res != -1 )
				{
					popupWindow.setDestroyImmediately();
					popupWindow = null;
					if( res == 1 )
					{
						// ウォークスルーへ
						_stateOwner.ChangeState( HousingStateManager.EditStateId.WalkThrow );
					}
					else
					{
						// エディットモードへ
						_stateOwner.ChangeState( HousingStateManager.EditStateId.Idle );
						// Going back to Idle also restores uiObserver control, since only this
						// branch returns to editing.
						_generalParameter.uiObserver.setEnableControl( true );
					}
				}
			}
		}

		public override void FinishState ()
		{
			// Re-enables the UI that InitializeState disabled, whichever branch left the state.
			SetUiEnabled( true );
		}

		public override void SelectGrid( HousingGridPosition input_pos){}
	}

	public class HousingResourceLoader : IdData
	{

		private bool _isLoadFinish;
		public bool isLoadFinish{
			get{
				return _isLoadFinish;
			}
		}

		private GameObject _loadPrefab;
		public GameObject loadPrefab{
			get{
				return _loadPrefab;
			}
		}

		private IResource _loadResource;
		private string _path = string.Empty;

		public HousingResourceLoader( int management_id , string file_path )
		{
			id = management_id;
			_path = file_path;
		}

		public void StartLoad()
		{
			_loadResource = ResourceManager.Load( _path , load_callback );
		}

		private void load_callback(object param, Object res, Result result)
		{
			// Set before the result check, so a failed load also reports finished while loadPrefab
			// stays null; callers must check loadPrefab for null.
			_isLoadFinish = true;
			
			ResultCode code = result.GetCode();
			if(code != ResultCode.Success)
			{
				//エラー処理
				return;
			}
			
			_loadPrefab = res as GameObject;
			// On success, the resource handle is released as soon as the prefab reference has been
			// taken.
			ResourceManager.UnloadImmidiate(_loadResource);
			_loadResource = null;
		}

	}
}
