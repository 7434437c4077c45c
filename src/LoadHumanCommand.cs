using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Loads a human (a player's or a partner's character) from its avatar: the skeleton, then
	/// each worn body part by its id (the face from the face avatars, the bottom from the bottom
	/// avatars, every other part from the armor avatars: mesh, textures and physics bones under
	/// models/pc/), and the common motions. Apply creates the actor, dresses it part by part
	/// through HumanCustom (CharacterLoaderUtil.ChangePartsForHuman) and sets its body shape and
	/// face. A part whose id has no record is left off.
	/// </summary>
	public class LoadHumanCommand : LoadModelCommandBase
	{
		//! ファイルの並び: 骨格, then four files per body part (mesh, texture, utility texture, physics)
		protected const int SkeletonIndex = 0;
		protected const int FilesPerPart = 4;
		public const int FilesPerPartCount = FilesPerPart;

		protected HumanAvatarData _humanAvatar;
		protected MapManager _mapManager;
		private string _skeletonPath;
		private string _motionPath;
		private PartInfo[] _parts;

		/// <summary>
		/// What a body part is dressed with: the avatar record's paths and its armor settings.
		/// </summary>
		public class PartInfo
		{
			public int id;
			public string modelPath;
			public string texturePath;
			public string utilityTexturePath;
			public string physicsBonePath;
			public ArmorType armorType = ArmorType.Top;
			public float heightOffset;
			public bool helmFit;
			public bool dyeing;
		}

		public LoadHumanCommand(Character chara, HumanAvatarData humanAvatar, string skeletonPath, string motionPath, CharacterLoader characterLoader, MapManager mapManager, MasterDatas masterDatas, SaveData saveData)
			: base(chara, characterLoader, masterDatas, saveData)
		{
			_humanAvatar = humanAvatar;
			_mapManager = mapManager;
			_skeletonPath = skeletonPath;
			_motionPath = string.Format("animations/{0}/", motionPath);
		}

		/// <summary>
		/// The record of a body part id, or null when the masters have none.
		/// </summary>
		public static PartInfo GetPartInfo(MasterDatas masterDatas, BodyPartsType partsType, int id, GenderType gender)
		{
			if (id == 0) {
				return null;
			}
			PartInfo info = new PartInfo();
			info.id = id;
			if (partsType == BodyPartsType.Face) {
				AvatarFaceData face = masterDatas.masterAvatarFaceData.GetById(id);
				if (face == null) {
					return null;
				}
				face.GetFullPath(gender, out info.modelPath, out info.texturePath);
				if (face.HasUtilityTexture()) {
					face.GetUtilityTexturePath(out info.utilityTexturePath);
				}
				return info;
			}
			AvatarArmorData armor = (partsType == BodyPartsType.Bottom) ? masterDatas.masterAvatarBottomData.GetById(id) : masterDatas.masterAvatarArmorData.GetById(id);
			if (armor == null) {
				return null;
			}
			armor.GetFullPath(gender, out info.modelPath, out info.texturePath);
			if (armor.HasUtilityTexture()) {
				armor.GetUtilityTexturePath(out info.utilityTexturePath);
			}
			if (armor.IsPhysicsBoneEnabled()) {
				armor.GetPhysicsBonePath(gender, out info.physicsBonePath);
			}
			info.armorType = armor.armorType;
			info.heightOffset = armor.heightOffset;
			info.helmFit = armor.IsHairHelmFit();
			info.dyeing = armor.IsDyeing();
			return info;
		}

		/// <summary>
		/// The dyed sub colours the avatar holds for a part (none for the face and the hair).
		/// </summary>
		public static Color32[] GetDyeingColors(HumanAvatarData humanAvatar, BodyPartsType partsType)
		{
			Color[] colors;
			switch (partsType) {
			case BodyPartsType.Top:			colors = humanAvatar.topSubColors; break;
			case BodyPartsType.Bottom:		colors = humanAvatar.bottomSubColors; break;
			case BodyPartsType.Head:		colors = humanAvatar.headSubColors; break;
			case BodyPartsType.RightHand:	colors = humanAvatar.rightHandSubColors; break;
			case BodyPartsType.LeftHand:	colors = humanAvatar.leftHandSubColors; break;
			default:						return new Color32[0];
			}
			Color32[] result = new Color32[colors.Length];
			for (int i = 0; i < colors.Length; i++) {
				result[i] = colors[i];
			}
			return result;
		}

		protected override string[] GetFilenames()
		{
			_parts = new PartInfo[(int)BodyPartsType.Max];
			string[] filenames = new string[1 + _parts.Length * FilesPerPart];
			filenames[SkeletonIndex] = "models/" + _skeletonPath;
			for (int i = 0; i < _parts.Length; i++) {
				PartInfo info = GetPartInfo(_masterDatas, (BodyPartsType)i, _humanAvatar.GetBodyPartsId((BodyPartsType)i), _humanAvatar.gender);
				_parts[i] = info;
				if (info == null) {
					continue;
				}
				int index = 1 + i * FilesPerPart;
				filenames[index + 0] = info.modelPath;
				filenames[index + 1] = info.texturePath;
				filenames[index + 2] = info.utilityTexturePath;
				filenames[index + 3] = info.physicsBonePath;
			}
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
			ModelResource skeleton = GetModelResource(SkeletonIndex, -1, -1);
			ModelObject model = CharacterLoaderUtil.CreateActor(_chara, skeleton, null, ModelType.Actor, _saveData);

			HumanCustom custom = new HumanCustom();
			custom.Init(model);
			custom.SetBoneData(new HumanBoneCustomData());
			model.humanModelCustom = custom;
			// Every part's module gets its morph targets before any part is dressed, since
			// dressing one part restores the sliders of all of them.
			custom.ChangeFaceMesh(null);
			custom.ChangeHairMesh(null);
			custom.ChangeFrontHairMesh(null);
			custom.ChangeBackHairMesh(null);
			custom.ChangeAddHairMesh(null);
			custom.ChangeTopMesh(null);
			custom.ChangeBottomMesh(null);
			custom.ChangeHeadMesh(null);
			HumanFacialAnimation facialAnimation = new HumanFacialAnimation();
			facialAnimation.Init(model);
			model.humanFacialAnimation = facialAnimation;

			for (int i = 0; i < _parts.Length; i++) {
				PartInfo info = _parts[i];
				if (info == null) {
					continue;
				}
				int index = 1 + i * FilesPerPart;
				BodyPartsType partsType = (BodyPartsType)i;
				ModelResource modelResource = GetModelResource(index, index + 1, index + 2);
				CharacterLoaderUtil.ChangePartsForHuman(partsType, info.id, modelResource, GetLoaded(index + 3), _humanAvatar, custom, model, info.armorType, info.heightOffset, info.helmFit, info.dyeing, GetDyeingColors(_humanAvatar, partsType));
			}
			custom.SetShape(_humanAvatar.age, _humanAvatar.weight, _humanAvatar.height);

			_chara.animationResource.ApplyCommonMotion(_chara.animation);
			_chara.SetActive(_chara.isActive);
		}
	}
}
