/*
 * Builds and dresses character models from model resources. CreateModel is the shared step: it
 * instantiates the resource's mesh, adds a ModelObject, applies the main and utility textures to
 * each shape when present and sets light probe, shadow and layer. The public Create methods attach
 * that result to a character, its ride avatar, a weapon slot, an accessory slot or the head
 * accessory slot, optionally adding a physics bone controller and dye colours through a new
 * HumanCustom. ChangePartsForHuman swaps one body part, clears the slots its armour type covers,
 * stores item ids in HumanAvatarData and then re-applies the stored shape and colour settings. The
 * Remove methods empty a slot and clear its stored id (for weapons only at index 0 or 1), with the
 * model's light probe and alpha flags saved and restored around the change.
 */
using System;
using UnityEngine;

namespace Briletro {
	/*
	===============
	キャラクターロードに関するユーティリティクラス
	===============
	*/
	public static class CharacterLoaderUtil {
		/*
		===============
		モデルを作る
		===============
		*/
		public static ModelObject CreateActor(Character chara, ModelResource modelResource, IResource physicsBoneResource, ModelType modelType, SaveData saveData) {
			// Creates the character's main model with light probes on, shadows on only when the
			// saved shadow setting is Soft, and layer 14. The probe anchor is the model's own
			// transform, unlike the accessory models below, which anchor to their parent's
			// transform.
			ModelObject model = CreateModel(modelResource, modelType, true, (saveData.configData.GetShadowType() == ShadowType.Soft), 14);
			model.SetProbeAnchor(model.transform);
			// Physics bones are optional: with no resource the model gets no extra skeletal
			// controller. The controller from the BodyPartsMax slot is added only when Load
			// reports success, so a resource that fails to load leaves the model without that
			// controller.
			if (physicsBoneResource != null) {
				// Physics bone setup gets a one-entry name list taken from index 8 of
				// ModelConstant.PhysicsBoneNames; the weapon, accessory and head accessory methods
				// pass the same list.
				string[] accessoryNames = new string[] { ModelConstant.PhysicsBoneNames[8] };
				model.SetupPhysicsBone(accessoryNames);
				PhysicsBoneController controller = model.GetPhysicsBoneController(PhysicsBoneType.BodyPartsMax);
				if (controller.Load(physicsBoneResource.GetResource())) {
					model.AddSkeletalController(controller);
				}
			}
			// The character initialises the model before it is parented. SetParent with false
			// keeps the model's local position, rotation and scale, so it sits relative to the
			// character's transform instead of keeping its world placement.
			chara.InitModel(model);
			model.transform.SetParent(chara.selfTransform, false);
			return model;
		}

		/*
		===============
		ライド用の土台を作る
		===============
		*/
		public static ModelObject CreateRideAvatar(Character chara, ModelResource modelResource, ModelType modelType, SaveData saveData) {
			// Same construction as CreateActor but without physics bones; the model is handed to
			// the ride controller's avatar instead of the character, while still being parented
			// under the character's transform.
			ModelObject model = CreateModel(modelResource, modelType, true, (saveData.configData.GetShadowType() == ShadowType.Soft), 14);
			model.SetProbeAnchor(model.transform);
			chara.rideController.avatar.InitModel(model);
			model.transform.SetParent(chara.selfTransform, false);
			return model;
		}

