/*
 * Loads or refreshes a status-menu character's model through three command objects, each of which
 * calls an optional finish callback from Stop. Each Start rebuilds the human avatar through the
 * context's avatar updater, or asks the shared loader to reload or check the character. Each
 * Update then polls the loader's run count and acts only when it reaches zero, meaning no load is
 * pending. The preview command adds two steps: first apply the selected equipment and recalculate
 * status, then reinitialize the current model.
 */
namespace Briletro
{
	/// <summary>
	/// キャラクターリソースのロード
	/// </summary>
	public class StatusMenuLoadCharacterCommand : ICommand
	{
		private StatusMenuContext _menuContext;

		private LegacyUICharacterLoadAndGesture _characterLoadAndGesture;

		private Character					_target;

		private FinishCallback				_finishCallBack;
		/// <summary>
		/// Set by Start from either ReloadCharacter or CheckModelReady; Update reads it to choose
		/// between InitCharacter, InitModel or no initialization.
		/// </summary>
		private LegacyUICharacterState		_characterState;
		private bool						_reloadModel;

		public delegate void		FinishCallback();

		public StatusMenuLoadCharacterCommand(Character target, bool reloadModel, StatusMenuContext menuContext, LegacyUICharacterLoadAndGesture characterLoadAndGesture, FinishCallback callBack)
		{
			_target					= target;
			_reloadModel			= reloadModel;
			_menuContext			= menuContext;
			_characterLoadAndGesture= characterLoadAndGesture;
			_finishCallBack			= callBack;
		}

		// 処理開始
		public override void Start()
		{
			base.Start();

			// A reload rebuilds the avatar and then reloads the character; otherwise the avatar is
			// left as is and only readiness is checked.
			if(_reloadModel == true)
			{
				_menuContext.updateAvatar.UpdateHumanAvatarByCharacter(
					_target,
					false,
					_menuContext.masterDatas,
					_menuContext.saveData,
					_menuContext.userData
				);

				_characterState = _characterLoadAndGesture.ReloadCharacter(
					_target,
					_menuContext.saveData,
					_menuContext.fieldContext.characterManager
				);
			}
			else
			{
				_characterState = _characterLoadAndGesture.CheckModelReady(
					_target,
					_menuContext.saveData,
					_menuContext.fieldContext.characterManager
				);
			}
		}

		/**
		 * 処理終了
		 */
		public override void Stop()
		{
			base.Stop();

			// The callback is optional, so Stop works with a null one.
			if(_finishCallBack != null)
			{
				_finishCallBack();
			}
		}

		// 更新
		public override void Update()
		{
			if(IsRun() == true)
			{
				// A non-zero run count means loads are still in progress, so the command keeps
				// waiting across Update calls.
				if(_characterLoadAndGesture.characterLoader.GetRunCount() == 0)
				{
					// A pending character load turns weapon, accessory and head visibility on
					// before InitCharacter; any state other than these two stops without
					// initializing.
					if(_characterState == LegacyUICharacterState.WaitLoadCharacterRequest)
					{
						// 武器・アクセサリ・帽子は表示する
						_target.SetWeaponVisible(true);
						_target.SetVisibleMotionWeapon(true);
						_target.SetVisibleMotionAccessory(true);
						_target.SetVisibleMotionHead(true);

						_characterLoadAndGesture.InitCharacter(_target);
					}
					else if(_characterState == LegacyUICharacterState.WaitLoadModelRequest)
					{
						_characterLoadAndGesture.InitModel(_target);
					}

					// Stop is reached in every branch once the loader is idle, so the callback
					// always fires after any initialization.
					Stop();
				}
			}
		}
	}

	/// <summary>
	/// モデルリソースのロード
	/// </summary>
	public class StatusMenuLoadModelCommand : ICommand
	{
		private StatusMenuContext _menuContext;

		private LegacyUICharacterLoadAndGesture _characterLoadAndGesture;

		private Character					_target;

		private FinishCallback				_finishCallBack;

		public delegate void		FinishCallback();

		public StatusMenuLoadModelCommand(Character target, StatusMenuContext menuContext, LegacyUICharacterLoadAndGesture characterLoadAndGesture, FinishCallback callBack)
		{
			_target					= target;
			_menuContext			= menuContext;
			_characterLoadAndGesture= characterLoadAndGesture;
			_finishCallBack			= callBack;
		}

		// 処理開始
		public override void Start()
		{
			base.Start();

			// Passes whether the model is already ready as the second flag, so a ready model and a
			// missing one take different avatar update paths.
			_menuContext.updateAvatar.UpdateHumanAvatarByCharacter(
				_target,
				_target.IsModelReady(),
				_menuContext.masterDatas,
				_menuContext.saveData,
				_menuContext.userData
			);
		}

