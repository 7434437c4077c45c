using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The steps every model load command takes, one frame at a time under the CharacterLoader:
	/// step 1 reads the files (GetFilenames; a null name is skipped) and then asks for the
	/// motions, step 2 waits for the motions, step 3 applies and stops. A character destroyed
	/// meanwhile stops the command, and files still held are given back.
	/// </summary>
	public abstract class LoadModelCommandBase : ICommand
	{
		protected Character _chara;
		protected CharacterLoader _characterLoader;
		protected MasterDatas _masterDatas;
		protected SaveData _saveData;

		protected string[] _filenames;
		protected IResource[] _resources;
		private int _resourceCount;
		private int _step;

		protected LoadModelCommandBase(Character chara, CharacterLoader characterLoader, MasterDatas masterDatas, SaveData saveData)
		{
			_chara = chara;
			_characterLoader = characterLoader;
			_masterDatas = masterDatas;
			_saveData = saveData;
		}

		protected abstract string[] GetFilenames();

		public override void Start()
		{
			base.Start();
			if (Character.IsNullOrDestroy(_chara)) {
				Stop();
				return;
			}
			_filenames = GetFilenames();
			if (_filenames == null) {
				Stop();
				return;
			}
			_resources = new IResource[_filenames.Length];
			_step = 1;
		}

		public override void Stop()
		{
			base.Stop();
			if ((_step == 1 || _step == 2) && _resources != null) {
				foreach (var res in _resources) {
					ResourceManager.UnloadImmidiate(res);
				}
			}
			_step = 0;
		}

		public override void Update()
		{
			if (_step == 1) {
				while (_resourceCount < _filenames.Length) {
					if (_filenames[_resourceCount] != null) {
						if (_resources[_resourceCount] == null) {
							_resources[_resourceCount] = ResourceManager.Load(_filenames[_resourceCount]);
						}
						if (_resources[_resourceCount].IsReady() == false) {
							return;
						}
					}
					_resourceCount++;
				}
				if (Character.IsNullOrDestroy(_chara)) {
					Stop();
					return;
				}
				LoadAnimationResource();
				_step = 2;
			}
			if (_step == 2) {
				if (Character.IsNullOrDestroy(_chara)) {
					Stop();
					return;
				}
				if (IsAnimationReady() == false) {
					return;
				}
				_step = 3;
			}
			if (_step == 3) {
				Apply();
				Stop();
			}
		}

		protected virtual void LoadAnimationResource()
		{
		}

		protected virtual bool IsAnimationReady()
		{
			return true;
		}

		protected abstract void Apply();

		/// <summary>
		/// The file read at this index, or null when none was asked for or it holds nothing.
		/// </summary>
		protected IResource GetLoaded(int index)
		{
			IResource res = _resources[index];
			return (res != null && res.GetResource() != null) ? res : null;
		}

		/// <summary>
		/// The mesh and textures at these indices; a missing mesh, or a blank one (a shipped
		/// placeholder file: an empty object), is a blank placeholder model.
		/// </summary>
		protected ModelResource GetModelResource(int meshIndex, int texIndex, int utilityTexIndex)
		{
			IResource mesh = GetLoaded(meshIndex);
			if (mesh == null || !(mesh.GetResource() is GameObject meshObject) || meshObject.transform.childCount == 0) {
				mesh = new PlaceholderResource(_filenames[meshIndex] ?? "model");
			}
			return new ModelResource(mesh, texIndex >= 0 ? GetLoaded(texIndex) : null, utilityTexIndex >= 0 ? GetLoaded(utilityTexIndex) : null);
		}
	}
}