		/*
		===============
		ヒューマン用パーツの着せ替え
		===============
		*/
		public static void ChangePartsForHuman(BodyPartsType partsType, int itemId, ModelResource modelResource, IResource physicsBoneResource, HumanAvatarData humanAvatar, HumanCustom custom, ModelObject modelObject, ArmorType armorType, float heightOffset, bool helmFit, bool dyeingEnabled, Color32[] dyeingColors) {
			// The three resource objects are read once and shared by whichever case runs; the
			// clearing blocks in the Top, Head and RightHand cases test meshObj so they run only
			// when a mesh is being put on.
			UnityEngine.Object meshObj = modelResource.GetMesh();
			UnityEngine.Object texObj = modelResource.GetTexture();
			UnityEngine.Object utilityTexObj = modelResource.GetUtilityTexture();
			// legsEnabled and headEnabled are set inside the switch and later decide whether the
			// height offset and helm fit are applied; they start false, so parts such as Face or
			// LeftHand change neither.
			bool legsEnabled = false;
			bool headEnabled = false;
			// The current light probe and alpha flags are saved and restored after the switch, so
			// the swap itself always runs with light probes on and alpha off while the model ends
			// up with its previous flags.
			bool lightProbeEnabled = modelObject.IsLightProbeEnabled();
			bool alphaEnabled = modelObject.IsAlphaEnabled();
			modelObject.SetLightProbeEnabled(true);
			modelObject.SetAlphaEnabled(false);
			// Each case records the resource on the model, swaps mesh, main texture and utility
			// texture in HumanCustom and stores itemId in the matching HumanAvatarData field. A
			// partsType with no case changes nothing here but still goes through all the restore
			// steps that follow the switch.
			switch (partsType) {
			case BodyPartsType.Face:
				modelObject.SetBodyPartsResource(BodyPartsType.Face, modelResource);
				custom.ChangeFaceMesh(meshObj);
				custom.ChangeFaceTexture(texObj);
				custom.ChangeFaceUtilityTexture(utilityTexObj);
				humanAvatar.faceId = itemId;
				break;
			case BodyPartsType.Hair:
				modelObject.SetBodyPartsResource(BodyPartsType.Hair, modelResource);
				custom.ChangeHairMesh(meshObj);
				custom.ChangeHairTexture(texObj);
				custom.ChangeHairUtilityTexture(utilityTexObj);
				humanAvatar.hairId = itemId;
				// A controller is added only when a physics bone resource is given and its Load
				// succeeds; a null resource leaves the model's controllers as they are.
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.Hair);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				break;
			case BodyPartsType.FrontHair:
				modelObject.SetBodyPartsResource(BodyPartsType.FrontHair, modelResource);
				custom.ChangeFrontHairMesh(meshObj);
				custom.ChangeFrontHairTexture(texObj);
				custom.ChangeFrontHairUtilityTexture(utilityTexObj);
				humanAvatar.frontHairId = itemId;
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.FrontHair);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				break;
			case BodyPartsType.BackHair:
				modelObject.SetBodyPartsResource(BodyPartsType.BackHair, modelResource);
				custom.ChangeBackHairMesh(meshObj);
				custom.ChangeBackHairTexture(texObj);
				custom.ChangeBackHairUtilityTexture(utilityTexObj);
				humanAvatar.backHairId = itemId;
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.BackHair);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				break;
			case BodyPartsType.AddHair:
				modelObject.SetBodyPartsResource(BodyPartsType.AddHair, modelResource);
				custom.ChangeAddHairMesh(meshObj);
				custom.ChangeAddHairTexture(texObj);
				custom.ChangeAddHairUtilityTexture(utilityTexObj);
				humanAvatar.addHairId = itemId;
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.AddHair);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				break;
			case BodyPartsType.Top:
				modelObject.SetBodyPartsResource(BodyPartsType.Top, modelResource);
				custom.ChangeTopMesh(meshObj);
				custom.ChangeTopTexture(texObj);
				custom.ChangeTopUtilityTexture(utilityTexObj);
				humanAvatar.topId = itemId;
				// Dye colours are written index by index, so dyeingColors must be non-null
				// whenever dyeingEnabled is true; with dyeing off the array is never read, which
				// lets RemovePartsForHuman pass null.
				if (dyeingEnabled) {
					for (int i = 0; i < dyeingColors.Length; ++i) {
						custom.SetTopSubColor(i, dyeingColors[i]);
					}
				}
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.Top);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				// The do/while(false) is a breakable block in which each armour level clears more
				// slots. armorType Top changes only the top; Body also removes the bottom; Set
				// also removes the head; FullSet also removes all four hair parts; any other value
				// also removes the face and stills its animation. A null meshObj clears nothing.
				do { // ここから抜けたら、以下の処理をスキップします
					if (meshObj == null) {
						break;
					}
					if (armorType == ArmorType.Top) {
						break;
					}
					// Setting legsEnabled here makes a top that covers the legs apply the height
					// offset below, the same as changing a bottom.
					legsEnabled = true;
					// Clearing a slot takes three matching steps, resource, mesh and stored id, so
					// the model, the customiser and the saved avatar data agree; dropping one
					// would leave a stale id or mesh behind.
					modelObject.SetBodyPartsResource(BodyPartsType.Bottom, default(ModelResource));
					custom.ChangeBottomMesh(null);
					humanAvatar.bottomId = 0;
					if (armorType == ArmorType.Body) {
						break;
					}
					// headEnabled makes the helm fit value below apply to the hair modules when
					// the top also covers the head.
					headEnabled = true;
					modelObject.SetBodyPartsResource(BodyPartsType.Head, default(ModelResource));
					custom.ChangeHeadMesh(null);
					humanAvatar.headId = 0;
					if (armorType == ArmorType.Set) {
						break;
					}
					modelObject.SetBodyPartsResource(BodyPartsType.Hair, default(ModelResource));
					custom.ChangeHairMesh(null);
					humanAvatar.hairId = 0;
					modelObject.SetBodyPartsResource(BodyPartsType.FrontHair, default(ModelResource));
					custom.ChangeFrontHairMesh(null);
					humanAvatar.frontHairId = 0;
					modelObject.SetBodyPartsResource(BodyPartsType.BackHair, default(ModelResource));
					custom.ChangeBackHairMesh(null);
					humanAvatar.backHairId = 0;
					modelObject.SetBodyPartsResource(BodyPartsType.AddHair, default(ModelResource));
					custom.ChangeAddHairMesh(null);
					humanAvatar.addHairId = 0;
					if (armorType == ArmorType.FullSet) {
						break;
					}
					modelObject.SetBodyPartsResource(BodyPartsType.Face, default(ModelResource));
					custom.ChangeFaceMesh(null);
					humanAvatar.faceId = 0;
					// With the face removed, the facial animation is re-initialised on this model,
					// the mouth is set closed with value 100 and blinking is turned off, so the
					// hidden face neither blinks nor opens its mouth.
					HumanFacialAnimation facialAnimation = modelObject.humanFacialAnimation;
					facialAnimation.Init(modelObject);
					facialAnimation.SetMouthClose(100f);
					facialAnimation.SetEyeBlinkEnabled(false);
				} while (false);
				break;
			case BodyPartsType.Bottom:
				modelObject.SetBodyPartsResource(BodyPartsType.Bottom, modelResource);
				custom.ChangeBottomMesh(meshObj);
				custom.ChangeBottomTexture(texObj);
				custom.ChangeBottomUtilityTexture(utilityTexObj);
				humanAvatar.bottomId = itemId;
				if (dyeingEnabled) {
					for (int i = 0; i < dyeingColors.Length; ++i) {
						custom.SetBottomSubColor(i, dyeingColors[i]);
					}
				}
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.Bottom);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				// A bottom always counts as a legs part, so the height offset below is applied
				// whenever one is changed, even when the new mesh is null.
				legsEnabled = true;
				break;
			case BodyPartsType.Head:
				modelObject.SetBodyPartsResource(BodyPartsType.Head, modelResource);
				custom.ChangeHeadMesh(meshObj);
				custom.ChangeHeadTexture(texObj);
				custom.ChangeHeadUtilityTexture(utilityTexObj);
				humanAvatar.headId = itemId;
				if (dyeingEnabled) {
					for (int i = 0; i < dyeingColors.Length; ++i) {
						custom.SetHeadSubColor(i, dyeingColors[i]);
					}
				}
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.Head);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				// Head armour uses the same breakable block: Helm keeps everything else, HalfHelm
				// removes the four hair parts, and any other value also removes the face and
				// stills its animation. Nothing is cleared when meshObj is null.
				do { // ここから抜けたら、以下の処理をスキップします
					if (meshObj == null) {
						break;
					}
					if (armorType == ArmorType.Helm) {
						break;
					}
					modelObject.SetBodyPartsResource(BodyPartsType.Hair, default(ModelResource));
					custom.ChangeHairMesh(null);
					humanAvatar.hairId = 0;
					modelObject.SetBodyPartsResource(BodyPartsType.FrontHair, default(ModelResource));
					custom.ChangeFrontHairMesh(null);
					humanAvatar.frontHairId = 0;
					modelObject.SetBodyPartsResource(BodyPartsType.BackHair, default(ModelResource));
					custom.ChangeBackHairMesh(null);
					humanAvatar.backHairId = 0;
					modelObject.SetBodyPartsResource(BodyPartsType.AddHair, default(ModelResource));
					custom.ChangeAddHairMesh(null);
					humanAvatar.addHairId = 0;
					if (armorType == ArmorType.HalfHelm) {
						break;
					}
					modelObject.SetBodyPartsResource(BodyPartsType.Face, default(ModelResource));
					custom.ChangeFaceMesh(null);
					humanAvatar.faceId = 0;
					HumanFacialAnimation facialAnimation = modelObject.humanFacialAnimation;
					facialAnimation.Init(modelObject);
					facialAnimation.SetMouthClose(100f);
					facialAnimation.SetEyeBlinkEnabled(false);
				} while (false);
				// Unlike the Top case, headEnabled is set here unconditionally, so the helm fit is
				// applied even when the head mesh is cleared.
				headEnabled = true;
				break;
			case BodyPartsType.RightHand:
				modelObject.SetBodyPartsResource(BodyPartsType.RightHand, modelResource);
				custom.ChangeRightHandMesh(meshObj);
				custom.ChangeRightHandTexture(texObj);
				custom.ChangeRightHandUtilityTexture(utilityTexObj);
				humanAvatar.rightHandId = itemId;
				if (dyeingEnabled) {
					for (int i = 0; i < dyeingColors.Length; ++i) {
						custom.SetRightHandSubColor(i, dyeingColors[i]);
					}
				}
				if (physicsBoneResource != null) {
					PhysicsBoneController controller = modelObject.GetPhysicsBoneController(PhysicsBoneType.Hand);
					if (controller.Load(physicsBoneResource.GetResource())) {
						modelObject.AddSkeletalController(controller);
					}
				}
				// Only armorType RightHand keeps the left hand; with a right-hand mesh and any
				// other armour type the left hand slot is cleared.
				do { // ここから抜けたら、以下の処理をスキップします
					if (meshObj == null) {
						break;
					}
					if (armorType == ArmorType.RightHand) {
						break;
					}
					modelObject.SetBodyPartsResource(BodyPartsType.LeftHand, default(ModelResource));
					custom.ChangeLeftHandMesh(null);
					humanAvatar.leftHandId = 0;
				} while (false);
				break;
			// The left hand loads no physics bones and clears no other slot; it only swaps the
			// part, stores the id and applies dye.
			case BodyPartsType.LeftHand:
				modelObject.SetBodyPartsResource(BodyPartsType.LeftHand, modelResource);
				custom.ChangeLeftHandMesh(meshObj);
				custom.ChangeLeftHandTexture(texObj);
				custom.ChangeLeftHandUtilityTexture(utilityTexObj);
				humanAvatar.leftHandId = itemId;
				if (dyeingEnabled) {
					for (int i = 0; i < dyeingColors.Length; ++i) {
						custom.SetLeftHandSubColor(i, dyeingColors[i]);
					}
				}
				break;
			}
			// Restores the flags saved before the switch, resets the probe anchor to the model's
			// own transform and turns reflection probes off, whatever the swap did.
			modelObject.SetLightProbeEnabled(lightProbeEnabled);
			modelObject.SetAlphaEnabled(alphaEnabled);
			modelObject.SetProbeAnchor(modelObject.transform);
			modelObject.SetReflectionProbeEnabled(false);
			//インスペクターからの誤変更を防ぐための処理
			modelObject.SetShadowEnabled(modelObject.IsShadowEnabled());
			// Layer and UI camera facing are re-applied with their current values, in the same way
			// as the shadow flag above.
			modelObject.SetLayer(modelObject.GetLayer());
			modelObject.SetUICameraFacing(modelObject.IsUICameraFacing());

			//パラメータの「戻し」
			for (int i = 0; i < humanAvatar.hairAdjusts.Length; ++i) {
				custom.hairModule.SetHairAdjust(i, humanAvatar.hairAdjusts[i]);
			}
			for (int i = 0; i < humanAvatar.frontHairAdjusts.Length; ++i) {
				custom.frontHairModule.SetFrontHairAdjust(i, humanAvatar.frontHairAdjusts[i]);
			}
			for (int i = 0; i < humanAvatar.backHairAdjusts.Length; ++i) {
				custom.backHairModule.SetBackHairAdjust(i, humanAvatar.backHairAdjusts[i]);
			}
			for (int i = 0; i < humanAvatar.addHairAdjusts.Length; ++i) {
				custom.addHairModule.SetAddHairAdjust(i, humanAvatar.addHairAdjusts[i]);
			}
			if (headEnabled) {
				// Helm fit is all or nothing: 100 when helmFit is true and 0 otherwise, written to
				// all four hair modules. It is only touched when a head-covering change happened,
				// so other changes keep the current fit.
				int value = helmFit ? 100 : 0;
				custom.hairModule.SetHairHelmFit(value);
				custom.frontHairModule.SetFrontHairHelmFit(value);
				custom.backHairModule.SetBackHairHelmFit(value);
				custom.addHairModule.SetAddHairHelmFit(value);
			}
			custom.topModule.SetBreastSize(humanAvatar.breastSize);
			custom.SetMuscleMass(humanAvatar.muscleMass);
			custom.faceModule.SetNoseSize(humanAvatar.noseSize);
			custom.faceModule.SetNosePosition(humanAvatar.nosePosition);
			for (int i = 0; i < humanAvatar.noseShapes.Length; ++i) {
				custom.faceModule.SetNoseShape(i, humanAvatar.noseShapes[i]);
			}
			custom.faceModule.SetMouthWidthSize(humanAvatar.mouthWidthSize);
			custom.faceModule.SetMouthPosition(humanAvatar.mouthPosition);
			custom.faceModule.SetEyeHeightSize(humanAvatar.eyeHeightSize);
			custom.faceModule.SetEyeWidthSize(humanAvatar.eyeWidthSize);
			custom.faceModule.SetEyeDistance(humanAvatar.eyeDistance);
			custom.faceModule.SetEyeHeight(humanAvatar.eyeHeight);
			for (int i = 0; i < humanAvatar.eyebrowShapes.Length; ++i) {
				custom.faceModule.SetEyebrowShape(i, humanAvatar.eyebrowShapes[i]);
			}
			custom.SetSkinColor(humanAvatar.skinColor);
			// Fixed hair colour is turned on for any hair part change or HalfHelm armour, turned
			// off for a Head change with other armour, and left as it was for every other part.
			// For example, a Head change with armorType HalfHelm takes the first branch and turns
			// it on.
			if (partsType == BodyPartsType.Hair || partsType == BodyPartsType.FrontHair || partsType == BodyPartsType.BackHair || partsType == BodyPartsType.AddHair || armorType == ArmorType.HalfHelm) {
				custom.SetHairFixedColor(true);
				custom.SetFrontHairFixedColor(true);
				custom.SetBackHairFixedColor(true);
				custom.SetAddHairFixedColor(true);
				custom.SetHeadHairFixedColor(true);
			} else if (partsType == BodyPartsType.Head) {
				custom.SetHairFixedColor(false);
				custom.SetFrontHairFixedColor(false);
				custom.SetBackHairFixedColor(false);
				custom.SetAddHairFixedColor(false);
				custom.SetHeadHairFixedColor(false);
			}
			// Head hair colour, shade and sub colours reuse the main hair values; there is no
			// separate stored set for them.
			custom.SetHairColor(humanAvatar.hairColor);
			custom.SetFrontHairColor(humanAvatar.frontHairColor);
			custom.SetBackHairColor(humanAvatar.backHairColor);
			custom.SetAddHairColor(humanAvatar.addHairColor);
			custom.SetHeadHairColor(humanAvatar.hairColor);
			custom.SetHairShadeAddColor(humanAvatar.hairShadeAddColor);
			custom.SetFrontHairShadeAddColor(humanAvatar.frontHairShadeAddColor);
			custom.SetBackHairShadeAddColor(humanAvatar.backHairShadeAddColor);
			custom.SetAddHairShadeAddColor(humanAvatar.addHairShadeAddColor);
			custom.SetHeadHairShadeAddColor(humanAvatar.hairShadeAddColor);
			// Each hair sub colour index is written to both the hair slot and the head hair slot.
			for (int i = 0; i < humanAvatar.hairSubColors.Length; ++i) {
				custom.SetHairSubColor(i, humanAvatar.hairSubColors[i]);
				custom.SetHeadHairSubColor(i, humanAvatar.hairSubColors[i]);
			}
			for (int i = 0; i < humanAvatar.frontHairSubColors.Length; ++i) {
				custom.SetFrontHairSubColor(i, humanAvatar.frontHairSubColors[i]);
			}
			for (int i = 0; i < humanAvatar.backHairSubColors.Length; ++i) {
				custom.SetBackHairSubColor(i, humanAvatar.backHairSubColors[i]);
			}
			for (int i = 0; i < humanAvatar.addHairSubColors.Length; ++i) {
				custom.SetAddHairSubColor(i, humanAvatar.addHairSubColors[i]);
			}
			custom.SetLeftEyeColor(humanAvatar.leftEyeColor);
			custom.SetRightEyeColor(humanAvatar.rightEyeColor);
			custom.SetEyebrowColor(humanAvatar.eyebrowColor);
			// The local position is rebuilt with x and z at zero and y equal to GetHeightOffset()
			// plus heightOffset, read after SetAvatarHeightOffset. For example, if GetHeightOffset
			// returns 0.1 and heightOffset is 0.05, y becomes 0.15.
			if (legsEnabled) {
				modelObject.SetAvatarHeightOffset(heightOffset);
				modelObject.transform.localPosition = new Vector3(0.0f, modelObject.GetHeightOffset() + heightOffset, 0.0f);
			}

			// The Top controller is fetched on every call, even when this call loaded no Top
			// physics resource, and the settings of its particles are rewritten below.
			PhysicsBoneController topController = modelObject.GetPhysicsBoneController(PhysicsBoneType.Top);
			PhysicsBoneParticle[] stiffnessWeightParticles = topController.GetParticles();
			// BreastSizeはPhysicsBoneを経由するパラメーターですが、始めに設定すると物理状態が奇妙になります。
			// なのでここで変えています。
			for (int i = 0; i < stiffnessWeightParticles.Length; ++i) {
				PhysicsBoneParticle particle = stiffnessWeightParticles[i];
				// Root particles carry parentIndex -1 and are skipped, as are particles whose
				// parent has no bone, because the name test below needs the parent bone.
				if (particle.parentIndex == -1) {
					continue;
				}
				PhysicsBoneParticle parentParticle = stiffnessWeightParticles[particle.parentIndex];
				if (parentParticle.bone == null) {
					continue;
				}

				// Only children of a bone whose name starts with the name at index 9 of
				// ModelConstant.PhysicsBoneNames are changed: forceRate becomes 0, and for a
				// negative breastSize the stiffness weight is 1 minus breastSize divided by -100,
				// so -20 gives 0.8 and -100 gives 0. Zero or positive sizes keep the weight.
				if (CharCode.StartsWith(parentParticle.bone.GetName(), ModelConstant.PhysicsBoneNames[9])) {
					if (humanAvatar.breastSize < 0) {
						particle.stiffnessWeight = 1.0f - (humanAvatar.breastSize / -100.0f);
					}
					particle.forceRate = 0.0f;
				}
			}
		}

		/*
		===============
		ヒューマン用パーツ解除
		===============
		*/
		public static void RemovePartsForHuman(BodyPartsType partsType, HumanAvatarData humanAvatar, HumanCustom custom, ModelObject modelObject) {
			// Removal reuses the change path with item id 0, a default resource, no physics bones,
			// armorType Top, zero height offset, helm fit off and dyeing off, so the null colour
			// array is never read. Like any change, it also re-applies all stored avatar
			// parameters.
			ChangePartsForHuman(partsType, 0, default(ModelResource), null, humanAvatar, custom, modelObject, ArmorType.Top, 0.0f, false, false, null);
		}

		/*
		===============
		武器を作って紐付け
		===============
		*/
		static public ModelObject CreateWeapon(ModelResource modelResource, IResource physicsBoneResource, int weaponIndex, bool attach, AvatarEquipData sheatheData, AvatarEquipData drawData, GenderType gender, bool dyeingEnabled, Color32[] dyeingColors, Vector3 weaponSheathePos, Quaternion weaponSheatheRot, Vector3 weaponSheatheScale, bool weaponMirror, AccessoryStandardPositionType weaponStandardPosition, Character parent) {
			// Weapons are built as accessory models that copy the parent model's light probe,
			// shadow and layer settings and use the parent model's transform as their probe
			// anchor.
			ModelObject model = CreateModel(modelResource, ModelType.Accessory, parent.modelObject.IsLightProbeEnabled(), parent.modelObject.IsShadowEnabled(), parent.modelObject.GetLayer());
			model.SetProbeAnchor(parent.modelObject.transform);
			string[] accessoryNames = new string[] { ModelConstant.PhysicsBoneNames[8] };
			model.SetupPhysicsBone(accessoryNames);
			// Both poses are registered before the weapon is set: the false entry takes the
			// sheathe data and the true entry takes the draw data, each with gender-specific
			// offset, Euler rotation and scale. SetWeapon then places the model in the slot with
			// the attach flag.
			parent.modelObject.SetWeaponData(weaponIndex, false, sheatheData.GetOffset(gender), Quaternion.Euler(sheatheData.GetRotation(gender)), sheatheData.GetScale(gender), sheatheData.equipmentBoneType, sheatheData.boneName);
			parent.modelObject.SetWeaponData(weaponIndex, true, drawData.GetOffset(gender), Quaternion.Euler(drawData.GetRotation(gender)), drawData.GetScale(gender), drawData.equipmentBoneType, drawData.boneName);
			parent.modelObject.SetWeapon(weaponIndex, attach, model);
			
			if (physicsBoneResource != null) {
				PhysicsBoneController controller = model.GetPhysicsBoneController(PhysicsBoneType.BodyPartsMax);
				if (controller.Load(physicsBoneResource.GetResource())) {
					model.AddSkeletalController(controller);
				}
			}
			// A new HumanCustom is created for the weapon model and stored on it, so dye colours
			// go through the same top sub colour calls used for clothing.
			HumanCustom custom = new HumanCustom();
			custom.Init(model);
			model.humanModelCustom = custom;

			//染色設定
			if (dyeingEnabled) {
				// Top colours are initialised before the sub colours are written; dyeingColors
				// must be non-null when dyeing is on.
				custom.InitTopColors();
				for (int i = 0; i < dyeingColors.Length; ++i) {
					custom.SetTopSubColor(i, dyeingColors[i]);
				}
			}
			
			//装備データを解放時にも引き継ぐ
			ModelWeaponData weaponData = parent.modelObject.GetWeapon(weaponIndex);
			// The sheathe transform passed in is written into the weapon's stored sheathe entry;
			// when the weapon is not attached it is also applied through the weapon data's own
			// setters.
			ModelWeaponAttachData sheatheData2 = weaponData.sheatheWeapon;
			sheatheData2.position = weaponSheathePos;
			sheatheData2.rotation = weaponSheatheRot;
			sheatheData2.scale = weaponSheatheScale;
			if (!attach) {
				weaponData.SetSheathePosition(weaponSheathePos);
				weaponData.SetSheatheRotation(weaponSheatheRot);
				weaponData.SetSheatheScale(weaponSheatheScale);
			}
			return model;
		}

		/*
		===============
		武器を解除
		===============
		*/
		static public void RemoveWeapon(Character chara, int weaponIndex) {
			HumanAvatarData humanAvatar = chara.avatarData.GetHumanAvatar();
			ModelObject model = chara.modelObject;
			// Light probe and alpha flags are saved, forced to on and off for the detach and
			// restored afterwards, matching ChangePartsForHuman.
			bool lightProbeEnabled = model.IsLightProbeEnabled();
			bool alphaEnabled = model.IsAlphaEnabled();
			model.SetLightProbeEnabled(true);
			model.SetAlphaEnabled(false);

			// Only index 0 and 1 clear a stored id, for the main and sub weapon; any other index
			// still empties that slot on the model but leaves the avatar data untouched.
			if (weaponIndex == 0) {
				humanAvatar.mainWeapon.id = 0;
			} else if (weaponIndex == 1) {
				humanAvatar.subWeapon.id = 0;
			}
			// Passing a null model with attach false empties the weapon slot.
			model.SetWeapon(weaponIndex, false, null);

			model.SetLightProbeEnabled(lightProbeEnabled);
			model.SetAlphaEnabled(alphaEnabled);
		}

		/*
		===============
		アクセサリー
		===============
		*/
		static public ModelObject CreateAccessory(ModelResource modelResource, IResource physicsBoneResource, int accessoryIndex, AvatarAccessoryData accessoryData, GenderType gender, bool dyeingEnabled, Color32[] dyeingColors, Vector3 accePos, Vector3 acceRot, Vector3 acceScale, bool acceMirror, AccessoryStandardPositionType acceStandardPosition, Character parent) {
			ModelObject model = CreateModel(modelResource, ModelType.Accessory, parent.modelObject.IsLightProbeEnabled(), parent.modelObject.IsShadowEnabled(), parent.modelObject.GetLayer());
			model.SetProbeAnchor(parent.modelObject.transform);
			string[] accessoryNames = new string[] { ModelConstant.PhysicsBoneNames[8] };
			model.SetupPhysicsBone(accessoryNames);
			// With a standard position other than None, the accessory goes on the mapped bone with
			// a zero offset, so only the data's rotation and scale apply; with None it uses the
			// data's gender offset and its own bone type.
			if (acceStandardPosition != AccessoryStandardPositionType.None) {
				parent.modelObject.SetAccessory(accessoryIndex, Vector3.zero, Quaternion.Euler(accessoryData.GetRotation(gender)), accessoryData.GetScale(gender), AccessoryStandardPositionTypeToEquipmentBoneType(acceStandardPosition, accessoryData.equipmentBoneType), model);
			} else {
				parent.modelObject.SetAccessory(accessoryIndex, accessoryData.GetOffset(gender), Quaternion.Euler(accessoryData.GetRotation(gender)), accessoryData.GetScale(gender), accessoryData.equipmentBoneType, model);
			}
			if (physicsBoneResource != null) {
				PhysicsBoneController controller = model.GetPhysicsBoneController(PhysicsBoneType.BodyPartsMax);
				if (controller.Load(physicsBoneResource.GetResource())) {
					model.AddSkeletalController(controller);
				}
			}
			HumanCustom custom = new HumanCustom();
			custom.Init(model);
			model.humanModelCustom = custom;

			//染色設定
			if (dyeingEnabled) {
				custom.InitTopColors();
				for (int i = 0; i < dyeingColors.Length; ++i) {
					custom.SetTopSubColor(i, dyeingColors[i]);
				}
			}

			//装備データを解放時にも引き継ぐ
			ModelAccessoryData accessoryData2 = parent.modelObject.GetAccessory(accessoryIndex);
			accessoryData2.SetPosition(accePos);
			accessoryData2.SetRotation(Quaternion.Euler(acceRot));
			accessoryData2.SetScale(acceScale);
			accessoryData2.SetAdjustLock(accessoryData.flags);
			return model;
		}
	
		static public ModelObject CreateAccessory(ModelResource modelResource, IResource physicsBoneResource, int accessoryIndex, AvatarAccessoryData accessoryData, GenderType gender, bool dyeingEnabled, AvatarAccessoryInfo info, Character parent) {
            // Unpacks sub colours, transform, mirror and standard position from an
            // AvatarAccessoryInfo and forwards them unchanged.
            return CreateAccessory(modelResource, physicsBoneResource, accessoryIndex, accessoryData, gender, dyeingEnabled, info.subColors, info.position, info.rotation, info.scale, info.mirror, info.standardPosition, parent);
		}

		/*
		===============
		アクセサリーを解除
		===============
		*/
		static public void RemoveAccessory(Character chara, int accessoryIndex) {
			HumanAvatarData humanAvatar = chara.avatarData.GetHumanAvatar();
			ModelObject model = chara.modelObject;
			bool lightProbeEnabled = model.IsLightProbeEnabled();
			bool alphaEnabled = model.IsAlphaEnabled();

			model.SetLightProbeEnabled(true);
			model.SetAlphaEnabled(false);
            // The stored id is cleared first, then the slot is reset to the Root bone with
            // identity rotation, zero offset, unit scale and a null model.
            humanAvatar.accessories[accessoryIndex].id = 0;
			model.SetAccessory(accessoryIndex, Vector3.zero, Quaternion.identity, Vector3.one, EquipmentBoneType.Root, null);
			model.SetLightProbeEnabled(lightProbeEnabled);
			model.SetAlphaEnabled(alphaEnabled);
		}

		/*
		===============
		ヘッドアクセサリー
		===============
		*/
		static public ModelObject CreateHeadAccessory(ModelResource modelResource, IResource physicsBoneResource, AvatarAccessoryData accessoryData, GenderType gender, bool dyeingEnabled, Color32[] dyeingColors, Vector3 accePos, Vector3 acceRot, Vector3 acceScale, bool acceMirror, AccessoryStandardPositionType acceStandardPosition, Character parent) {
			// Works like CreateAccessory but always uses the data's gender offset and bone type,
			// with no standard position mapping, and fills the single head accessory slot instead
			// of an indexed one.
			ModelObject model = CreateModel(modelResource, ModelType.Accessory, parent.modelObject.IsLightProbeEnabled(), parent.modelObject.IsShadowEnabled(), parent.modelObject.GetLayer());
			model.SetProbeAnchor(parent.modelObject.transform);
			string[] accessoryNames = new string[] { ModelConstant.PhysicsBoneNames[8] };
			model.SetupPhysicsBone(accessoryNames);
			parent.modelObject.SetHeadAccessory(accessoryData.GetOffset(gender), Quaternion.Euler(accessoryData.GetRotation(gender)), accessoryData.GetScale(gender), accessoryData.equipmentBoneType, model);
			if (physicsBoneResource != null) {
				PhysicsBoneController controller = model.GetPhysicsBoneController(PhysicsBoneType.BodyPartsMax);
				if (controller.Load(physicsBoneResource.GetResource())) {
					model.AddSkeletalController(controller);
				}
			}
			HumanCustom custom = new HumanCustom();
			custom.Init(model);
			model.humanModelCustom = custom;

			//染色設定
			if (dyeingEnabled) {
				custom.InitTopColors();
				for (int i = 0; i < dyeingColors.Length; ++i) {
					custom.SetTopSubColor(i, dyeingColors[i]);
				}
			}

			// As with indexed accessories, the given transform and the data's lock flags overwrite
			// the stored head accessory values.
			ModelAccessoryData accessoryData2 = parent.modelObject.GetHeadAccessory();
			accessoryData2.SetPosition(accePos);
			accessoryData2.SetRotation(Quaternion.Euler(acceRot));
			accessoryData2.SetScale(acceScale);
			accessoryData2.SetAdjustLock(accessoryData.flags);
			return model;
		}
		
		static public ModelObject CreateHeadAccessory(ModelResource modelResource, IResource physicsBoneResource, AvatarAccessoryData accessoryData, GenderType gender, bool dyeingEnabled, AvatarAccessoryInfo info, Character parent) {
			// Reads the head accessory's colours and placement from an AvatarAccessoryInfo and
			// forwards them unchanged.
			return CreateHeadAccessory(modelResource, physicsBoneResource, accessoryData, gender, dyeingEnabled, info.subColors, info.position, info.rotation, info.scale, info.mirror, info.standardPosition, parent);
		}

		/*
		===============
		ヘッドアクセサリーを解除
		===============
		*/
		static public void RemoveHeadAccessory(Character chara) {
			HumanAvatarData humanAvatar = chara.avatarData.GetHumanAvatar();
			ModelObject model = chara.modelObject;
			bool lightProbeEnabled = model.IsLightProbeEnabled();
			bool alphaEnabled = model.IsAlphaEnabled();
			model.SetLightProbeEnabled(true);
			model.SetAlphaEnabled(false);
			// Zeroes the head accessory id and resets the slot to Root with identity transform and
			// a null model, under the same saved and restored light probe and alpha flags.
			humanAvatar.headAccessory.id = 0;
			model.SetHeadAccessory(Vector3.zero, Quaternion.identity, Vector3.one, EquipmentBoneType.Root, null);
			model.SetLightProbeEnabled(lightProbeEnabled);
			model.SetAlphaEnabled(alphaEnabled);
		}
		
		//アクセサリーのどこにつけるかを選ぶタイプから通常の装着位置指定式(EquipmentBoneType)
        static public EquipmentBoneType AccessoryStandardPositionTypeToEquipmentBoneType(AccessoryStandardPositionType standardPosition, EquipmentBoneType boneType){
            // Each body position maps to the equipment bone of the same name, except that
            // LeftWeapon maps to SubWeapon and RightWeapon to MainWeapon. Any value without a
            // case, None included, returns the given boneType, which CreateAccessory passes as the
            // data's own bone type.
            switch (standardPosition) {
            case AccessoryStandardPositionType.Head:
                return EquipmentBoneType.Head;
            case AccessoryStandardPositionType.Neck:
                return EquipmentBoneType.Neck;
            case AccessoryStandardPositionType.Spine1:
                return EquipmentBoneType.Spine1;
            case AccessoryStandardPositionType.LeftShoulder:
                return EquipmentBoneType.LeftShoulder;
            case AccessoryStandardPositionType.LeftArm:
                return EquipmentBoneType.LeftArm;
            case AccessoryStandardPositionType.LeftForeArm:
                return EquipmentBoneType.LeftForeArm;
            case AccessoryStandardPositionType.LeftHand:
                return EquipmentBoneType.LeftHand;
            case AccessoryStandardPositionType.LeftFingerBase:
                return EquipmentBoneType.LeftFingerBase;
            case AccessoryStandardPositionType.LeftHandThumb1:
                return EquipmentBoneType.LeftHandThumb1;
            case AccessoryStandardPositionType.LeftHandMiddle1:
                return EquipmentBoneType.LeftHandMiddle1;
            case AccessoryStandardPositionType.LeftWeapon:
                return EquipmentBoneType.SubWeapon;
            case AccessoryStandardPositionType.RightShoulder:
                return EquipmentBoneType.RightShoulder;
            case AccessoryStandardPositionType.RightArm:
                return EquipmentBoneType.RightArm;
            case AccessoryStandardPositionType.RightForeArm:
                return EquipmentBoneType.RightForeArm;
            case AccessoryStandardPositionType.RightHand:
                return EquipmentBoneType.RightHand;
            case AccessoryStandardPositionType.RightFingerBase:
                return EquipmentBoneType.RightFingerBase;
            case AccessoryStandardPositionType.RightHandThumb1:
                return EquipmentBoneType.RightHandThumb1;
            case AccessoryStandardPositionType.RightHandMiddle1:
                return EquipmentBoneType.RightHandMiddle1;
            case AccessoryStandardPositionType.RightWeapon:
                return EquipmentBoneType.MainWeapon;
            case AccessoryStandardPositionType.Spine:
                return EquipmentBoneType.Spine;
            case AccessoryStandardPositionType.Hips:
                return EquipmentBoneType.Hips;
            case AccessoryStandardPositionType.LeftUpLeg:
                return EquipmentBoneType.LeftUpLeg;
            case AccessoryStandardPositionType.LeftLeg:
                return EquipmentBoneType.LeftLeg;
            case AccessoryStandardPositionType.LeftFoot:
                return EquipmentBoneType.LeftFoot;
            case AccessoryStandardPositionType.LeftToeBase:
                return EquipmentBoneType.LeftToeBase;
            case AccessoryStandardPositionType.RightUpLeg:
                return EquipmentBoneType.RightUpLeg;
            case AccessoryStandardPositionType.RightLeg:
                return EquipmentBoneType.RightLeg;
            case AccessoryStandardPositionType.RightFoot:
                return EquipmentBoneType.RightFoot;
            case AccessoryStandardPositionType.RightToeBase:
                return EquipmentBoneType.RightToeBase;
            case AccessoryStandardPositionType.Root:
                return EquipmentBoneType.Root;
            default:
                return boneType;
            }
        }

		//モデルを作る具体的な処理
		private static ModelObject CreateModel(ModelResource modelResource, ModelType modelType, bool lightProbeEnabled, bool shadowEnabled, int layer) {
			//この時点でメッシュをインスタンシエイトしてあげて、参照切れを回避しています
			UnityEngine.GameObject meshObj = UnityEngine.Object.Instantiate(modelResource.GetMesh()) as UnityEngine.GameObject; //Shared Materials参照切れ対応につき
			// Textures are read with as, so a missing or non-Texture object becomes null and is
			// skipped below.
			Texture tex = modelResource.GetTexture() as Texture;
			Texture utilityTex = modelResource.GetUtilityTexture() as Texture;
			// The ModelObject component is added to the instantiated copy, and Create sets it up
			// with the Bone.Flag.SegmentScaleCompensate flag.
			ModelObject model = meshObj.AddComponent<ModelObject>();
			model.Create(modelType, Bone.Flag.SegmentScaleCompensate);
			// Every model made here registers its resource under the Top slot and uses the first
			// shape's renderer object as the Top part, or null when the model has no shapes.
			model.SetBodyPartsResource(BodyPartsType.Top, modelResource);
			if (model.GetShapeCount() > 0) {
				model.SetBodyParts(BodyPartsType.Top, model.GetShape(0).GetRenderer().gameObject);
			} else {
				model.SetBodyParts(BodyPartsType.Top, null);
			}
			//リソースの非同期ロードが行われている可能性があり
			//テクスチャが設定されていない可能性がある
			if (tex != null) {
				// Each shape gets its own MaterialPropertyEditor and Apply call, so the texture
				// reaches every renderer, not only the first.
				for (int i = 0; i < model.GetShapeCount(); ++i) {
					Shape shape = model.GetShape(i);
					MaterialPropertyEditor editor = new MaterialPropertyEditor(shape.GetRenderer(), true);
					editor.SetMainTexture(tex);
					editor.Apply();
				}
			}
			if (utilityTex != null) {
				for (int i = 0; i < model.GetShapeCount(); ++i) {
					Shape shape = model.GetShape(i);
					MaterialPropertyEditor editor = new MaterialPropertyEditor(shape.GetRenderer(), true);
					// The utility texture is set the same way, under the shader property held in
					// CharacterCustom.UtilityTexId.
					editor.SetTexture(CharacterCustom.UtilityTexId, utilityTex);
					editor.Apply();
				}
			}
			// Render settings come last, after the textures, with reflection probes always off;
			// callers pass either fixed values or the parent model's own values.
			model.SetLightProbeEnabled(lightProbeEnabled);
			model.SetReflectionProbeEnabled(false);
			model.SetShadowEnabled(shadowEnabled);
			model.SetLayer(layer);
			return model;
		}
	}
}
