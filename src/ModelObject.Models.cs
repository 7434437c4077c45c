using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// models: the model built from a file (CharacterLoaderUtil.CreateModel). Create reads the
	/// file's layout (Model.GetMeshAndBoneGroup): the skeleton from its bone group and one Shape
	/// per renderer of its mesh group. Body parts (by BodyPartsType) name the renderer object and
	/// the resources of each swappable part; weapons, accessories and the head accessory are
	/// models hung on bones of this one; skeletal controllers (physics bones, a rider's trace)
	/// run on the skeleton in LateUpdate. The render switches (light probe, alpha, shadow, layer
	/// ...) are kept here and put on every renderer.
	/// </summary>
	public partial class ModelObject
	{
		private const int WeaponCount = 2;
		private const int AccessoryCount = HumanAvatarData.AccessoryCount;

		private ModelType _modelType;
		private Bone.Flag _boneFlags;
		private Transform _meshGroup;
		private Transform _boneGroup;
		private Skeleton _skeleton;
		private List<Shape> _shapes = new List<Shape>();
		private GameObject[] _bodyParts = new GameObject[(int)BodyPartsType.Max];
		private ModelResource[] _bodyPartsResources = new ModelResource[(int)BodyPartsType.Max];
		private PhysicsBoneController[] _physicsBoneControllers;
		private List<SkeletalController> _skeletalControllers = new List<SkeletalController>();
		private ModelWeaponData[] _weapons;
		private ModelAccessoryData[] _accessories;
		private ModelAccessoryData _headAccessory;

		private bool _lightProbeEnabled = true;
		private bool _alphaEnabled;
		private bool _shadowEnabled;
		private bool _reflectionProbeEnabled;
		private bool _uiCameraFacing;
		private int _layer;
		private Transform _probeAnchor;
		private float _heightOffset;
		private float _avatarHeightOffset;
		private bool _scaleChanged;

		//! 着せ替え (a human's parts, or a weapon's / accessory's own dyeing)
		public HumanCustom humanModelCustom;
		//! 表情
		public HumanFacialAnimation humanFacialAnimation;

		public void Create(ModelType modelType, Bone.Flag boneFlags)
		{
			_modelType = modelType;
			_boneFlags = boneFlags;
			Model.GetMeshAndBoneGroup(transform, ref _meshGroup, ref _boneGroup);
			_skeleton = new Skeleton(_boneGroup);
			_physicsBoneControllers = new PhysicsBoneController[(int)PhysicsBoneType.BodyPartsMax + 1];
			for (int i = 0; i < _physicsBoneControllers.Length; i++) {
				_physicsBoneControllers[i] = new PhysicsBoneController();
			}
			_weapons = new ModelWeaponData[WeaponCount];
			for (int i = 0; i < _weapons.Length; i++) {
				_weapons[i] = new ModelWeaponData();
			}
			_accessories = new ModelAccessoryData[AccessoryCount];
			for (int i = 0; i < _accessories.Length; i++) {
				_accessories[i] = new ModelAccessoryData();
			}
			_headAccessory = new ModelAccessoryData();
			hipsBone = FindBoneTransform("Hips");
			headBone = FindBoneTransform("Head");
			leftFootBone = FindBoneTransform("LeftFoot");
			rightFootBone = FindBoneTransform("RightFoot");
			SetupShape();
		}

		/// <summary>
		/// A gimmick or effect model: built like an actor, with no bone flags.
		/// </summary>
		public void CreateGimmick()
		{
			Create(ModelType.Gimmick, Bone.Flag.None);
		}

		public ModelType GetModelType()
		{
			return _modelType;
		}

		private Transform FindBoneTransform(string name)
		{
			Bone bone = _skeleton.GetBone(name);
			return bone != null ? bone.GetTransform() : null;
		}

		////////////////////////////////////////////////////////////////////
		// shapes and body parts

		/// <summary>
		/// Rebuilds the shape list from the renderers now under the mesh group.
		/// </summary>
		public void SetupShape()
		{
			_shapes.Clear();
			foreach (Renderer renderer in _meshGroup.GetComponentsInChildren<Renderer>(true)) {
				_shapes.Add(new Shape(renderer));
				ApplyRenderSettings(renderer);
			}
		}

		public int GetShapeCount()
		{
			return _shapes.Count;
		}

		public Shape GetShape(int index)
		{
			return _shapes[index];
		}

		/// <summary>
		/// The shape of a body part's renderer, or null when the part is not worn.
		/// </summary>
		public Shape GetShapeByBodyParts(BodyPartsType partsType)
		{
			GameObject obj = _bodyParts[(int)partsType];
			if (obj == null) {
				return null;
			}
			Renderer renderer = obj.GetComponent<Renderer>();
			for (int i = 0; i < _shapes.Count; i++) {
				if (_shapes[i].GetRenderer() == renderer) {
					return _shapes[i];
				}
			}
			return renderer != null ? new Shape(renderer) : null;
		}

		public void SetBodyParts(BodyPartsType partsType, GameObject obj)
		{
			_bodyParts[(int)partsType] = obj;
		}

		public GameObject GetBodyParts(BodyPartsType partsType)
		{
			return _bodyParts[(int)partsType];
		}

		public void SetBodyPartsResource(BodyPartsType partsType, ModelResource resource)
		{
			_bodyPartsResources[(int)partsType] = resource;
		}

		public ModelResource GetBodyPartsResource(BodyPartsType partsType)
		{
			return _bodyPartsResources[(int)partsType];
		}

		public Texture GetTextureByBodyParts(BodyPartsType partsType)
		{
			return _bodyPartsResources[(int)partsType].GetTexture() as Texture;
		}

		public Transform GetMeshGroup()
		{
			return _meshGroup;
		}

		////////////////////////////////////////////////////////////////////
		// skeleton

		public Skeleton GetSkeleton()
		{
			return _skeleton;
		}

		public Transform GetBone(string name)
		{
			return FindBoneTransform(name);
		}

		/// <summary>
		/// A unique skeleton is one the model's parts do not share: true for a gimmick, whose file
		/// is a single piece.
		/// </summary>
		public bool IsUniqueSkeleton()
		{
			return _modelType == ModelType.Gimmick;
		}

		/// <summary>
		/// The bone's transform, and the inverse of its rest rotation; null when there is no such
		/// bone.
		/// </summary>
		public Transform GetBoneInverseQuaternion(string name, out Quaternion invQuat)
		{
			Bone bone = _skeleton.GetBone(name);
			if (bone == null) {
				invQuat = Quaternion.identity;
				return null;
			}
			invQuat = Quaternion.Inverse(bone.GetPoseRotation());
			return bone.GetTransform();
		}

		public void SetBoneScale(string name, Vector3 scale)
		{
			Transform bone = FindBoneTransform(name);
			if (bone != null) {
				bone.localScale = scale;
			}
		}

		/// <summary>
		/// Rebuilds the skeleton (parts may have brought bones) and sets up the physics bones
		/// whose names start with these prefixes, in the controller of their part.
		/// </summary>
		public void SetupPhysicsBone(string[] names)
		{
			_skeleton = new Skeleton(_boneGroup);
			for (int i = 0; i < names.Length; i++) {
				int index = System.Array.IndexOf(ModelConstant.PhysicsBoneNames, names[i]);
				PhysicsBoneType type = PhysicsBoneNameToType(index);
				PhysicsBoneController controller = _physicsBoneControllers[(int)type];
				controller.SetupBones(_skeleton, type == PhysicsBoneType.Top ? new string[] { ModelConstant.PhysicsBoneNames[0], ModelConstant.PhysicsBoneNames[9] } : new string[] { names[i] });
			}
		}

		private static PhysicsBoneType PhysicsBoneNameToType(int index)
		{
			switch (index) {
			case 0: case 9:	return PhysicsBoneType.Top;
			case 1:			return PhysicsBoneType.Bottom;
			case 2:			return PhysicsBoneType.Head;
			case 3:			return PhysicsBoneType.Hair;
			case 4:			return PhysicsBoneType.Hand;
			case 5:			return PhysicsBoneType.FrontHair;
			case 6:			return PhysicsBoneType.BackHair;
			case 7:			return PhysicsBoneType.AddHair;
			default:		return PhysicsBoneType.BodyPartsMax;
			}
		}

		public PhysicsBoneController GetPhysicsBoneController(PhysicsBoneType type)
		{
			return _physicsBoneControllers[(int)type];
		}

		public void AddSkeletalController(SkeletalController controller)
		{
			if (!_skeletalControllers.Contains(controller)) {
				_skeletalControllers.Add(controller);
			}
		}

		public void RemoveSkeletalController(SkeletalController controller)
		{
			_skeletalControllers.Remove(controller);
		}

		public int GetSkeletalControllerCount()
		{
			return _skeletalControllers.Count;
		}

		void LateUpdate()
		{
			for (int i = 0; i < _skeletalControllers.Count; i++) {
				if (_skeletalControllers[i].IsEnabled()) {
					_skeletalControllers[i].SkeletalUpdate();
				}
			}
			if (_scaleChanged) {
				_scaleChanged = false;
				ApplyAccessoryTransforms();
			}
		}

		////////////////////////////////////////////////////////////////////
		// weapons and accessories

		private Transform GetEquipmentBone(EquipmentBoneType boneType, string boneName)
		{
			Transform bone = null;
			if (!string.IsNullOrEmpty(boneName)) {
				bone = FindBoneTransform(boneName);
			}
			if (bone == null && boneType != EquipmentBoneType.Root) {
				bone = FindBoneTransform(boneType.ToString());
			}
			return bone != null ? bone : transform;
		}

		public void SetWeaponData(int weaponIndex, bool draw, Vector3 offset, Quaternion rotation, Vector3 scale, EquipmentBoneType boneType, string boneName)
		{
			ModelWeaponData weapon = _weapons[weaponIndex];
			ModelWeaponAttachData data = draw ? weapon.drawWeapon : weapon.sheatheWeapon;
			data.equipmentBoneType = boneType;
			data.boneName = boneName;
			data.position = offset;
			data.rotation = rotation;
			data.scale = scale;
		}

		/// <summary>
		/// Hangs a weapon model in its drawn (attach) or sheathed place; a null model takes the
		/// old one off and destroys it.
		/// </summary>
		public void SetWeapon(int weaponIndex, bool attach, ModelObject model)
		{
			ModelWeaponData weapon = _weapons[weaponIndex];
			if (weapon.model != null && weapon.model != model) {
				Object.Destroy(weapon.model.gameObject);
			}
			weapon.model = model;
			weapon.current = attach ? weapon.drawWeapon : weapon.sheatheWeapon;
			if (model != null) {
				ModelWeaponAttachData data = weapon.current;
				model.transform.SetParent(GetEquipmentBone(data.equipmentBoneType, data.boneName), false);
				model.transform.localPosition = data.position;
				model.transform.localRotation = data.rotation;
				model.transform.localScale = data.scale;
			}
		}

		public ModelWeaponData GetWeapon(int weaponIndex)
		{
			return _weapons[weaponIndex];
		}

		public void SetAccessory(int accessoryIndex, Vector3 offset, Quaternion rotation, Vector3 scale, EquipmentBoneType boneType, ModelObject model)
		{
			SetAccessoryData(_accessories[accessoryIndex], offset, rotation, scale, boneType, model);
		}

		public ModelAccessoryData GetAccessory(int accessoryIndex)
		{
			return _accessories[accessoryIndex];
		}

		public void SetHeadAccessory(Vector3 offset, Quaternion rotation, Vector3 scale, EquipmentBoneType boneType, ModelObject model)
		{
			SetAccessoryData(_headAccessory, offset, rotation, scale, boneType, model);
		}

		public ModelAccessoryData GetHeadAccessory()
		{
			return _headAccessory;
		}

		/// <summary>
		/// The base transform comes from the attachment data; the player's own adjustment
		/// (position, rotation, scale) is put on top of it.
		/// </summary>
		private void SetAccessoryData(ModelAccessoryData data, Vector3 offset, Quaternion rotation, Vector3 scale, EquipmentBoneType boneType, ModelObject model)
		{
			if (data.model != null && data.model != model) {
				Object.Destroy(data.model.gameObject);
			}
			data.model = model;
			data.parent = GetEquipmentBone(boneType, null);
			data.basePos = offset;
			data.baseRot = rotation;
			data.baseScale = scale;
			data.invPoseRot = Quaternion.Inverse(rotation);
			data.position = Vector3.zero;
			data.rotation = Quaternion.identity;
			data.scale = Vector3.one;
			if (model != null) {
				model.transform.SetParent(data.parent, false);
				ApplyAccessoryTransform(data);
			}
		}

		private static void ApplyAccessoryTransform(ModelAccessoryData data)
		{
			Transform t = data.model.transform;
			t.localPosition = data.basePos + data.baseRot * data.position;
			t.localRotation = data.baseRot * data.rotation;
			t.localScale = Vector3.Scale(data.baseScale, data.scale);
		}

		private void ApplyAccessoryTransforms()
		{
			for (int i = 0; i < _accessories.Length; i++) {
				if (_accessories[i].model != null) {
					ApplyAccessoryTransform(_accessories[i]);
				}
			}
			if (_headAccessory.model != null) {
				ApplyAccessoryTransform(_headAccessory);
			}
		}

		/// <summary>
		/// An accessory's adjustment changed: its transforms are put right in the next LateUpdate.
		/// </summary>
		public void SetScaleChanged()
		{
			_scaleChanged = true;
		}

		////////////////////////////////////////////////////////////////////
		// height

		public float GetHeightOffset()
		{
			return _heightOffset;
		}

		public void SetHeightOffset(float offset)
		{
			_heightOffset = offset;
		}

		public void SetAvatarHeightOffset(float offset)
		{
			_avatarHeightOffset = offset;
		}

		public float GetAvatarHeightOffset()
		{
			return _avatarHeightOffset;
		}

		////////////////////////////////////////////////////////////////////
		// render settings

		private void ApplyRenderSettings(Renderer renderer)
		{
			renderer.useLightProbes = _lightProbeEnabled;
			renderer.receiveShadows = _shadowEnabled;
			renderer.shadowCastingMode = _shadowEnabled ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
			renderer.probeAnchor = _probeAnchor;
			renderer.gameObject.layer = _layer;
			foreach (Material material in renderer.sharedMaterials) {
				if (material != null) {
					ModelShapeUtil.SetLightProbeEnabled(material, _lightProbeEnabled);
				}
			}
		}

		private void ApplyRenderSettings()
		{
			for (int i = 0; i < _shapes.Count; i++) {
				ApplyRenderSettings(_shapes[i].GetRenderer());
			}
		}

		public void SetLightProbeEnabled(bool enabled)
		{
			_lightProbeEnabled = enabled;
			ApplyRenderSettings();
		}

		public bool IsLightProbeEnabled()
		{
			return _lightProbeEnabled;
		}

		public void SetAlphaEnabled(bool enabled)
		{
			_alphaEnabled = enabled;
		}

		public bool IsAlphaEnabled()
		{
			return _alphaEnabled;
		}

		public void SetShadowEnabled(bool enabled)
		{
			_shadowEnabled = enabled;
			ApplyRenderSettings();
		}

		public bool IsShadowEnabled()
		{
			return _shadowEnabled;
		}

		public void SetReflectionProbeEnabled(bool enabled)
		{
			_reflectionProbeEnabled = enabled;
		}

		public bool IsReflectionProbeEnabled()
		{
			return _reflectionProbeEnabled;
		}

		public void SetUICameraFacing(bool facing)
		{
			_uiCameraFacing = facing;
		}

		public bool IsUICameraFacing()
		{
			return _uiCameraFacing;
		}

		public void SetLayer(int layer)
		{
			_layer = layer;
			gameObject.layer = layer;
			ApplyRenderSettings();
		}

		public int GetLayer()
		{
			return _layer;
		}

		public void SetProbeAnchor(Transform anchor)
		{
			_probeAnchor = anchor;
			ApplyRenderSettings();
		}
	}
}
