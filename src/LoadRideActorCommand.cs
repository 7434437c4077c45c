/*
 * Extends the actor load with ride setup for up to two riders on the loaded character. Start looks
 * up ride coordinate data through the character's avatar id; when none is found, every override
 * below does only the base work. Otherwise the load step requests each eligible rider's ride
 * motion and, for the local main rider, a ride-start effect. The readiness check waits on those,
 * and Apply installs the motions, starts each rider's ride controller and plays the effect. Stop
 * releases the effect resource.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadRideActorCommand : LoadActorCommand
	{
		private const string EffectName = "field_mount_ride_1";

		private Character _mainRider;
		private Character _subRider;
		private IResource _rideStartEffectRes;
		/// <summary>
		/// Null when the avatar has no ride entry or no coordinate data; it acts as the switch for
		/// all ride-specific steps.
		/// </summary>
		private RideCoordinateData _rideCoordData;

		public LoadRideActorCommand ( Character chara, Character mainRider, Character subRider, string modelPath, string texturePath,
				string utilityTexturePath, string physicsBonePath, string motionPath,
				CharacterLoader characterLoader, MasterDatas masterDatas, SaveData saveData )
			:base( chara, modelPath,texturePath, utilityTexturePath, physicsBonePath, motionPath, characterLoader,
				masterDatas, saveData ) {
			_mainRider = mainRider;
			_subRider = subRider;
		}
		
		public override void Start () {
			base.Start();

			int avatarRideId = _chara.avatarData.GetId();
			AvatarRideData avatarRideData = _masterDatas.masterAvatarRideData.GetById( avatarRideId );
			if( avatarRideData != null )
			{
				_rideCoordData = avatarRideData.GetRideCoordinateData( _masterDatas.masterRideCoordinateData );
			}
		}
		
		public override void Stop () {
			base.Stop();

			// Cleared after unloading, so a second Stop does not unload it again.
			if( _rideStartEffectRes != null ) {
				ResourceManager.UnloadImmidiate( _rideStartEffectRes );
				_rideStartEffectRes = null;
			}
		}
		
		protected override void LoadAnimationResource()
		{
			base.LoadAnimationResource();
			
			if( _rideCoordData == null )
				return;
			
			// Proceeds if at least one rider still exists, and each rider is then handled
			// separately.
			if( !Character.IsNullOrDestroy( _mainRider ) || ! Character.IsNullOrDestroy( _subRider ) )
			{
				if( _mainRider != null )
				{
					// Only the rider flagged IsMy gets the ride-start effect, which is also added
					// to enemyCache.
					if( _mainRider.IsMy )
					{
						_rideStartEffectRes = ResourceManager.Load( "effects/" + EffectName );
						_characterLoader.enemyCache.Add( EffectName, _rideStartEffectRes );
					}

					// A rider qualifies only when its model is ready and it is attached to a ride.
					// The motion path combines its gender with the ride's motion folder.
					if( _mainRider.IsModelReady() && _mainRider.IsRideAttached() )
					{
						GenderType gender = _mainRider.GetGender();
						string path = GlobalData.GetPlayerRideAnimationPath( gender, _rideCoordData.rideMotionPath );
						_mainRider.animationResource.LoadPetCommonMotion( path );
					}
				}

				if( _subRider != null )
				{
					if( _subRider.IsModelReady() && _subRider.IsRideAttached() )
					{
						GenderType gender = _subRider.GetGender();
						string path = GlobalData.GetPlayerRideAnimationPath( gender, _rideCoordData.rideMotionPath );
						_subRider.animationResource.LoadPetCommonMotion( path );
					}
				}
			}
		}

		protected override bool IsAnimationReady()
		{
			if( ! base.IsAnimationReady() )
				return false;
			
			if( _rideCoordData == null )
				return true;
			
			if( !Character.IsNullOrDestroy( _mainRider ) || ! Character.IsNullOrDestroy( _subRider ) )
			{
				// Waits on the effect only if one was requested; the field stays null when the
				// main rider is not IsMy.
				if( _rideStartEffectRes != null && _rideStartEffectRes.IsReady() == false )
				{
					return false;
				}
				
				if( _mainRider != null )
				{
					// Uses the same eligibility test as LoadAnimationResource, so only riders
					// whose motion was requested are waited on.
					if( _mainRider.IsModelReady() && _mainRider.IsRideAttached() )
					{
						if( _mainRider.animationResource.IsPetCommonMotionReady() == false )
							return false;
					}
				}
				
				if( _subRider != null )
				{
					if( _subRider.IsModelReady() && _subRider.IsRideAttached() )
					{
						if( _subRider.animationResource.IsPetCommonMotionReady() == false )
							return false;
					}
				}
			}
			
			return true;
		}

		protected override void Apply()
		{
			base.Apply();

			if( _rideCoordData == null )
				return;
			
			if( !Character.IsNullOrDestroy( _mainRider ) || ! Character.IsNullOrDestroy( _subRider ) )
			{
				_chara.ApplyAnimPlayableList( _masterDatas.animPlayableList );

				_chara.useModelObject = false;

				if( _mainRider != null )
				{
					if( _mainRider.IsModelReady() && _mainRider.IsRideAttached() )
					{
						_mainRider.ApplyPetCommonMotion();
						_mainRider.ApplyAnimPlayableList( _masterDatas.animPlayableList );

						_mainRider.rideController.InitUpdater();

						// The controller runs only for an active rider, and the ride-start effect
						// below is likewise shown only then.
						_mainRider.rideController.SetEnabled( _mainRider.isActive );

						if( _mainRider.isActive )
						{
							if( _rideStartEffectRes != null )
							{
								var res = _rideStartEffectRes.GetResource();
								// GetResource may return null, in which case no effect is created.
								if( res != null )
								{
									var effect = EffectManager.CreateEffect( res );
									effect.selfTransform.SetParent( _mainRider.selfTransform, false );
									
									effect.SetAutoDestroy( true );
									effect.Play();
								}
							}
						}
					}
				}

				if( _subRider != null )
				{
					if( _subRider.IsModelReady() && _subRider.IsRideAttached() )
					{
						_subRider.ApplyPetCommonMotion();
						_subRider.ApplyAnimPlayableList( _masterDatas.animPlayableList );

						_subRider.rideController.InitUpdater();

						_subRider.rideController.SetEnabled( _subRider.isActive );
					}
				}
			}
		}
	}
}
