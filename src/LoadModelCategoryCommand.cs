/*
 * Loads one model for a character across Update calls and mounts it as that character's gimmick
 * model. Start builds the resource path and sets _step to 1. Update polls the load until it is
 * ready, then instantiates the mesh, stores the resource in enemyCache, parents the object to the
 * character and calls Stop. Stop unloads only during step 1, so an aborted load is freed and a
 * finished one stays cached.
 */
using UnityEngine;
using System;

namespace Briletro
{
	public class LoadModelCategoryCommand : ICommand
	{
		private Character _chara;
		private string[] _filenames;
		private IResource[] _resources;
		private int _resourceCount;
		private string _modelPath;
		private ModelCategory _modelCategory;
		private CharacterLoader _characterLoader;
		/// <summary>
		/// Progress marker: 0 until Start runs, 1 while the resource loads, 2 once it is ready.
		/// Both Update and Stop branch on it.
		/// </summary>
		private int _step;

		public LoadModelCategoryCommand ( Character chara, string modelPath, ModelCategory modelCategory,
			CharacterLoader characterLoader ) {
			_chara = chara;

			_modelPath = modelPath;
			_modelCategory = modelCategory;
			_characterLoader = characterLoader;
		}

		public override void Start () {
			base.Start();

			string path;
			// Gimmick and Effect get a folder prefix, and other categories use the path as given;
			// for example, Gimmick with "box" loads "models/gimmick/box".
			switch( _modelCategory ) {
				case ModelCategory.Gimmick:
					path = string.Format( "models/gimmick/{0}", _modelPath );
				break;
				case ModelCategory.Effect:
					path = string.Format( "effects/{0}", _modelPath );
				break;
				default:
					path = _modelPath;
				break;
			}

			_filenames = new string[1];
			_resources = new IResource[_filenames.Length];
			_filenames[0] = path;

			_step++;
		}

		public override void Stop () {
			base.Stop();
			if( _step == 1 ) {
				foreach( var res in _resources ) {
					ResourceManager.UnloadImmidiate( res );
				}
			}
		}

		public override void Update () {
			// Start always moves _step to 1, so 0 here means Update ran before Start.
			if( _step == 0 ) {
				Stop ();
				return;
			}
	
			if( _step == 1 ) {
				while( _resourceCount < _filenames.Length ) {
					if( _filenames[_resourceCount] != null ) {
						if( _resources[_resourceCount] == null ) {
							_resources[_resourceCount] = ResourceManager.Load( _filenames[_resourceCount] );
						}
						
						// When the resource is not ready, the method returns with _resourceCount
						// unchanged, so the next call polls the same slot instead of loading it
						// again.
						if( _resources[_resourceCount].IsReady() == false ) {
							return;
						}
					}
					
					_resourceCount++;
					// Checked after each finished slot. A destroyed character aborts here, and
					// Stop at step 1 unloads what was loaded.
					if( Character.IsNullOrDestroy( _chara ) ) {
						Stop();
	
						return;
					}
				}

				_step++;
			}
			
			if( _step == 2 ) {
				int index = 0;
				var r_mesh = _resources[index];
				ModelResource modelResource = new ModelResource( r_mesh, null );
				var res = UnityEngine.Object.Instantiate( modelResource.GetMesh() ) as GameObject;
				var modelObj = res.AddComponent<ModelObject>();
				modelObj.CreateGimmick();
				modelObj.SetBodyPartsResource( BodyPartsType.Top, modelResource  );
				if( r_mesh != null ) {
					_characterLoader.enemyCache.Add( _filenames[index], r_mesh );
				}			
				modelObj.transform.SetParent( _chara.selfTransform, false );
				_chara.InitGimmickModel( modelObj );

				// Built from the raw _modelPath, not from the category-prefixed load path.
				_chara.motionPath = string.Format( "animations/gimmick/{0}/", _modelPath );

				Stop();
			}
		}
	}
}
