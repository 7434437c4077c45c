namespace Briletro
{
	/// <summary>
	/// Loads a whole model (a monster, a mount, an NPC coordinate) for a character: the mesh, its
	/// textures and physics bones under models/, its common motions under animations/, then
	/// creates the actor on the character.
	/// </summary>
	public class LoadActorCommand : LoadModelCommandBase
	{
		private enum ResIndex
		{
			Mesh,
			Tex,
			UtilTex,
			PhysicsBone,
			Max,
		}

		private string _modelPath;
		private string _texturePath;
		private string _utilityTexturePath;
		private string _physicsBonePath;
		private string _motionPath;

		public LoadActorCommand(Character chara, string modelPath, string texturePath, string utilityTexturePath, string physicsBonePath, string motionPath, CharacterLoader characterLoader, MasterDatas masterDatas, SaveData saveData)
			: base(chara, characterLoader, masterDatas, saveData)
		{
			_modelPath = modelPath ?? string.Empty;
			_texturePath = texturePath ?? string.Empty;
			_utilityTexturePath = utilityTexturePath ?? string.Empty;
			_physicsBonePath = physicsBonePath ?? string.Empty;
			// An empty motion path falls back to the model path.
			_motionPath = string.Format("animations/{0}/", (motionPath ?? string.Empty).Length > 0 ? motionPath : _modelPath);
		}

		protected override string[] GetFilenames()
		{
			string[] filenames = new string[(int)ResIndex.Max];
			filenames[(int)ResIndex.Mesh] = "models/" + _modelPath;
			filenames[(int)ResIndex.Tex] = _texturePath.Length > 0 ? "models/" + _texturePath : null;
			filenames[(int)ResIndex.UtilTex] = _utilityTexturePath.Length > 0 ? "models/" + _utilityTexturePath : null;
			filenames[(int)ResIndex.PhysicsBone] = _physicsBonePath.Length > 0 ? "models/" + _physicsBonePath : null;
			return filenames;
		}

		protected override void LoadAnimationResource()
		{
			_chara.animationResource.LoadCommonMotion(_motionPath);
		}

		protected override bool IsAnimationReady()
		{
			return _chara.animationResource.IsCommonMotionReady();
		}

		protected override void Apply()
		{
			ModelResource modelResource = GetModelResource((int)ResIndex.Mesh, (int)ResIndex.Tex, (int)ResIndex.UtilTex);
			CharacterLoaderUtil.CreateActor(_chara, modelResource, GetLoaded((int)ResIndex.PhysicsBone), ModelType.Actor, _saveData);
			_chara.animationResource.ApplyCommonMotion(_chara.animation);
			_chara.SetActive(_chara.isActive);
		}
	}
}