		/**
		 * 処理終了
		 */
		public override void Stop()
		{
			base.Stop();

			if(_finishCallBack != null)
			{
				_finishCallBack();
			}
		}

		// 更新
		public override void Update()
		{
			if(_characterLoadAndGesture.characterLoader.GetRunCount() == 0)
			{
				// A model that is still not ready after loading finishes is stopped without
				// InitModel.
				if(_target.IsModelReady() == true)
				{
					_characterLoadAndGesture.InitModel(_target);
				}

				Stop();
			}
		}
	}

	/// <summary>
	/// キャラクターリソースのプレビュー
	/// </summary>
	public class StatusMenuLoadPreviewCommand : ICommand
	{
		private StatusMenuMain _menuMain;

		private StatusMenuContext _menuContext;

		private LegacyUICharacterLoadAndGesture _characterLoadAndGesture;

		private UIEquipListItemData			_selectItemListData;
		private Character					_target;

		/// <summary>
		/// 0 applies the selected equipment and status; 1 initializes the current model and stops.
		/// </summary>
		private int							_step;

		private FinishCallback				_finishCallBack;

		public delegate void		FinishCallback();

		public StatusMenuLoadPreviewCommand(Character target, UIEquipListItemData selectItemListData, StatusMenuMain menuMain, StatusMenuContext menuContext, LegacyUICharacterLoadAndGesture characterLoadAndGesture, FinishCallback callBack)
		{
			_menuContext			= menuContext;
			_menuMain				= menuMain;
			_characterLoadAndGesture= characterLoadAndGesture;
			_selectItemListData		= selectItemListData;
			_finishCallBack			= callBack;
			_target					= target;
		}

		// 処理開始
		public override void Start()
		{
			base.Start();

			_menuContext.updateAvatar.UpdateHumanAvatarByCharacter(
				_target,
				true,
				_menuContext.masterDatas,
				_menuContext.saveData,
				_menuContext.userData
			);

			// If the loader is already idle after the first update, the avatar is updated again
			// and the step jumps to 1, so Update skips the equipment step.
			if(_characterLoadAndGesture.characterLoader.GetRunCount() == 0)
			{
				_menuContext.updateAvatar.UpdateHumanAvatarByCharacter(
					_target,
					true,
					_menuContext.masterDatas,
					_menuContext.saveData,
					_menuContext.userData
				);

				_step					= 1;
			}
		}

		/**
		 * 処理終了
		 */
		public override void Stop()
		{
			base.Stop();

			if(_finishCallBack != null)
			{
				_finishCallBack();
			}
		}

		// 更新
		public override void Update()
		{
			// Both steps wait for an idle loader, so step 1 runs only after loads triggered by
			// step 0's avatar update finish.
			if(_characterLoadAndGesture.characterLoader.GetRunCount() == 0)
			{
				if(_step == 0)
				{
					// Equip and accessory preview only run for the Equip or Avatar list types;
					// status is recalculated only for Equip or SubEquip, so Equip does both.
					if(_menuContext.itemListEquipType == ItemEquipType.Equip || _menuContext.itemListEquipType == ItemEquipType.Avatar)
					{
						// With no selected item, the equipment and accessory preview is skipped,
						// but status recalculation and the avatar update below still run.
						if(_selectItemListData != null)
						{
							_menuMain.UpdateEquip(
								_menuContext.selectPartsIndex,
								_selectItemListData.uniqueData,
								_selectItemListData.masterData,
								_menuContext.currentCharacter.NetworkId,
								true
							);

							_menuMain.UpdateAccessory(
								_menuContext.selectPartsIndex,
								_selectItemListData.uniqueData,
								_selectItemListData.masterData,
								_menuContext.currentCharacter.NetworkId,
								true
							);
						}
					}

					if(_menuContext.itemListEquipType == ItemEquipType.Equip || _menuContext.itemListEquipType == ItemEquipType.SubEquip)
					{
						_menuMain.CalculateCharacterStatus();
					}

					// Rebuilds the avatar with the previewed equipment; the loads this starts are
					// what step 1 waits for.
					_menuContext.updateAvatar.UpdateHumanAvatarByCharacter(
						_target,
						true,
						_menuContext.masterDatas,
						_menuContext.saveData,
						_menuContext.userData
					);

					_step++;
				}
				else if(_step == 1)
				{
					_characterLoadAndGesture.InitCurrentModel();

					Stop();
				}
			}
		}
	}
}
