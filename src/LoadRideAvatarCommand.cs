/*
 * Loads the ride avatar a character is mounted on and attaches its motions, as a step machine that
 * Update advances. Start stops at step 0 unless the character exists, has its model, is attached
 * to a ride and has ride coordinate data. Step 1 loads the avatar's mesh and textures when its
 * model is not yet ready and requests motions, and step 2 waits for them. Step 3 builds the avatar
 * if needed, applies motions and enables the ride controller. One Update call can run several
 * steps.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadRideAvatarCommand : ICommand
	{
		private enum ResIndex
		{
			Mesh,
			Tex,
			UtilTex,
			
			Max,
		}

		private Character _chara;
		private string[] _filenames;
		private IResource[] _resources;
		private int _resourceCount;

		private string _motionPath;
		private string _animGroupPath;

		/// <summary>
		/// Step values: 0 before setup succeeds, 1 while loading files, 2 while waiting for
		/// motions, 3 while applying. Stop unloads only at 1 or 2.
		/// </summary>
		private int _step = 0;

		private CharacterLoader _characterLoader;
		private MasterDatas _masterDatas;
		private SaveData _saveData;
		
		private RideCoordinateData _rideCoordData;

		public LoadRideAvatarCommand ( Character chara, string modelPath, string texturePath, string utilityTexturePath, string motionPath,
									CharacterLoader characterLoader, MasterDatas masterDatas, SaveData saveData )
		{
			_chara = chara;

			// An empty motionPath falls back to modelPath; for example, motionPath "" and
			// modelPath "m01" give "animations/m01/".
			_motionPath = string.Format( "animations/{0}/", motionPath.Length > 0 ? motionPath : modelPath );
			_animGroupPath = motionPath;

			// Max is 3, giving 18 slots. Only Mesh, Tex and UtilTex are ever filled here, and the
			// loader loop skips the null ones.
			_filenames = new string[(int)ResIndex.Max + 15];
			_resources = new IResource[_filenames.Length];
			_filenames[(int)ResIndex.Mesh] = "models/" + modelPath;
			_filenames[(int)ResIndex.Tex] = "models/" + texturePath;
			// Without a utility texture this slot stays null, so no load is issued and the
			// ModelResource gets null for it.
			if( utilityTexturePath.Length > 0 ) {
				_filenames[(int)ResIndex.UtilTex] = "models/" + utilityTexturePath;
			}

			_characterLoader = characterLoader;
			_masterDatas = masterDatas;
			_saveData = saveData;
		}

		public override void Start () {
			base.Start();

			if( Character.IsNullOrDestroy( _chara ) || _chara.IsModelReady() == false )
			{
				Stop();
				return;
			}
				
			if( _chara.IsRideAttached() == false )
			{
				Stop();
				return;
			}
			
			RideAvatar avatar = _chara.rideController.avatar;
			AvatarRideData avatarRideData = _masterDatas.masterAvatarRideData.GetById( avatar.avatarLookId );
			if( avatarRideData == null )
			{
				Stop();
				return;
			}
			
			_rideCoordData = avatarRideData.GetRideCoordinateData( _masterDatas.masterRideCoordinateData );
			if( _rideCoordData == null )
			{
				Stop();
				return;
			}
			
			_step++;
		}
		
		public override void Stop()
		{
			base.Stop();
			
			// At step 3 nothing is unloaded, because Apply has either put the loaded resources in
			// enemyCache or none were loaded.
			if( _step == 1 || _step == 2 ) {
				foreach( var res in _resources ) {
					ResourceManager.UnloadImmidiate( res );
				}
			}
		}

		public override void Update () {
			if( _step == 1 ) {
				// Rechecked on each Update call, so losing the character or its ride mid-load
				// stops the command and unloads.
				if( Character.IsNullOrDestroy( _chara ) || _chara.IsModelReady() == false )
				{
					Stop();
					return;
				}
				
				if( _chara.IsRideAttached() == false )
				{
					Stop();
					return;
				}
				
				RideAvatar avatar = _chara.rideController.avatar;
				// An avatar whose model is already ready skips file loading entirely, and only
				// motions are requested.
				if( avatar.IsModelReady() == false )
				{
					while( _resourceCount < _filenames.Length ) {
						if( _filenames[_resourceCount] != null ) {
							if( _resources[_resourceCount] == null ) {
								_resources[_resourceCount] = ResourceManager.Load( _filenames[_resourceCount] );
							}
							// Returns with _resourceCount unchanged, so the next call polls the
							// same slot.
							if( _resources[_resourceCount].IsReady() == false ) {
								return;
							}
						}				
						_resourceCount++;
					}
				}
				
				LoadAnimationResource();
				
				_step++;
			}

			if( _step == 2 ) {
				if( Character.IsNullOrDestroy( _chara ) || _chara.IsModelReady() == false )
				{
					Stop();
					return;
				}
				
				if( _chara.IsRideAttached() == false )
				{
					Stop();
					return;
				}
				
				if( IsAnimationReady() == false ) {
					return;
				}

				_step++;
			}

			if( _step == 3 ) {
				Apply();
				Stop();
			}
		}
		
		protected virtual void LoadAnimationResource()
		{
			GenderType gender = _chara.GetGender();
			string path = GlobalData.GetPlayerRideAnimationPath( gender, _rideCoordData.rideMotionPath );
			_chara.animationResource.LoadPetCommonMotion( path );

			RideAvatar avatar = _chara.rideController.avatar;
			
			if( avatar.IsModelReady() == false ) {
				avatar.animationResource.LoadCommonMotion( _motionPath );
				
				if( _animGroupPath.Length > 0 ) {
					avatar.animationResource.LoadAnimGroup( "animations/" + _animGroupPath + "/" );
				}
			}
		}
		
		protected virtual bool IsAnimationReady()
		{
			if( _chara.animationResource.IsPetCommonMotionReady() == false )
				return false;
			
			RideAvatar avatar = _chara.rideController.avatar;
			if( avatar.IsMotionReady() == false ) {
				return false;
			}
			
			return true;
		}
		
		protected virtual void Apply()
		{
			RideAvatar avatar = _chara.rideController.avatar;
			if( avatar.IsModelReady() == false ) {
				// Only the first _resourceCount slots were reached by the loader, and null ones
				// are not cached.
				for( int i = 0; i < _resourceCount; i++ )
				{
					var filename = _filenames[i];
					var resource = _resources[i];
					if( resource != null ) {
						_characterLoader.enemyCache.Add( filename, resource );
					}
				}
				avatar.animationResource.Cache( _characterLoader.enemyCache );
				
				var modelResource = new ModelResource( _resources[(int)ResIndex.Mesh],
					_resources[(int)ResIndex.Tex],
					_resources[(int)ResIndex.UtilTex]
				);
				
				CharacterLoaderUtil.CreateRideAvatar( _chara, modelResource, ModelType.Actor, _saveData );
				
				avatar.animationResource.ApplyCommonMotion( avatar.animation );
				
				if( _animGroupPath.Length > 0 ) {
					avatar.animationResource.ApplyAnimGroup( avatar.animation );
				}
				
				avatar.ApplyAnimPlayableList( _masterDatas.animPlayableList );
				avatar.SetActive( _chara.isActive );
			}

			_chara.ApplyPetCommonMotion();
			_chara.ApplyAnimPlayableList( _masterDatas.animPlayableList );

			_chara.rideController.InitUpdater();

			_chara.rideController.SetEnabled( _chara.isActive );
		}
	}
}
