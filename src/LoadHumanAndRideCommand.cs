/*
 * Loads a human character together with the pet it rides. Start looks up ride data by the pet's
 * avatar id and keeps the ride coordinate data; without that data, every ride step below returns
 * early and only the base human load happens. When the rider is ride-attached and the pet exists,
 * LoadAnimationResource loads the rider's pet motion from a gender-specific path. If the pet model
 * is not ready yet, it also starts a separate actor load for the pet and hides it.
 * IsAnimationReady waits for that motion and advances the pet load on each poll. Apply then adds
 * the pet's and rider's animation playables and starts the ride controller.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadHumanAndRideCommand : LoadHumanCommand
	{
		//========================================
		// Field

		private Character     _rideMob;
		private ICommand     _loadRideMobCommand;
		private RideCoordinateData _rideCoordData;

		//========================================
		// Constructor

		public LoadHumanAndRideCommand(Character chara, Character pet, HumanAvatarData humanAvatar, string skeletonPath, string motionPath, CharacterLoader characterLoader, MapManager mapManager, MasterDatas masterDatas, SaveData saveData)
			: base(chara, humanAvatar, skeletonPath, motionPath, characterLoader, mapManager, masterDatas, saveData)
		{
			_rideMob = pet;
		}

		public override void Start()
		{
			base.Start();
			// The pet's avatar id is the key into the ride master table.
			int mountId = _rideMob.avatarData.GetId();
			AvatarRideData avatarRideData = _masterDatas.masterAvatarRideData.GetById(mountId);
			if (avatarRideData != null)
			{
				_rideCoordData = avatarRideData.GetRideCoordinateData(_masterDatas.masterRideCoordinateData);
			}
		}

		public override void Stop()
		{
			base.Stop();

			if (_loadRideMobCommand != null && _loadRideMobCommand.IsRun())
			{
				// Only a pet load that is still running is stopped. Clearing the reference keeps
				// IsAnimationReady and Apply from using it afterwards.
				_loadRideMobCommand.Stop();
				_loadRideMobCommand = null;
			}
		}

		protected override void LoadAnimationResource()
		{
			base.LoadAnimationResource();

			if(_rideCoordData == null)
			{
				return;
			}

			if (!_chara.IsRideAttached() || Character.IsNullOrDestroy(_rideMob))
			{
				return;
			}

			/// My-Pet のモーション読み込み

			GenderType gender = _chara.GetGender();
			string path = GlobalData.GetPlayerRideAnimationPath(gender, _rideCoordData.rideMotionPath);

			_chara.animationResource.LoadPetCommonMotion(path);

			/// Pet のモデル読み込み

			if (_rideMob.IsModelReady()) return;

			CoordinateData mob_coord = _rideMob.avatarData.GetCoordinate();
			_loadRideMobCommand = new LoadActorCommand(_rideMob, mob_coord.modelPath, mob_coord.texturePath, mob_coord.utilityTexturePath, mob_coord.physicsBonePath, mob_coord.motionPath, _characterLoader, _masterDatas, _saveData);
			_loadRideMobCommand.Start();
			_rideMob.SetActive(false);
		}

		protected override bool IsAnimationReady()
		{
			if (!base.IsAnimationReady())
			{
				return false;
			}

			if(_rideCoordData == null)
			{
				return true;
			}

			if (_chara.IsRideAttached())
			{
				/// My-Pet のモーションの読み込みが終わっているか

				if (!_chara.animationResource.IsPetCommonMotionReady())
				{
					return false;
				}

				/// Pet のモデルの読み込みが終わっているか

				if (_loadRideMobCommand != null && !Character.IsNullOrDestroy(_rideMob) && _loadRideMobCommand.IsRun())
				{
					// The pet load advances only here, so it progresses only while this readiness
					// check is being polled.
					_loadRideMobCommand.Update();
					return false;
				}
			}

			return true;
		}

		protected override void Apply()
		{
			/// 親クラスの処理

			base.Apply();

			if(_rideCoordData == null)
			{
				return;
			}

			/// Pet のモデルが存在しているか

			if (!_chara.IsRideAttached() || Character.IsNullOrDestroy(_rideMob) || !_rideMob.IsModelReady())
			{
				return;
			}

			/// Pet のモデルが生成されていたら モデル情報を適用する

			if (_loadRideMobCommand != null)
			{
				// A non-null command means the pet model was loaded by this command, so its
				// playables still need applying. A pet that was already ready is left as it is.
				_rideMob.ApplyAnimPlayableList(_masterDatas.animPlayableList);
			}

			/// My-Pet のモーションを適用する

			_chara.ApplyPetCommonMotion();

			/// 自キャラに 適用済みの AnimationPlayable を追加する

			_chara.ApplyAnimPlayableList(_masterDatas.animPlayableList);

			_chara.rideController.InitUpdater();
			_chara.rideController.SetEnabled(_chara.isActive);
		}
	}

}
