/*
 * Drives per-part customization of a Unity character model. It swaps the skinned meshes of ten
 * body parts, rebinding each new mesh's bones onto the model's skeleton by name. It also writes
 * textures, decal parameters and colors through MaterialPropertyEditor on each part's renderer.
 * Init must run first: it fills _meshInfos, the per-part renderer table nearly every other method
 * reads, and stores the ModelObject that mesh swaps, shape lookups and bone scaling go through.
 * For parts that have a nested morph module, each ChangeXMesh call replaces the part through
 * ChangeParts and then has that module rebuild its morph-target table from the new renderer. Age,
 * weight and height are kept as integers and turned into per-bone scales by ComputeBoneScale,
 * which needs SetBoneData to have been called.
 */
using UnityEngine;
using System;

namespace Briletro
{
    /// <summary>
    /// 人体カスタマイズ.
    /// </summary>
    public class HumanCustom
    {

        // ------------------------------------------------------------------
        // Variable

        /// <summary>
        /// 顔のモジュール.
        /// </summary>
        public FaceModule faceModule;

        /// <summary>
        /// 髪のモジュール.
        /// </summary>
        public HairModule hairModule;

        /// <summary>
        /// 前髪のモジュール.
        /// </summary>
        public FrontHairModule frontHairModule;

        /// <summary>
        /// 後髪のモジュール.
        /// </summary>
        public BackHairModule backHairModule;

        /// <summary>
        /// 耳・尾のモジュール.
        /// </summary>
        public AddHairModule addHairModule;

        /// <summary>
        /// 服・上半身のモジュール.
        /// </summary>
        public TopModule topModule;

        /// <summary>
        /// ズボン・下半身のモジュール.
        /// </summary>
        public BottomModule bottomModule;

        /// <summary>
        /// 頭部・ヘルムのモジュール.
        /// </summary>
        public HeadModule headModule;

        /// <summary>
        /// Root GameObject of the model, taken from the ModelObject in Init. ChangeParts resets its
        /// local position, rotation and scale to identity while a new mesh is bound, then puts the
        /// saved values back.
        /// </summary>
        private GameObject _target;
        /// <summary>
        /// Age, height and weight are stored as raw integers and divided by 100 in ComputeBoneScale
        /// and AgeAdjust. A value of 100 or -100 therefore gives a blend factor of magnitude 1, and
        /// the sign picks which tables are used. The getters hand them back cast to sbyte.
        /// </summary>
        private int _age;
        /// <summary>
        /// Set by SetHeight or SetShape. A positive value selects the tall tables; zero or a
        /// negative value selects the small tables.
        /// </summary>
        private int _height;
        /// <summary>
        /// Set by SetWeight or SetShape. A positive value selects the fat tables; zero or a
        /// negative value selects the thin tables.
        /// </summary>
        private int _weight;
        /// <summary>
        /// Per-bone scale tables, read in step with boneNameTable. ComputeBoneScale dereferences it
        /// directly, so SetBoneData must come before SetAge, SetWeight, SetHeight or either
        /// SetShape overload.
        /// </summary>
        private HumanBoneCustomData _boneData;
        /// <summary>
        /// One MeshInfo per body part, indexed by the integer value of BodyPartsType. From Init
        /// onward there is an entry for each index, but a part with no mesh holds a null renderer.
        /// The texture, decal and Set/Get color helpers test IsValidMesh before touching materials.
        /// </summary>
        private MeshInfo[] _meshInfos;
        /// <summary>
        /// The model being customized. Mesh swaps, shape lookups for morphs, physics and shape
        /// setup, and bone-scale writes all go through this reference.
        /// </summary>
        private ModelObject modelObject;



        // ------------------------------------------------------------------
        // Method

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="modelObject">モデルオブジェクト.</param>
        public void Init(ModelObject modelObject)
        {
            // Builds the per-part table before anything else can run. The model root is kept for
            // ChangeParts. For each index 0 to 9, the model's current renderer for that part, if
            // it has a shape for it, is wrapped in a MeshInfo.
            _target = modelObject.gameObject;

            // メッシュ情報の作成
            _meshInfos = new MeshInfo[10];
            // The table size of 10 must cover every BodyPartsType value that other methods use as
            // an index; a part whose enum value were 10 or more would fall outside the array.
            for (int i = 0; i < _meshInfos.Length; i++)
            {
                // A part with no shape yields null here. It still gets a MeshInfo holding a null
                // renderer, so lookups by part never hit a null entry but IsValidMesh reports
                // false.
                Shape meshShape = modelObject.GetShapeByBodyParts((BodyPartsType) i);
                MeshInfo meshInfo = new MeshInfo();
                // Only the renderer is kept. When it is a SkinnedMeshRenderer, MeshInfo.Init also
                // records it in that form for the later bone work in ChangeParts and
                // RemovePhysicsBone.
                meshInfo.Init(meshShape != null ? meshShape.GetRenderer() : null);
                _meshInfos[i] = meshInfo;
            }

            // Stored last. GetMorphTargets, ComputeBoneScale, ChangeParts and the decal area and
            // position helpers dereference this field, so none of them can be used before Init.
            this.modelObject = modelObject;
        }

        /// <summary>
        /// スケール補正用のボーンデータを設定
        /// </summary>
        /// <param name="boneData">指定データ.</param>
        public void SetBoneData(HumanBoneCustomData boneData)
        {
            // Only stores the reference and recomputes nothing. The new tables take effect on the
            // next ComputeBoneScale, which SetAge, SetWeight, SetHeight and SetShape each trigger.
            _boneData = boneData;
        }

        /// <summary>
        /// 顔のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeFaceMesh(UnityEngine.Object obj)
        {
            // The face passes no physics-bone prefixes, so RemovePhysicsBone does nothing and
            // every bone of the new mesh is looked up on the model skeleton by name. The morph
            // table is rebuilt only after ChangeParts, because GetMorphTargets finds the face
            // shape by comparing against the renderer ChangeParts has just stored.
            string[] physicsBoneNames = new string[] {};
            ChangeParts(BodyPartsType.Face, obj, physicsBoneNames);
            faceModule.CreateFaceMorphTargets(this);
        }

        /// <summary>
        /// 髪のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeHairMesh(UnityEngine.Object obj)
        {
            // Bones whose names start with the chosen ModelConstant.PhysicsBoneNames entry count
            // as this part's physics bones. The old ones are destroyed, and on a shared skeleton
            // the new ones are kept from the prefab instead of being mapped onto existing bones.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[3]};
            ChangeParts(BodyPartsType.Hair, obj, physicsBoneNames);
            // Must follow ChangeParts. Calling it on the hairModule field itself updates the
            // stored struct; calling it on a local copy of the struct would leave the field's
            // morph table stale.
            hairModule.CreateHairMorphTargets(this);
        }

        /// <summary>
        /// 前髪のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeFrontHairMesh(UnityEngine.Object obj)
        {
            // Same flow as the hair change with the front hair's own physics prefix. The
            // front-hair morph table is resolved against the renderer that ChangeParts just
            // recorded.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[5]};
            ChangeParts(BodyPartsType.FrontHair, obj, physicsBoneNames);
            frontHairModule.CreateFrontHairMorphTargets(this);
        }

        /// <summary>
        /// 後髪のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeBackHairMesh(UnityEngine.Object obj)
        {
            // Back hair has its own physics prefix, so swapping it only removes and re-sets up
            // bones matching that prefix; the physics bones of the other hair parts keep their
            // matching prefixes out of this change.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[6]};
            ChangeParts(BodyPartsType.BackHair, obj, physicsBoneNames);
            backHairModule.CreateBackHairMorphTargets(this);
        }

        /// <summary>
        /// 耳・尾のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeAddHairMesh(UnityEngine.Object obj)
        {
            // Passing null removes the current ears-and-tail mesh through ChangeParts. The morph
            // table is still rebuilt afterwards from whatever renderer the part now records.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[7]};
            ChangeParts(BodyPartsType.AddHair, obj, physicsBoneNames);
            addHairModule.CreateAddHairMorphTargets(this);
        }

        /// <summary>
        /// 服・上半身のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeTopMesh(UnityEngine.Object obj)
        {
            // The top is the one part given two physics prefixes. A bone matching either prefix is
            // destroyed with the old mesh, and on a shared skeleton it is kept unmapped from the
            // new prefab.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[0], ModelConstant.PhysicsBoneNames[9]};
            ChangeParts(BodyPartsType.Top, obj, physicsBoneNames);
            topModule.CreateTopMorphTargets(this);
        }

        /// <summary>
        /// ズボン・下半身のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeBottomMesh(UnityEngine.Object obj)
        {
            // Same flow as the top but with one prefix. The bottom's morph table includes the
            // muscle and fat entries as well as the four adjustment pairs.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[1]};
            ChangeParts(BodyPartsType.Bottom, obj, physicsBoneNames);
            bottomModule.CreateBottomMorphTargets(this);
        }

        /// <summary>
        /// 頭部・ヘルムのメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeHeadMesh(UnityEngine.Object obj)
        {
            // The head module's morph table is rebuilt after the swap. The SetHeadHair* color
            // setters further down only write to this part while none of the four hair parts has a
            // renderer.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[2]};
            ChangeParts(BodyPartsType.Head, obj, physicsBoneNames);
            headModule.CreateHeadMorphTargets(this);
        }

        /// <summary>
        /// 右手のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeRightHandMesh(UnityEngine.Object obj)
        {
            // The hands have no morph module, so nothing is rebuilt after ChangeParts. The right
            // hand passes a single physics prefix.
            string[] physicsBoneNames = new string[] {ModelConstant.PhysicsBoneNames[4]};
            ChangeParts(BodyPartsType.RightHand, obj, physicsBoneNames);
        }

        /// <summary>
        /// 左手のメッシュを変更.
        /// </summary>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeLeftHandMesh(UnityEngine.Object obj)
        {
            // The left hand passes an empty prefix list, so no physics bones are removed and none
            // are excluded from skeleton mapping.
            string[] physicsBoneNames = new string[] {};
            ChangeParts(BodyPartsType.LeftHand, obj, physicsBoneNames);
        }

        /// <summary>
        /// メッシュを変更.
        /// </summary>
        /// <param name="type">部位の種類.</param>
        /// <param name="obj">メッシュオブジェクト.</param>
        public void ChangeMesh(BodyPartsType type, UnityEngine.Object obj)
        {
            // Dispatches by part to the specific method so that the matching morph table is
            // rebuilt too. A BodyPartsType value without a case here is ignored and leaves the
            // model unchanged.
            switch (type)
            {
                case BodyPartsType.Face:
                    ChangeFaceMesh(obj);
                    break;
                case BodyPartsType.Hair:
                    ChangeHairMesh(obj);
                    break;
                case BodyPartsType.FrontHair:
                    ChangeFrontHairMesh(obj);
                    break;
                case BodyPartsType.BackHair:
                    ChangeBackHairMesh(obj);
                    break;
                case BodyPartsType.AddHair:
                    ChangeAddHairMesh(obj);
                    break;
                case BodyPartsType.Top:
                    ChangeTopMesh(obj);
                    break;
                case BodyPartsType.Bottom:
                    ChangeBottomMesh(obj);
                    break;
                case BodyPartsType.Head:
                    ChangeHeadMesh(obj);
                    break;
                case BodyPartsType.RightHand:
                    ChangeRightHandMesh(obj);
                    break;
                case BodyPartsType.LeftHand:
                    ChangeLeftHandMesh(obj);
                    break;
            }
        }

        /// <summary>
        /// 顔のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeFaceTexture(UnityEngine.Object texture)
        {
            // Like the other per-part texture methods, this forwards to SetTexture. That call does
            // nothing unless the part has a renderer and the object is a Texture.
            SetTexture(BodyPartsType.Face, texture);
        }

        /// <summary>
        /// 髪のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeHairTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.Hair, texture);
        }

        /// <summary>
        /// 前髪のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeFrontHairTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.FrontHair, texture);
        }

        /// <summary>
        /// 後髪のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeBackHairTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.BackHair, texture);
        }

        /// <summary>
        /// 耳・尾のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeAddHairTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.AddHair, texture);
        }

        /// <summary>
        /// 服・上半身のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeTopTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.Top, texture);
        }

        /// <summary>
        /// ズボン・下半身のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeBottomTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.Bottom, texture);
        }

        /// <summary>
        /// 頭部・ヘルムのテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeHeadTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.Head, texture);
        }

        /// <summary>
        /// 右手のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeRightHandTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.RightHand, texture);
        }

        /// <summary>
        /// 左手のテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeLeftHandTexture(UnityEngine.Object texture)
        {
            SetTexture(BodyPartsType.LeftHand, texture);
        }

        /// <summary>
        /// テクスチャを変更.
        /// </summary>
        /// <param name="type">部位の種類.</param>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeTexture(BodyPartsType type, UnityEngine.Object texture)
        {
            // Texture dispatch by part. An unlisted value is ignored, and each listed case ends in
            // SetTexture on that part's renderer.
            switch (type)
            {
                case BodyPartsType.Face:
                    ChangeFaceTexture(texture);
                    break;
                case BodyPartsType.Hair:
                    ChangeHairTexture(texture);
                    break;
                case BodyPartsType.FrontHair:
                    ChangeFrontHairTexture(texture);
                    break;
                case BodyPartsType.BackHair:
                    ChangeBackHairTexture(texture);
                    break;
                case BodyPartsType.AddHair:
                    ChangeAddHairTexture(texture);
                    break;
                case BodyPartsType.Top:
                    ChangeTopTexture(texture);
                    break;
                case BodyPartsType.Bottom:
                    ChangeBottomTexture(texture);
                    break;
                case BodyPartsType.Head:
                    ChangeHeadTexture(texture);
                    break;
                case BodyPartsType.RightHand:
                    ChangeRightHandTexture(texture);
                    break;
                case BodyPartsType.LeftHand:
                    ChangeLeftHandTexture(texture);
                    break;
            }
        }

        /// <summary>
        /// 顔のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeFaceUtilityTexture(UnityEngine.Object texture)
        {
            // Utility textures go to the CharacterCustom.UtilityTexId property rather than the
            // main texture. The renderer and Texture checks are the same as for the main texture.
            SetUtilityTexture(BodyPartsType.Face, texture);
        }

        /// <summary>
        /// 髪のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeHairUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.Hair, texture);
        }

        /// <summary>
        /// 前髪のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeFrontHairUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.FrontHair, texture);
        }

        /// <summary>
        /// 後髪のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeBackHairUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.BackHair, texture);
        }

        /// <summary>
        /// 耳・尾のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeAddHairUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.AddHair, texture);
        }

        /// <summary>
        /// 服・上半身のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeTopUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.Top, texture);
        }

        /// <summary>
        /// ズボン・下半身のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeBottomUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.Bottom, texture);
        }

        /// <summary>
        /// 頭部・ヘルムのユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeHeadUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.Head, texture);
        }

        /// <summary>
        /// 右手のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeRightHandUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.RightHand, texture);
        }

        /// <summary>
        /// 左手のユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeLeftHandUtilityTexture(UnityEngine.Object texture)
        {
            SetUtilityTexture(BodyPartsType.LeftHand, texture);
        }

        /// <summary>
        /// ユーティリティテクスチャを変更.
        /// </summary>
        /// <param name="type">部位の種類.</param>
        /// <param name="texture">テクスチャ.</param>
        public void ChangeUtilityTexture(BodyPartsType type, UnityEngine.Object texture)
        {
            // Dispatch for utility textures by part. An unlisted part value does nothing.
            switch (type)
            {
                case BodyPartsType.Face:
                    ChangeFaceUtilityTexture(texture);
                    break;
                case BodyPartsType.Hair:
                    ChangeHairUtilityTexture(texture);
                    break;
                case BodyPartsType.FrontHair:
                    ChangeFrontHairUtilityTexture(texture);
                    break;
                case BodyPartsType.BackHair:
                    ChangeBackHairUtilityTexture(texture);
                    break;
                case BodyPartsType.AddHair:
                    ChangeAddHairUtilityTexture(texture);
                    break;
                case BodyPartsType.Top:
                    ChangeTopUtilityTexture(texture);
                    break;
                case BodyPartsType.Bottom:
                    ChangeBottomUtilityTexture(texture);
                    break;
                case BodyPartsType.Head:
                    ChangeHeadUtilityTexture(texture);
                    break;
                case BodyPartsType.RightHand:
                    ChangeRightHandUtilityTexture(texture);
                    break;
                case BodyPartsType.LeftHand:
                    ChangeLeftHandUtilityTexture(texture);
                    break;
            }
        }

        /// <summary>
        /// ボーンのスケールを計算.
        /// </summary>
        public void ComputeBoneScale()
        {
            // Each stored value is divided by 100. For example, _age = -50 becomes -0.5: the sign
            // chooses the table set below, and the magnitude, 0.5 after Abs, becomes the blend
            // factor.
            float age = _age / 100f;
            float height = _height / 100f;
            float weight = _weight / 100f;

            // Three independent terms are combined per bone: a base scale from age, a weight scale
            // and a height scale. The weight and height terms each blend between a middle table
            // and an age-specific table, so the body-type variation itself also depends on age.
            Vector3[] adultScales, middleFatThinScales, middleTallSmallScales, adultFatThinScales, adultTallSmallScales;
            // Vector3.one is the neutral scale. It is used as the start of the base blend and as
            // the start of the final weight and height blends.
            Vector3 rightScale = Vector3.one;
            // A positive age selects the adult tables. Zero and negative ages fall into the young
            // branch.
            if (age > 0f)
            {
                adultScales = _boneData.adultScales;
                // Weight picks the fat tables when positive and the thin tables otherwise. The
                // middle table is the same in both age branches; only the end table changes with
                // age.
                if (weight > 0f)
                {
                    middleFatThinScales = _boneData.middleFatScales;
                    adultFatThinScales = _boneData.adultFatScales;
                }
                else
                {
                    middleFatThinScales = _boneData.middleThinScales;
                    adultFatThinScales = _boneData.adultThinScales;
                }
                // Height works the same way: tall tables for positive values, small tables for
                // zero or negative ones.
                if (height > 0f)
                {
                    middleTallSmallScales = _boneData.middleTallScales;
                    adultTallSmallScales = _boneData.adultTallScales;
                }
                else
                {
                    middleTallSmallScales = _boneData.middleSmallScales;
                    adultTallSmallScales = _boneData.adultSmallScales;
                }
            }
            else
            {
                // Young branch. The base table is youngScales, and the weight and height end
                // tables come from the young set, while the middle tables match the adult branch.
                adultScales = _boneData.youngScales;
                if (weight > 0f)
                {
                    middleFatThinScales = _boneData.middleFatScales;
                    adultFatThinScales = _boneData.youngFatScales;
                }
                else
                {
                    middleFatThinScales = _boneData.middleThinScales;
                    adultFatThinScales = _boneData.youngThinScales;
                }
                if (height > 0f)
                {
                    middleTallSmallScales = _boneData.middleTallScales;
                    adultTallSmallScales = _boneData.youngTallScales;
                }
                else
                {
                    middleTallSmallScales = _boneData.middleSmallScales;
                    adultTallSmallScales = _boneData.youngSmallScales;
                }
            }
            // The signs have already chosen the tables, so from here only magnitudes matter. A
            // weight of -0.5 and one of 0.5 give the same factor, each toward a different table.
            age = MathHelper.Abs(age);
            weight = MathHelper.Abs(weight);
            height = MathHelper.Abs(height);
            // The loop runs over boneNameTable, so every scale array read below must have at least
            // as many entries as that table. The result for entry i is written to the bone of the
            // same index in the table.
            for (int i = 0; i < _boneData.boneNameTable.Length; i++)
            {
                // Base scale: blended from neutral toward the chosen age table, using the age
                // magnitude as the factor.
                Vector3 leftScale = MathHelper.Lerp(rightScale, adultScales[i], age);
                // The weight and height targets are first blended between their middle and
                // age-specific tables by age. Then each is blended from neutral toward that
                // target, by the weight or height factor.
                Vector3 leftScaleFT = MathHelper.Lerp(middleFatThinScales[i], adultFatThinScales[i], age);
                Vector3 leftScaleTS = MathHelper.Lerp(middleTallSmallScales[i], adultTallSmallScales[i], age);
                leftScaleFT = MathHelper.Lerp(rightScale, leftScaleFT, weight);
                leftScaleTS = MathHelper.Lerp(rightScale, leftScaleTS, height);
                // The three scales are multiplied component by component, so they compound. For
                // example, a base x of 1.1 with weight and height x values of 1.2 and 0.9 gives
                // 1.1 × 1.2 × 0.9 = 1.188.
                leftScale.x *= leftScaleFT.x;
                leftScale.y *= leftScaleFT.y;
                leftScale.z *= leftScaleFT.z;
                leftScale.x *= leftScaleTS.x;
                leftScale.y *= leftScaleTS.y;
                leftScale.z *= leftScaleTS.z;
                // The bone is addressed by name through the model, so the names in boneNameTable
                // must match the model's bone names for a scale to land.
                modelObject.SetBoneScale(_boneData.boneNameTable[i], leftScale);
            }
        }

        /// <summary>
        /// 上半身の色を初期化.
        /// </summary>
        public void InitTopColors()
        {
            // Sets all nine color slots, Colors0 to Colors8, on the top's material to
            // CharacterCustom.ColorsDefaultColor in a single Apply.
            InitColors(BodyPartsType.Top);
        }

        /// <summary>
        /// 肌の基本色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetSkinColor(Color color)
        {
            // The base skin color is written to slot Colors1 of the top and bottom. Either part is
            // skipped if it has no renderer.
            BodyPartsType[] shadowTargets = new BodyPartsType[] { BodyPartsType.Top, BodyPartsType.Bottom };
            foreach (BodyPartsType parts in shadowTargets)
            {
                SetColorByIndex(parts, CharacterCustom.Colors1Id, ref color);
            }

            // On the face, the same color is written to the base slot and to the cheek, nose, shy
            // and pale slots. Any separate colors set earlier with SetCheekColor, SetNoseColor,
            // SetShyColor or SetPaleColor are overwritten, so set those after the skin color.
            // Without a face renderer the face part is skipped.
            MeshInfo meshInfo = _meshInfos[(int)BodyPartsType.Face];
            if (meshInfo.IsValidMesh())
            {
                // All five face slots are written through one editor and committed with a single
                // Apply.
                MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                editor.SetColor(CharacterCustom.Colors1Id, color);  // 通常肌色
                editor.SetColor(CharacterCustom.Colors5Id, color);  // 頬
                editor.SetColor(CharacterCustom.Colors6Id, color);  // 鼻
                editor.SetColor(CharacterCustom.Colors7Id, color);  // シャイ
                editor.SetColor(CharacterCustom.Colors8Id, color);  // 青白い
                editor.Apply();
            }
        }

        /// <summary>
        /// 肌の基本色を取得.
        /// </summary>
        /// <returns>肌の基本色.</returns>
        public Color GetSkinColor()
        {
            // Reads the base skin color from the face only. With no face renderer, the default
            // color is returned even if the top or bottom carries a skin color.
            return GetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors1Id);
        }

        /// <summary>
        /// 左目の色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetLeftEyeColor(Color color)
        {
            // Eye and eyebrow colors are separate face slots: left eye Colors2, right eye Colors3,
            // eyebrow Colors4. Without a face renderer these setters do nothing.
            SetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors2Id, ref color);
        }

        /// <summary>
        /// 右目の色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetRightEyeColor(Color color)
        {
            SetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors3Id, ref color);
        }

        /// <summary>
        /// 眉毛の色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetEyebrowColor(Color color)
        {
            SetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors4Id, ref color);
        }

        /// <summary>
        /// 頬の色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetCheekColor(Color color)
        {
            // The cheek, nose, shy and pale slots are also written by SetSkinColor. Their getters
            // return the skin color until a separate value is set after it.
            SetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors5Id, ref color);
        }

        /// <summary>
        /// 頬の色を取得.
        /// </summary>
        /// <returns>頬の色.</returns>
        public Color GetCheekColor()
        {
            return GetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors5Id);
        }

        /// <summary>
        /// 鼻の色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetNoseColor(Color color)
        {
            SetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors6Id, ref color);
        }

        /// <summary>
        /// 鼻の色を取得.
        /// </summary>
        /// <returns>鼻の色.</returns>
        public Color GetNoseColor()
        {
            return GetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors6Id);
        }

        /// <summary>
        /// シャイの色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetShyColor(Color color)
        {
            SetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors7Id, ref color);
        }

        /// <summary>
        /// シャイの色を取得.
        /// </summary>
        /// <returns>シャイの色.</returns>
        public Color GetShyColor()
        {
            return GetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors7Id);
        }

        /// <summary>
        /// 青白いの色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetPaleColor(Color color)
        {
            SetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors8Id, ref color);
        }

        /// <summary>
        /// 青白いの色を取得.
        /// </summary>
        /// <returns>青白いの色.</returns>
        public Color GetPaleColor()
        {
            return GetColorByIndex(BodyPartsType.Face, CharacterCustom.Colors8Id);
        }

        /// <summary>
        /// 固定の髪色を使用するかを設定.
        /// </summary>
        /// <param name="b">指定値.</param>
        public void SetHairFixedColor(bool b)
        {
            Color color;
            if (b)
            {
                // true writes a fixed mid-grey with zero alpha into the hair's Colors0 slot; false
                // puts CharacterCustom.ColorsDefaultColor there. Only the hair part's own material
                // is affected.
                color = new Color(0.5f, 0.5f, 0.5f, 0f);
            }
            else
            {
                color = CharacterCustom.ColorsDefaultColor;
            }
            SetColorByIndex(BodyPartsType.Hair, CharacterCustom.Colors0Id, ref color);
        }

        /// <summary>
        /// 基本色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetHairColor(Color color)
        {
            // The hair base color is slot Colors1. Hair sub colors are addressed from color
            // position 2 upward through GetSubColorNameId.
            SetColorByIndex(BodyPartsType.Hair, CharacterCustom.Colors1Id, ref color);
        }

        /// <summary>
        /// サブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetHairSubColor(int index, Color color)
        {
            // index 0 maps to color position 2, index 1 to position 3, and so on, via
            // CharacterCustom.GetColorNameId.
            SetColorByIndex(BodyPartsType.Hair, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 影の調整色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetHairShadeAddColor(Color color)
        {
            // The shade adjustment is a named property, CharacterCustom.ShadeAddColorId, not one
            // of the numbered color slots. It is written with SetColorByNameId.
            SetColorByNameId(BodyPartsType.Hair, CharacterCustom.ShadeAddColorId, ref color);
        }

        /// <summary>
        /// 固定の髪色を使用するかを設定.
        /// </summary>
        /// <param name="b">指定値.</param>
        public void SetFrontHairFixedColor(bool b)
        {
            Color color;
            if (b)
            {
                // Same fixed-color switch as the hair, applied to the front hair's own material.
                color = new Color(0.5f, 0.5f, 0.5f, 0f);
            }
            else
            {
                color = CharacterCustom.ColorsDefaultColor;
            }
            SetColorByIndex(BodyPartsType.FrontHair, CharacterCustom.Colors0Id, ref color);
        }

        /// <summary>
        /// 基本色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetFrontHairColor(Color color)
        {
            SetColorByIndex(BodyPartsType.FrontHair, CharacterCustom.Colors1Id, ref color);
        }

        /// <summary>
        /// サブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetFrontHairSubColor(int index, Color color)
        {
            // Front-hair sub colors use the same index offset as the hair: index 0 writes color
            // position 2.
            SetColorByIndex(BodyPartsType.FrontHair, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 影の調整色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetFrontHairShadeAddColor(Color color)
        {
            SetColorByNameId(BodyPartsType.FrontHair, CharacterCustom.ShadeAddColorId, ref color);
        }

        /// <summary>
        /// 固定の髪色を使用するかを設定.
        /// </summary>
        /// <param name="b">指定値.</param>
        public void SetBackHairFixedColor(bool b)
        {
            Color color;
            if (b)
            {
                // Same fixed-color switch for the back hair's material; the other hair parts are
                // not touched.
                color = new Color(0.5f, 0.5f, 0.5f, 0f);
            }
            else
            {
                color = CharacterCustom.ColorsDefaultColor;
            }
            SetColorByIndex(BodyPartsType.BackHair, CharacterCustom.Colors0Id, ref color);
        }

        /// <summary>
        /// 基本色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetBackHairColor(Color color)
        {
            SetColorByIndex(BodyPartsType.BackHair, CharacterCustom.Colors1Id, ref color);
        }

        /// <summary>
        /// サブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetBackHairSubColor(int index, Color color)
        {
            SetColorByIndex(BodyPartsType.BackHair, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 影の調整色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetBackHairShadeAddColor(Color color)
        {
            SetColorByNameId(BodyPartsType.BackHair, CharacterCustom.ShadeAddColorId, ref color);
        }

        /// <summary>
        /// 固定の髪色を使用するかを設定.
        /// </summary>
        /// <param name="b">指定値.</param>
        public void SetAddHairFixedColor(bool b)
        {
            Color color;
            if (b)
            {
                // Same fixed-color switch for the ears-and-tail material.
                color = new Color(0.5f, 0.5f, 0.5f, 0f);
            }
            else
            {
                color = CharacterCustom.ColorsDefaultColor;
            }
            SetColorByIndex(BodyPartsType.AddHair, CharacterCustom.Colors0Id, ref color);
        }

        /// <summary>
        /// 基本色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetAddHairColor(Color color)
        {
            SetColorByIndex(BodyPartsType.AddHair, CharacterCustom.Colors1Id, ref color);
        }

        /// <summary>
        /// サブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetAddHairSubColor(int index, Color color)
        {
            SetColorByIndex(BodyPartsType.AddHair, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 影の調整色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetAddHairShadeAddColor(Color color)
        {
            SetColorByNameId(BodyPartsType.AddHair, CharacterCustom.ShadeAddColorId, ref color);
        }

        /// <summary>
        /// 固定の髪色を使用するかを設定.
        /// </summary>
        /// <param name="b">指定値.</param>
        public void SetHeadHairFixedColor(bool b)
        {
            // 髪の毛が描画されてしまう場合は無効.
            if (_meshInfos[(int) BodyPartsType.Hair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.FrontHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.BackHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.AddHair].IsValidMesh())
            {
                // When any of the four hair parts has a renderer, the request is dropped without
                // writing anything. The order of calls therefore matters: a value written here
                // before a hair mesh exists stays on the head material, but once hair is present
                // this call does nothing.
                return;
            }
            // Same fixed-color values as the hair setters, written to the head part's Colors0
            // slot.
            Color color;
            if (b)
            {
                color = new Color(0.5f, 0.5f, 0.5f, 0f);
            }
            else
            {
                color = CharacterCustom.ColorsDefaultColor;
            }
            SetColorByIndex(BodyPartsType.Head, CharacterCustom.Colors0Id, ref color);
        }

        /// <summary>
        /// 基本色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetHeadHairColor(Color color)
        {
            // 髪の毛が描画されてしまう場合は無効.
            if (_meshInfos[(int) BodyPartsType.Hair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.FrontHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.BackHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.AddHair].IsValidMesh())
            {
                return;
            }
            // Under the same hair guard, the head-hair base color lands in the head's Colors1
            // slot.
            SetColorByIndex(BodyPartsType.Head, CharacterCustom.Colors1Id, ref color);
        }

        /// <summary>
        /// サブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetHeadHairSubColor(int index, Color color)
        {
            // 髪の毛が描画されてしまう場合は無効.
            if (_meshInfos[(int) BodyPartsType.Hair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.FrontHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.BackHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.AddHair].IsValidMesh())
            {
                return;
            }
            // Under the same guard, the index maps through GetSubColorNameId, so index 0 is color
            // position 2. SetHeadSubColor writes these same head slots without the guard.
            SetColorByIndex(BodyPartsType.Head, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 影の調整色を設定.
        /// </summary>
        /// <param name="color">指定値.</param>
        public void SetHeadHairShadeAddColor(Color color)
        {
            // 髪の毛が描画されてしまう場合は無効.
            if (_meshInfos[(int) BodyPartsType.Hair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.FrontHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.BackHair].IsValidMesh()
                || _meshInfos[(int) BodyPartsType.AddHair].IsValidMesh())
            {
                return;
            }
            // Head-hair shade adjustment uses the named ShadeAddColorId property on the head
            // material, under the same guard.
            SetColorByNameId(BodyPartsType.Head, CharacterCustom.ShadeAddColorId, ref color);
        }

        /// <summary>
        /// 上半身のサブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetTopSubColor(int index, Color color)
        {
            // Top sub colors go through GetSubColorNameId, so index 0 writes color position 2.
            // GetTopSubColor reads the same slot.
            SetColorByIndex(BodyPartsType.Top, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 上半身のサブカラーを取得.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <returns>サブカラー.</returns>
        public Color GetTopSubColor(int index)
        {
            // Returns CharacterCustom.ColorsDefaultColor when the top has no renderer. A default
            // result therefore does not by itself show that the slot holds the default.
            return GetColorByIndex(BodyPartsType.Top, GetSubColorNameId(index));
        }

        /// <summary>
        /// 下半身のサブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetBottomSubColor(int index, Color color)
        {
            // Bottom sub colors follow the same index offset and are skipped when the bottom has
            // no renderer.
            SetColorByIndex(BodyPartsType.Bottom, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 下半身のサブカラーを取得.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <returns>サブカラー.</returns>
        public Color GetBottomSubColor(int index)
        {
            return GetColorByIndex(BodyPartsType.Bottom, GetSubColorNameId(index));
        }

        /// <summary>
        /// 頭部のサブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetHeadSubColor(int index, Color color)
        {
            // Written without the hair guard used by the SetHeadHair* methods. These setters
            // change the head's sub-color slots even while hair meshes are present.
            SetColorByIndex(BodyPartsType.Head, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 頭部のサブカラーを取得.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <returns>サブカラー.</returns>
        public Color GetHeadSubColor(int index)
        {
            return GetColorByIndex(BodyPartsType.Head, GetSubColorNameId(index));
        }

        /// <summary>
        /// 右手のサブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetRightHandSubColor(int index, Color color)
        {
            // Hand sub colors follow the same offset. Each hand has its own renderer entry, so
            // right and left are set independently.
            SetColorByIndex(BodyPartsType.RightHand, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 右手のサブカラーを取得.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <returns>サブカラー.</returns>
        public Color GetRightHandSubColor(int index)
        {
            return GetColorByIndex(BodyPartsType.RightHand, GetSubColorNameId(index));
        }

        /// <summary>
        /// 左手のサブカラーを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">指定値.</param>
        public void SetLeftHandSubColor(int index, Color color)
        {
            SetColorByIndex(BodyPartsType.LeftHand, GetSubColorNameId(index), ref color);
        }

        /// <summary>
        /// 左手のサブカラーを取得.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <returns>サブカラー.</returns>
        public Color GetLeftHandSubColor(int index)
        {
            return GetColorByIndex(BodyPartsType.LeftHand, GetSubColorNameId(index));
        }

        /// <summary>
        /// 年齢値を設定.
        /// </summary>
        /// <param name="age">指定値.</param>
        public void SetAge(int age)
        {
            // Stores the value and recomputes every bone scale immediately, so SetBoneData must
            // already have been called. AgeAdjust is not triggered here, so face morphs keep their
            // current values.
            _age = age;
            ComputeBoneScale();
        }

        /// <summary>
        /// 年齢値を取得.
        /// </summary>
        /// <returns>年齢値.</returns>
        public sbyte GetAge()
        {
            // The stored int is cast to sbyte, so only values from -128 to 127 come back
            // unchanged. In an unchecked context, 200 would come back as -56.
            return (sbyte) _age;
        }

        /// <summary>
        /// 体重を設定.
        /// </summary>
        /// <param name="weight">指定値.</param>
        public void SetWeight(int weight)
        {
            // Each single setter triggers a full ComputeBoneScale. When several values change at
            // once, SetShape does one recompute instead of three.
            _weight = weight;
            ComputeBoneScale();
        }

        /// <summary>
        /// 体重を取得.
        /// </summary>
        /// <returns>体重.</returns>
        public sbyte GetWeight()
        {
            // Cast to sbyte like the age, so the stored weight only round-trips within -128 to
            // 127.
            return (sbyte) _weight;
        }

        /// <summary>
        /// 身長を設定.
        /// </summary>
        /// <param name="height">指定値.</param>
        public void SetHeight(int height)
        {
            // Stores the height and recomputes all bone scales with the current age and weight.
            _height = height;
            ComputeBoneScale();
        }

        /// <summary>
        /// 身長を取得.
        /// </summary>
        /// <returns>身長.</returns>
        public sbyte GetHeight()
        {
            return (sbyte) _height;
        }

        /// <summary>
        /// 体格値を設定.
        /// </summary>
        /// <param name="age">年齢値.</param>
        /// <param name="weight">体重.</param>
        /// <param name="height">身長.</param>
        public void SetShape(int age, int weight, int height)
        {
            // All three are stored before the single recompute, so the bone scales never reflect a
            // mix of old and new values.
            _age = age;
            _weight = weight;
            _height = height;
            ComputeBoneScale();
        }

        /// <summary>
        /// 体格値を設定.
        /// </summary>
        /// <param name="weight">体重.</param>
        /// <param name="height">身長.</param>
        public void SetShape(int weight, int height)
        {
            // Keeps the stored age and delegates, still recomputing all bone scales.
            SetShape(_age, weight, height);
        }

        /// <summary>
        /// 筋肉量を設定.
        /// </summary>
        /// <param name="value">指定値.</param>
        public void SetMuscleMass(int value)
        {
            // dummy
        }

        /// <summary>
        /// 筋肉量を取得.
        /// </summary>
        /// <returns>筋肉量.</returns>
        public sbyte GetMuscleMass()
        {
            // Muscle mass is not stored: the setter ignores its argument, this getter returns 0,
            // and IsValidMuscleMass reports false.
            return 0;   // dummy.
        }

        /// <summary>
        /// 筋肉量が正しいかを取得.
        /// </summary>
        /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
        public bool IsValidMuscleMass()
        {
            return false;   // dummy.
        }

        /// <summary>
        /// 顔のペイントにテクスチャを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="texture">テクスチャ.</param>
        public void SetFaceDecalTexture(int index, UnityEngine.Object texture)
        {
            // Face decal setters forward with the face part. Each decal property is addressed by
            // index through CharacterCustom's decal name-id helpers, and nothing happens when the
            // face has no renderer.
            SetDecalTexture(BodyPartsType.Face, index, texture);
        }

        /// <summary>
        /// 顔のペイントにテクスチャエリアを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="area">テクスチャエリア.</param>
        public void SetFaceDecalArea(int index, Vector4 area)
        {
            // area is given in pixels of the face's texture and is converted to UV units in
            // SetDecalArea.
            SetDecalArea(BodyPartsType.Face, index, area);
        }

        /// <summary>
        /// 顔のペイントに位置を設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="pos">位置.</param>
        public void SetFaceDecalPosition(int index, Vector2 pos)
        {
            // pos is also in pixels and is normalized by the size of the face texture.
            SetDecalPosition(BodyPartsType.Face, index, pos);
        }

        /// <summary>
        /// 顔のペイントにマトリクスを設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="rot">回転角度.</param>
        /// <param name="scale">拡縮.</param>
        public void SetFaceDecalMatrix(int index, Vector2 rot, Vector2 scale)
        {
            // rot is in degrees. SetDecalMatrix takes the cosine from rot.x and the sine from
            // rot.y and inverts the scale.
            SetDecalMatrix(BodyPartsType.Face, index, rot, scale);
        }

        /// <summary>
        /// 顔のペイントに色を設定.
        /// </summary>
        /// <param name="index">インデックス.</param>
        /// <param name="color">色.</param>
        public void SetFaceDecalColor(int index, Color color)
        {
            // SetDecalColor takes the color by ref but only reads it, so the caller's value is not
            // changed.
            SetDecalColor(BodyPartsType.Face, index, ref color);
        }

        /// <summary>
        /// Routes one facial slider value to the face module by HumanFacialCustomBit. Shape bits
        /// map to fixed indices, such as EyebrowShape2 to eyebrow index 1 and NoseShape3 to nose
        /// index 2. A bit with no case is ignored. The face morph table must have been built by
        /// ChangeFaceMesh first, or the module's array is still null.
        /// </summary>
        public void SetFaceMorphValue(HumanFacialCustomBit bit, int value)
        {
            switch (bit)
            {
                case HumanFacialCustomBit.EyebrowShape1:
                    faceModule.SetEyebrowShape(0, value);
                    break;
                case HumanFacialCustomBit.EyebrowShape2:
                    faceModule.SetEyebrowShape(1, value);
                    break;
                case HumanFacialCustomBit.EyeHeight:
                    faceModule.SetEyeHeight(value);
                    break;
                case HumanFacialCustomBit.EyeDistance:
                    faceModule.SetEyeDistance(value);
                    break;
                case HumanFacialCustomBit.EyeWidthSize:
                    faceModule.SetEyeWidthSize(value);
                    break;
                case HumanFacialCustomBit.EyeHeightSize:
                    faceModule.SetEyeHeightSize(value);
                    break;
                case HumanFacialCustomBit.NosePosition:
                    faceModule.SetNosePosition(value);
                    break;
                case HumanFacialCustomBit.NoseSize:
                    faceModule.SetNoseSize(value);
                    break;
                case HumanFacialCustomBit.NoseShape1:
                    faceModule.SetNoseShape(0, value);
                    break;
                case HumanFacialCustomBit.NoseShape2:
                    faceModule.SetNoseShape(1, value);
                    break;
                case HumanFacialCustomBit.NoseShape3:
                    faceModule.SetNoseShape(2, value);
                    break;
                case HumanFacialCustomBit.MouthPosition:
                    faceModule.SetMouthPosition(value);
                    break;
                case HumanFacialCustomBit.MouthWidthSize:
                    faceModule.SetMouthWidthSize(value);
                    break;
                case HumanFacialCustomBit.NpcEyebrow:
                    faceModule.SetNpcEyebrow(value);
                    break;
                case HumanFacialCustomBit.NpcEye:
                    faceModule.SetNpcEye(value);
                    break;
                case HumanFacialCustomBit.NpcNose:
                    faceModule.SetNpcNose(value);
                    break;
                case HumanFacialCustomBit.NpcMouth:
                    faceModule.SetNpcMouth(value);
                    break;
            }
        }

        /// <summary>
        /// 年齢値に応じて顔を調整.
        /// </summary>
        public void AgeAdjust()
        {
            // Uses the same scaling as the bone ages: _age / 100, where the sign picks one of two
            // sets of target face values and the magnitude becomes the blend factor. For example,
            // _age = -100 gives -1, selects the second set, and uses factor 1 after Abs.
            float ageRate = _age / 100f;
            float aNoseSize, aNosePosision, aMouthPosition, aEyeHeightSize, aEyeHeight;
            if (ageRate > 0f)
            {
                // Targets for a positive age. The nose-position target is 0, so with 0 as the
                // blend start the nose position is written as 0 in this branch.
                aNoseSize = 40f;
                aNosePosision = 0f;
                aMouthPosition = -50f;
                aEyeHeightSize = -40f;
                aEyeHeight = 70f;
            }
            else
            {
                // Targets for zero or negative age. Eye-height size is 0 here, and the mouth
                // position target is -50 in both sets.
                aNoseSize = -50f;
                aNosePosision = -50f;
                aMouthPosition = -50f;
                aEyeHeightSize = 0f;
                aEyeHeight = -100f;
            }
            ageRate = MathHelper.Abs(ageRate);
            // Each value is blended from 0 toward its target, rounded to an int and written
            // straight to the face morphs. This overwrites whatever SetFaceMorphValue had set for
            // nose size, nose position, mouth position, eye height size and eye height.
            faceModule.SetNoseSize(MathHelper.RoundToInt(MathHelper.Lerp(0f, aNoseSize, ageRate)));
            faceModule.SetNosePosition(MathHelper.RoundToInt(MathHelper.Lerp(0f, aNosePosision, ageRate)));
            faceModule.SetMouthPosition(MathHelper.RoundToInt(MathHelper.Lerp(0f, aMouthPosition, ageRate)));
            faceModule.SetEyeHeightSize(MathHelper.RoundToInt(MathHelper.Lerp(0f, aEyeHeightSize, ageRate)));
            faceModule.SetEyeHeight(MathHelper.RoundToInt(MathHelper.Lerp(0f, aEyeHeight, ageRate)));
        }

        // ------------------------------------------------------------------
        // Private

        private MorphTarget[] GetMorphTargets(BodyPartsType partsType, string[] morphNames)
        {
            // results[k] lines up with morphNames[k]. The module enums that index the returned
            // array must therefore list their entries in the same order as the module's name
            // tables.
            MorphTarget[] results = new MorphTarget[morphNames.Length];
            int[] hashes = new int[morphNames.Length];
            for (int i = 0; i < results.Length; i++)
            {
                // Blend-shape names on the shape are compared as hash codes of "blendShape1."
                // followed by the morph name. A morph is found only when the shape reports its
                // name with that prefix.
                hashes[i] = ("blendShape1." + morphNames[i]).GetHashCode();
            }
            // Walks the model's shapes looking for the one whose renderer is this part's recorded
            // renderer; only that first matching shape is searched.
            for (int i = 0; i < modelObject.GetShapeCount(); i++)
            {
                Shape shape = modelObject.GetShape(i);

                // 処理に必要な部位を探す.
                if (shape.GetRenderer() != _meshInfos[(int) partsType].GetRenderer())
                {
                    // Shapes belonging to other parts are skipped.
                    continue;
                }

                // ブレンドシェイプをハッシュで探す.
                for (int j = 0; j < shape.GetMorphCount(); j++)
                {
                    // For each blend shape on the matched shape, the hash is compared against
                    // every requested name and the first matching k is filled. If two requested
                    // names were identical, only the earlier slot would receive a target. A later
                    // blend shape with the same name replaces an earlier one in that slot.
                    string morphName = shape.GetMorphName(j);
                    int hash = morphName.GetHashCode();
                    for (int k = 0; k < hashes.Length; k++)
                    {
                        if (hashes[k] == hash)
                        {
                            // The target records the shape and the blend-shape index j on it, so
                            // setting its weight later works on that shape directly.
                            results[k] = new MorphTarget(shape, j);
                            break;
                        }
                    }
                }
                // Stops after the first shape whose renderer matched, whether or not every name
                // was found.
                break;
            }

            // 無効値の補完.
            for (int i = 0; i < results.Length; i++)
            {
                // Names not found get MorphTarget(null, -1) instead of staying null. Module code
                // can then call methods on any slot without a null check. If no shape matched at
                // all, every slot is filled this way.
                if (results[i] == null)
                {
                    results[i] = new MorphTarget(null, -1);
                }
            }
            return results;
        }

        /// <summary>
        /// Does nothing when the part has no renderer, or when texture is not a Texture, for
        /// example a null object or a non-texture asset.
        /// </summary>
        private void SetTexture(BodyPartsType partsType, UnityEngine.Object texture)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                Texture tex = texture as Texture;
                if (tex != null)
                {
                    // The editor is opened on the part's renderer, the main texture is set, and
                    // Apply commits it. The material helpers below follow the same open, set,
                    // Apply sequence.
                    MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                    editor.SetMainTexture(tex);
                    editor.Apply();
                }
            }
        }

        /// <summary>
        /// Same checks as SetTexture, but writes the CharacterCustom.UtilityTexId property instead
        /// of the main texture.
        /// </summary>
        private void SetUtilityTexture(BodyPartsType partsType, UnityEngine.Object texture)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                Texture tex = texture as Texture;
                if (tex != null)
                {
                    MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                    editor.SetTexture(CharacterCustom.UtilityTexId, tex);
                    editor.Apply();
                }
            }
        }

        /// <summary>
        /// The decal slot's property id comes from CharacterCustom.GetDecalTextureNameId(index).
        /// The index is passed on without a range check here.
        /// </summary>
        private void SetDecalTexture(BodyPartsType partsType, int index, UnityEngine.Object texture)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                Texture tex = texture as Texture;
                if (tex != null)
                {
                    MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                    editor.SetTexture(CharacterCustom.GetDecalTextureNameId(index), tex);
                    editor.Apply();
                }
            }
        }

        /// <summary>
        /// Converts a pixel rectangle to UV units using the size of the part's own texture from the
        /// model, not the decal texture. For a 512 by 256 texture, area (128, 64, 256, 256) becomes
        /// (0.25, 0.25, 0.5, 1). Nothing is written when the part has no renderer or the model
        /// returns no texture.
        /// </summary>
        private void SetDecalArea(BodyPartsType partsType, int index, Vector4 area)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                Texture tex = modelObject.GetTextureByBodyParts(partsType);
                if (tex != null)
                {
                    MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                    // The reciprocals are computed once. x and z are scaled by the width
                    // reciprocal, and y and w by the height reciprocal.
                    float width = 1f / tex.width;
                    float height = 1f / tex.height;
                    area.x *= width;
                    area.y *= height;
                    area.z *= width;
                    area.w *= height;
                    editor.SetVector(CharacterCustom.GetDecalAreaNameId(index), area);
                    editor.Apply();
                }
            }
        }

        /// <summary>
        /// Converts a pixel position to UV and packs it into a Vector4 with zeros in z and w. On a
        /// 512 by 256 texture, pos (256, 128) becomes (0.5, 0.5, 0, 0).
        /// </summary>
        private void SetDecalPosition(BodyPartsType partsType, int index, Vector2 pos)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                Texture tex = modelObject.GetTextureByBodyParts(partsType);
                if (tex != null)
                {
                    MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                    float width = 1f / tex.width;
                    float height = 1f / tex.height;
                    editor.SetVector(CharacterCustom.GetDecalPositionNameId(index), new Vector4(pos.x * width, pos.y * height, 0f, 0f));
                    editor.Apply();
                }
            }
        }

        /// <summary>
        /// Packs a 2x2 rotation-and-scale matrix into a Vector4. Unlike the area and position
        /// helpers, it needs no texture, only a renderer.
        /// </summary>
        private void SetDecalMatrix(BodyPartsType partsType, int index, Vector2 rot, Vector2 scale)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                // The cosine uses rot.x and the sine uses rot.y, both converted from degrees.
                // Passing the same angle in both components gives an ordinary rotation.
                float cos = Mathf.Cos(rot.x * Mathf.Deg2Rad);
                float sin = Mathf.Sin(rot.y * Mathf.Deg2Rad);
                // Scale is inverted before use, so a scale of 2 stores factors of 0.5. A zero
                // scale component yields an infinite float rather than an exception. With rot (30,
                // 30) and scale (2, 2), the stored vector is about (0.433, -0.25, 0.25, 0.433).
                scale.x = 1f / scale.x;
                scale.y = 1f / scale.y;
                // NOTE: sinは逆回転にして転置行列扱いにしておく。
                editor.SetVector(CharacterCustom.GetDecalMatrixNameId(index), new Vector4(cos * scale.x, -sin * scale.x, sin * scale.y, cos * scale.y));
                editor.Apply();
            }
        }

        /// <summary>
        /// The color is only read through the ref parameter and not modified.
        /// </summary>
        private void SetDecalColor(BodyPartsType partsType, int index, ref Color color)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                editor.SetColor(CharacterCustom.GetDecalColorNameId(index), color);
                editor.Apply();
            }
        }


        /// <summary>
        /// Writes a color to a named material property, skipping a part without a renderer.
        /// </summary>
        private void SetColorByNameId(BodyPartsType partsType, int nameId, ref Color color)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                editor.SetColor(nameId, color);
                editor.Apply();
            }
        }

        /// <summary>
        /// The index parameter is passed to SetColor exactly as SetColorByNameId passes its id, so
        /// callers hand it property ids such as CharacterCustom.Colors1Id.
        /// </summary>
        private void SetColorByIndex(BodyPartsType partsType, int index, ref Color color)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                editor.SetColor(index, color);
                editor.Apply();
            }
        }

        /// <summary>
        /// Reads a color from the part's renderer, or returns CharacterCustom.ColorsDefaultColor
        /// when the part has no renderer.
        /// </summary>
        private Color GetColorByNameId(BodyPartsType partsType, int nameId)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                return editor.GetColor(nameId);
            }

            return CharacterCustom.ColorsDefaultColor;
        }

        /// <summary>
        /// Same lookup as GetColorByNameId; callers pass property ids here as well.
        /// </summary>
        private Color GetColorByIndex(BodyPartsType partsType, int index)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            if (meshInfo.IsValidMesh())
            {
                MaterialPropertyEditor editor = new MaterialPropertyEditor(meshInfo.GetRenderer(), true);
                return editor.GetColor(index);
            }

            return CharacterCustom.ColorsDefaultColor;
        }

        /// <summary>
        /// Sub-color index 0 maps to color position 2, index 1 to 3, and so on. The offset keeps
        /// sub colors past positions 0 and 1.
        /// </summary>
        private int GetSubColorNameId(int index)
        {
            return CharacterCustom.GetColorNameId(2 + index);
        }

        /// <summary>
        /// Replaces one part's skinned mesh with a fresh instance of obj, or removes it when obj is
        /// null. The old part's physics bones are destroyed first, and the new renderer's bones are
        /// rebound to the model skeleton by name. Render settings are carried over, the old
        /// renderer and its materials are destroyed, and finally the model's physics bones and
        /// shapes are set up again for the given prefixes.
        /// </summary>
        private void ChangeParts(BodyPartsType partsType, UnityEngine.Object obj, string[] physicsBoneNames)
        {
            MeshInfo meshInfo = _meshInfos[(int) partsType];
            // Captured before anything changes. It supplies the render settings for the new mesh
            // and is destroyed at the end, after the new mesh is in place.
            SkinnedMeshRenderer oldRenderer = meshInfo.GetSkinnedMeshRenderer();

            // 物理ボーンを破棄.
            RemovePhysicsBone(meshInfo, physicsBoneNames);

            // Removal path: if there is no current renderer, there is nothing to clear and the
            // method returns before physics and shape setup. Otherwise the table entry and the
            // model's part slot are cleared before the old renderer is destroyed below. In the
            // other branch obj is instantiated and cast to GameObject, so it must be a GameObject
            // asset.
            if (obj == null)
            {
                if (oldRenderer == null)
                {
                    return;
                }
                meshInfo.Init(null);
                modelObject.SetBodyParts(partsType, null);
            }
            else
            {
                // メッシュを展開.
                GameObject src = UnityEngine.Object.Instantiate(obj) as GameObject;

                // 始点のスケール値のパラメータを保持する.
                Transform srcTrans = _target.transform;
                // The model root's local position, rotation and scale are saved and reset to
                // identity while the new mesh is bound. They are restored after the loop, so any
                // new early exit inside this branch must restore them too.
                Vector3 localPosition = srcTrans.localPosition;
                Quaternion localRotation = srcTrans.localRotation;
                Vector3 localScale = srcTrans.localScale;
                srcTrans.localPosition = Vector3.zero;
                srcTrans.localRotation = Quaternion.identity;
                srcTrans.localScale = Vector3.one;
                
                Transform _srcTransform = src.transform;
                Transform _srcMeshGroup = null;
                Transform _srcBoneGroup = null;
                // Fills the mesh group and bone group of the instantiated prefab. Only the mesh
                // group is used below; its children are the renderers to adopt.
                Model.GetMeshAndBoneGroup(_srcTransform, ref _srcMeshGroup, ref _srcBoneGroup);

                // メッシュ用トランスフォームの子要素 SkinnedMeshRenderer を探す.
                for (int i = 0; i < _srcMeshGroup.childCount; i++)
                {
                    // Each child of the prefab's mesh group is expected to carry a
                    // SkinnedMeshRenderer. Every child is adopted in turn, and each one
                    // re-initializes this part's MeshInfo and model slot, so with several children
                    // the last one is the one recorded.
                    SkinnedMeshRenderer newRenderer = _srcMeshGroup.GetChild(i).GetComponent<SkinnedMeshRenderer>();

                    // メッシュの関連付けを置換.
                    Transform[] bones = newRenderer.bones;
                    // Unity's bones property returns a copy of the array. The remapping happens on
                    // this copy and is written back with newRenderer.bones afterwards.
                    for (int j = 0; j < bones.Length; j++)
                    {
                        Transform linkBone = bones[j];
                        Transform curBone = null;
                        string boneName = linkBone.name;

                        // 共有スケルトンの場合、物理ボーンは既存のボーンに置き換えない.
                        bool isPhysicsBone = false;
                        // Physics bones are kept from the prefab only when the skeleton is shared.
                        // With a unique skeleton, every bone, physics or not, is looked up on the
                        // model by name.
                        if (!modelObject.IsUniqueSkeleton())
                        {
                            for (int k = 0; k < physicsBoneNames.Length; k++)
                            {
                                // Prefix match: a bone is a physics bone when its name starts with
                                // any of the given prefixes.
                                if (CharCode.StartsWith(boneName, physicsBoneNames[k]))
                                {
                                    isPhysicsBone = true;
                                    break;
                                }
                            }
                        }
                        if (!isPhysicsBone)
                        {
                            // Non-physics bones are mapped to the model's bone of the same name
                            // when one exists.
                            curBone = modelObject.GetBone(boneName);
                        }
                        // A bone found on the model replaces the prefab bone in the array.
                        // Otherwise the prefab bone is kept and moved under a bone from the same
                        // array whose name equals its original parent's name.
                        if (curBone != null)
                        {
                            bones[j] = curBone;
                        }
                        else
                        {
                            // 親を探す.
                            string parentName = linkBone.parent.name;
                            // The search sees entries already replaced earlier in this loop, so
                            // when the parent came earlier in the array the bone ends up under the
                            // model's own bone. SetParent with false keeps its local pose. If no
                            // entry matches the parent name, the bone stays where it was.
                            foreach (Transform bone in bones)
                            {
                                if (bone.name == parentName)
                                {
                                    linkBone.SetParent(bone, false);
                                    break;
                                }
                            }
                        }
                    }
                    // Writes back the remapped array; without this assignment the renderer would
                    // keep its prefab bones.
                    newRenderer.bones = bones;

                    // ルートボーンの関連付ける.
                    string rootName = newRenderer.rootBone.name;

                    // The root bone is matched by name among the remapped bones, so it points at
                    // the model's bone when one was found. If no name matches, the prefab's root
                    // bone is kept.
                    foreach (Transform linkBone in bones)
                    {
                        if (linkBone.name == rootName)
                        {
                            newRenderer.rootBone = linkBone;
                            break;
                        }
                    }

                    // 親のレンダラーから描画関連を移し替える.
                    if (oldRenderer != null)
                    {
                        // Shadows, probes, quality, off-screen updating, enabled state, layer and
                        // sorting order are copied from the previous renderer, so the replacement
                        // renders the same way. Without an old renderer, the prefab's own settings
                        // stay.
                        newRenderer.receiveShadows = oldRenderer.receiveShadows;
                        newRenderer.useLightProbes = oldRenderer.useLightProbes;
                        newRenderer.quality = oldRenderer.quality;
                        newRenderer.updateWhenOffscreen = oldRenderer.updateWhenOffscreen;
                        newRenderer.shadowCastingMode = oldRenderer.shadowCastingMode;
                        newRenderer.probeAnchor = oldRenderer.probeAnchor;
                        newRenderer.enabled = oldRenderer.enabled;
                        newRenderer.gameObject.layer = oldRenderer.gameObject.layer;
                        newRenderer.sortingOrder = oldRenderer.sortingOrder;
                    }

                    // 新しいメッシュを付け替える.
                    newRenderer.transform.SetParent(modelObject.GetMeshGroup(), false);
                    // Just before this, the renderer was moved under the model's mesh group with
                    // its local values kept, which also takes it out of the prefab hierarchy
                    // destroyed below. The part's MeshInfo and model slot now point at the new
                    // renderer, and InitColors then resets its nine color slots to the defaults.
                    meshInfo.Init(newRenderer);
                    modelObject.SetBodyParts(partsType, newRenderer.gameObject);

                    // メッシュの色を初期化.
                    InitColors(partsType);
                }

                // 始点のスケール値のパラメータを戻す.
                srcTrans.localPosition = localPosition;
                // The model root's transform is restored only after every child has been rebound.
                srcTrans.localRotation = localRotation;
                srcTrans.localScale = localScale;

                // Destroys what is left of the instance, including prefab bones that were replaced
                // by model bones. Bones moved under model bones and the adopted renderers are no
                // longer in its hierarchy and survive.
                UnityEngine.Object.DestroyImmediate(src);
            }

            // 以前のメッシュを破棄.
            if (oldRenderer != null)
            {
                // The old renderer's materials are destroyed one by one before its GameObject.
                // Renderer.materials hands back this renderer's own material instances, not shared
                // assets.
                foreach (Material mat in oldRenderer.materials)
                {
                    UnityEngine.Object.DestroyImmediate(mat);
                }
                // After this destruction, SetupPhysicsBone is called with this part's prefixes and
                // SetupShape on the model. The ChangeXMesh callers rebuild their morph tables only
                // after both have returned.
                UnityEngine.Object.DestroyImmediate(oldRenderer.gameObject);
            }

            // 物理演算のセットアップ.
            modelObject.SetupPhysicsBone(physicsBoneNames);

            // シェイプの再セットアップ.
            modelObject.SetupShape();
        }

        /// <summary>
        /// Destroys every bone of the part's current skinned renderer whose name starts with one of
        /// the prefixes. It does nothing for an empty prefix list or a part without a skinned
        /// renderer. Object.Destroy is deferred to the end of the frame, so the bones still exist
        /// while ChangeParts continues.
        /// </summary>
        private void RemovePhysicsBone(MeshInfo meshInfo, string[] physicsBoneNames)
        {
            SkinnedMeshRenderer renderer = meshInfo.GetSkinnedMeshRenderer();
            if (physicsBoneNames.Length > 0 && renderer != null)
            {
                foreach (Transform bone in renderer.bones)
                {
                    string boneName = bone.name;
                    for (int i = 0; i < physicsBoneNames.Length; i++)
                    {
                        if (CharCode.StartsWith(boneName, physicsBoneNames[i]))
                        {
                            UnityEngine.Object.Destroy(bone.gameObject);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the part's Colors0 to Colors8 to CharacterCustom.ColorsDefaultColor with one
        /// Apply. ChangeParts calls it right after Init(newRenderer), so a newly adopted mesh
        /// starts from default colors.
        /// </summary>
        private void InitColors(BodyPartsType partsType)
        {
            MeshInfo meshinfo = _meshInfos[(int) partsType];
            MaterialPropertyEditor editor = new MaterialPropertyEditor(meshinfo.GetRenderer(), true);
            editor.SetColor(CharacterCustom.Colors0Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors1Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors2Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors3Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors4Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors5Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors6Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors7Id, CharacterCustom.ColorsDefaultColor);
            editor.SetColor(CharacterCustom.Colors8Id, CharacterCustom.ColorsDefaultColor);
            editor.Apply();
        }

        /// <summary>
        /// 顔のモジュール.
        /// </summary>
        public struct FaceModule
        {
            /// <summary>
            /// Indices into _faceMorphs. Each value must match the position of its name in
            /// FaceMorphNames, because GetMorphTargets fills the result in name order. Paired S and
            /// B entries sit next to each other and are passed together to
            /// CharacterCustom.SetMorphValue.
            /// </summary>
            private enum FaceMorphType : int
            {
                NoseSizeS              = 0,     // 鼻の大きさ（小）
                NoseSizeB              = 1,     // 鼻の大きさ（大）
                NosePositionS          = 2,     // 鼻の位置（下）
                NosePositionB          = 3,     // 鼻の位置（上）
                NoseShape1              = 4,    // 鼻の形状1
                NoseShape2              = 5,    // 鼻の形状2
                NoseShape3              = 6,    // 鼻の形状3
                NoseShape4              = 7,    // 鼻の形状4
                MouthPositionS          = 8,    // 口の位置（下）
                MouthPositionB          = 9,    // 口の位置（上）
                MouthWidthSizeS         = 10,   // 口の大きさ（小）
                MouthWidthSizeB         = 11,   // 口の大きさ（大）
                EyeWidthSizeS           = 12,   // 目の横幅（小）
                EyeWidthSizeB           = 13,   // 目の横幅（大）
                EyeHeightSizeS          = 14,   // 目の縦幅（小）
                EyeHeightSizeB          = 15,   // 目の縦幅（大）
                EyeDistanceS            = 16,   // 目の距離（小）
                EyeDistanceB            = 17,   // 目の距離（大）
                EyeHeightS              = 18,   // 目の高さ（下）
                EyeHeightB              = 19,   // 目の高さ（上）
                EyebrowShape1           = 20,   // 眉毛の形状1
                EyebrowShape2           = 21,   // 眉毛の形状2
                EyebrowShape3           = 22,   // 眉毛の形状3
                EyebrowShape4           = 23,   // 眉毛の形状4
                NpcEyebrow              = 24,   // NPC編集専用の眉毛表示
                NpcEye                  = 25,   // NPC編集専用の目の表示
                NpcNose                 = 26,   // NPC編集専用の鼻の表示
                NpcMouth                = 27,   // NPC編集専用の口の表示

                Muscle                  = 28,   // 筋肉

                /// <summary>
                /// Max equals the number of face morph names, 29.
                /// </summary>
                Max                             // 最大数.
            }

            /// <summary>
            /// 顔モーフの名前一覧.
            /// </summary>
            public static readonly string[] FaceMorphNames = new string[] {
                "nose_size_s",      // 鼻の大きさ（小）
                "nose_size_b",      // 鼻の大きさ（大）
                "nose_posi_d",      // 鼻の位置（下）
                "nose_posi_u",      // 鼻の位置（上）
                "nose_shape_1",     // 鼻の形状1
                "nose_shape_2",     // 鼻の形状2
                "nose_shape_3",     // 鼻の形状3
                "nose_shape_4",     // 鼻の形状4
                "mouth_posi_d",     // 口の位置（下）
                "mouth_posi_u",     // 口の位置（上）
                "mouth_width_s",    // 口の大きさ（小）
                "mouth_width_b",    // 口の大きさ（大）
                "eye_width_s",      // 目の横幅（小）
                "eye_width_b",      // 目の横幅（大）
                "eye_height_s",     // 目の縦幅（小）
                "eye_height_b",     // 目の縦幅（大）
                "eye_posi_n",       // 目の距離（小）
                "eye_posi_f",       // 目の距離（大）
                "eye_posi_d",       // 目の高さ（下）
                "eye_posi_u",       // 目の高さ（上）
                "eyebrow_shape_1",  // 眉毛の形状1 
                "eyebrow_shape_2",  // 眉毛の形状2
                "eyebrow_shape_3",  // 眉毛の形状3
                "eyebrow_shape_4",  // 眉毛の形状4
                "eyebrow_cus",      // NPC編集専用の眉毛表示
                "eye_cus",          // NPC編集専用の目の表示
                "nose_cus",         // NPC編集専用の鼻の表示
                "mouth_cus",        // NPC編集専用の口の表示
                "pumpup"            // 筋肉
            };

            /// <summary>
            /// Filled by CreateFaceMorphTargets and null before that, so the face setters need
            /// ChangeFaceMesh to have run. Because FaceModule is a struct, this array reference
            /// lives inside the faceModule field of HumanCustom.
            /// </summary>
            private MorphTarget[] _faceMorphs;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 顔のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateFaceMorphTargets(HumanCustom custom)
            {
                // Asks the owning HumanCustom to resolve the names against the face renderer.
                // Missing names come back as placeholder targets, so the array always holds one
                // entry per name.
                _faceMorphs = custom.GetMorphTargets(BodyPartsType.Face, FaceMorphNames);
            }

            /// <summary>
            /// 鼻の大きさを設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetNoseSize(int value)
            {
                // Size uses the small and big morphs as a pair; CharacterCustom.SetMorphValue
                // decides how the single value is applied to the two.
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.NoseSizeS],
                    _faceMorphs[(int) FaceMorphType.NoseSizeB], value);
            }

            /// <summary>
            /// 鼻の大きさを取得.
            /// </summary>
            /// <returns>鼻の大きさ.</returns>
            public sbyte GetNoseSize()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.NoseSizeS],
                    _faceMorphs[(int) FaceMorphType.NoseSizeB]);
            }

            /// <summary>
            /// 鼻の大きさが正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidNoseSize()
            {
                // Valid when either half of the pair resolved on the current mesh.
                return _faceMorphs[(int) FaceMorphType.NoseSizeS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.NoseSizeB].IsValid();
            }

            /// <summary>
            /// 鼻の位置を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetNosePosition(int value)
            {
                // Position is another S/B pair, driven by one value through
                // CharacterCustom.SetMorphValue.
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.NosePositionS], 
                    _faceMorphs[(int) FaceMorphType.NosePositionB], value);
            }

            /// <summary>
            /// 鼻の位置を取得.
            /// </summary>
            /// <returns>鼻の位置.</returns>
            public sbyte GetNosePosition()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.NosePositionS], 
                    _faceMorphs[(int) FaceMorphType.NosePositionB]);
            }

            /// <summary>
            /// 鼻の位置が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidNosePosition()
            {
                return _faceMorphs[(int) FaceMorphType.NosePositionS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.NosePositionB].IsValid();
            }

            /// <summary>
            /// 鼻の形状を設定.
            /// </summary>
            /// <param name="index">インデックス.</param>
            /// <param name="value">指定値.</param>
            public void SetNoseShape(int index, int value)
            {
                // index is added to NoseShape1, so the range that stays within the nose shapes is
                // 0 to 3; SetFaceMorphValue uses 0 to 2. An index of 4 would land on
                // MouthPositionS.
                _faceMorphs[(int) FaceMorphType.NoseShape1 + index].SetWeight(value);
            }

            /// <summary>
            /// 鼻の形状を取得.
            /// </summary>
            /// <param name="index">インデックス.</param>
            /// <returns>鼻の形状.</returns>
            public sbyte GetNoseShape(int index)
            {
                // The morph's weight is cast to sbyte for the caller.
                return (sbyte) _faceMorphs[(int) FaceMorphType.NoseShape1 + index].GetWeight();
            }

            /// <summary>
            /// 鼻の形状が正しいかを取得.
            /// </summary>
            /// <param name="index">インデックス.</param>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidNoseShape(int index)
            {
                return _faceMorphs[(int) FaceMorphType.NoseShape1 + index].IsValid();
            }

            /// <summary>
            /// 口の位置を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetMouthPosition(int value)
            {
                // Mouth position is a pair like the nose values; AgeAdjust also writes it.
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.MouthPositionS], 
                    _faceMorphs[(int) FaceMorphType.MouthPositionB], value);
            }

            /// <summary>
            /// 口の位置を取得.
            /// </summary>
            /// <returns>口の位置.</returns>
            public sbyte GetMouthPosition()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.MouthPositionS], 
                    _faceMorphs[(int) FaceMorphType.MouthPositionB]);
            }

            /// <summary>
            /// 口の位置が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidMouthPosition()
            {
                return _faceMorphs[(int) FaceMorphType.MouthPositionS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.MouthPositionB].IsValid();
            }

            /// <summary>
            /// 口の横幅を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetMouthWidthSize(int value)
            {
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.MouthWidthSizeS], 
                    _faceMorphs[(int) FaceMorphType.MouthWidthSizeB], value);
            }

            /// <summary>
            /// 口の横幅を取得.
            /// </summary>
            /// <returns>口の横幅.</returns>
            public sbyte GetMouthWidthSize()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.MouthWidthSizeS], 
                    _faceMorphs[(int) FaceMorphType.MouthWidthSizeB]);
            }
            
            /// <summary>
            /// 口の横幅が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidMouthWidthSize()
            {
                return _faceMorphs[(int) FaceMorphType.MouthWidthSizeS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.MouthWidthSizeB].IsValid();
            }

            /// <summary>
            /// 目の横幅を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetEyeWidthSize(int value)
            {
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.EyeWidthSizeS], 
                    _faceMorphs[(int) FaceMorphType.EyeWidthSizeB], value);
            }

            /// <summary>
            /// 目の横幅を取得.
            /// </summary>
            /// <returns>目の横幅.</returns>
            public sbyte GetEyeWidthSize()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.EyeWidthSizeS], 
                    _faceMorphs[(int) FaceMorphType.EyeWidthSizeB]);
            }

            /// <summary>
            /// 目の横幅が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidEyeWidthSize()
            {
                return _faceMorphs[(int) FaceMorphType.EyeWidthSizeS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.EyeWidthSizeB].IsValid();
            }

            /// <summary>
            /// 目の縦幅を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetEyeHeightSize(int value)
            {
                // Eye height size is another pair that AgeAdjust overwrites based on the age.
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.EyeHeightSizeS], 
                    _faceMorphs[(int) FaceMorphType.EyeHeightSizeB], value);
            }

            /// <summary>
            /// 目の縦幅を取得.
            /// </summary>
            /// <returns>目の縦幅.</returns>
            public sbyte GetEyeHeightSize()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.EyeHeightSizeS], 
                    _faceMorphs[(int) FaceMorphType.EyeHeightSizeB]);
            }

            /// <summary>
            /// 目の縦幅が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidEyeHeightSize()
            {
                return _faceMorphs[(int) FaceMorphType.EyeHeightSizeS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.EyeHeightSizeB].IsValid();
            }

            /// <summary>
            /// 目の距離を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetEyeDistance(int value)
            {
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.EyeDistanceS], 
                    _faceMorphs[(int) FaceMorphType.EyeDistanceB], value);
            }

            /// <summary>
            /// 目の距離を取得.
            /// </summary>
            /// <returns>目の距離.</returns>
            public sbyte GetEyeDistance()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.EyeDistanceS], 
                    _faceMorphs[(int) FaceMorphType.EyeDistanceB]);
            }

            /// <summary>
            /// 目の距離が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidEyeDistance()
            {
                return _faceMorphs[(int) FaceMorphType.EyeDistanceS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.EyeDistanceB].IsValid();
            }

            /// <summary>
            /// 目の高さを設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetEyeHeight(int value)
            {
                // Eye height is a pair; AgeAdjust sets it toward 70 for positive ages and -100
                // otherwise.
                CharacterCustom.SetMorphValue(_faceMorphs[(int) FaceMorphType.EyeHeightS], 
                    _faceMorphs[(int) FaceMorphType.EyeHeightB], value);
            }

            /// <summary>
            /// 目の高さを取得.
            /// </summary>
            /// <returns>目の高さ.</returns>
            public sbyte GetEyeHeight()
            {
                return CharacterCustom.GetMorphValue(_faceMorphs[(int) FaceMorphType.EyeHeightS], 
                    _faceMorphs[(int) FaceMorphType.EyeHeightB]);
            }

            /// <summary>
            /// 目の高さが正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidEyeHeight()
            {
                return _faceMorphs[(int) FaceMorphType.EyeHeightS].IsValid()
                        || _faceMorphs[(int) FaceMorphType.EyeHeightB].IsValid();
            }

            /// <summary>
            /// 眉毛の形状を設定.
            /// </summary>
            /// <param name="index">インデックス.</param>
            /// <param name="value">指定値.</param>
            public void SetEyebrowShape(int index, int value)
            {
                // Same offset scheme as the nose shapes: index 0 to 3 selects EyebrowShape1 to
                // EyebrowShape4.
                _faceMorphs[(int) FaceMorphType.EyebrowShape1 + index].SetWeight(value);
            }

            /// <summary>
            /// 眉毛の形状を取得.
            /// </summary>
            /// <param name="index">インデックス.</param>
            /// <returns>眉毛の形状.</returns>
            public sbyte GetEyebrowShape(int index)
            {
                return (sbyte) _faceMorphs[(int) FaceMorphType.EyebrowShape1 + index].GetWeight();
            }

            /// <summary>
            /// 眉毛の形状が正しいかを取得.
            /// </summary>
            /// <param name="index">インデックス.</param>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidEyebrowShape(int index)
            {
                return _faceMorphs[(int) FaceMorphType.EyebrowShape1 + index].IsValid();
            }

            /// <summary>
            /// NPC用の眉毛を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetNpcEyebrow(int value)
            {
                // The NPC morphs are single targets set directly by weight, not S/B pairs.
                _faceMorphs[(int) FaceMorphType.NpcEyebrow].SetWeight(value);
            }

            /// <summary>
            /// NPC用の眉毛を取得.
            /// </summary>
            /// <returns>NPC用の眉毛.</returns>
            public sbyte GetNpcEyebrow()
            {
                return (sbyte) _faceMorphs[(int) FaceMorphType.NpcEyebrow].GetWeight();
            }

            /// <summary>
            /// NPC用の目を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetNpcEye(int value)
            {
                _faceMorphs[(int) FaceMorphType.NpcEye].SetWeight(value);
            }

            /// <summary>
            /// NPC用の目を取得.
            /// </summary>
            /// <returns>NPC用の目.</returns>
            public sbyte GetNpcEye()
            {
                return (sbyte) _faceMorphs[(int) FaceMorphType.NpcEye].GetWeight();
            }

            /// <summary>
            /// NPC用の鼻を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetNpcNose(int value)
            {
                _faceMorphs[(int) FaceMorphType.NpcNose].SetWeight(value);
            }

            /// <summary>
            /// NPC用の鼻を取得.
            /// </summary>
            /// <returns>NPC用の鼻.</returns>
            public sbyte GetNpcNose()
            {
                return (sbyte) _faceMorphs[(int) FaceMorphType.NpcNose].GetWeight();
            }

            /// <summary>
            /// NPC用の口を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetNpcMouth(int value)
            {
                _faceMorphs[(int) FaceMorphType.NpcMouth].SetWeight(value);
            }

            /// <summary>
            /// NPC用の口を取得.
            /// </summary>
            /// <returns>NPC用の口.</returns>
            public sbyte GetNpcMouth()
            {
                return (sbyte) _faceMorphs[(int) FaceMorphType.NpcMouth].GetWeight();
            }

            /// <summary>
            /// 筋肉量を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetMuscleMass(int value)
            {
                // dummy
            }

            /// <summary>
            /// 筋肉量を取得.
            /// </summary>
            /// <returns>筋肉量.</returns>
            public sbyte GetMuscleMass()
            {
                // Face muscle mass is a stub like the top-level one: it returns 0, and
                // IsValidMuscleMass reports false.
                return 0;   // dummy.
            }

            /// <summary>
            /// 筋肉量が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidMuscleMass()
            {
                return false;   // dummy.
            }
        }

        /// <summary>
        /// 髪のモジュール.
        /// </summary>
        public struct HairModule
        {
            /// <summary>
            /// Four S/B adjustment pairs followed by the helm-fit morph. The order matches
            /// HairMorphNames, where each pair puts the even-numbered blend shape in the S slot and
            /// the odd-numbered one in the B slot, for example Hair_Cus_2 then Hair_Cus_1.
            /// </summary>
            private enum HairMorphType : int
            {
                HairAdjust1S = 0,
                HairAdjust1B = 1,
                HairAdjust2S = 2,
                HairAdjust2B = 3,
                HairAdjust3S = 4,
                HairAdjust3B = 5,
                HairAdjust4S = 6,
                HairAdjust4B = 7,
                HairHelmFit = 8,    // ヘルム装着時の頭骨分デフォルト調整値
                Max             // 最大数.
            }

            /// <summary>
            /// 髪モーフの名前一覧.
            /// </summary>
            public static readonly string[] HairMorphNames = new string[] {
                "Hair_Cus_2",      // 髪形状補正1（小）
                "Hair_Cus_1",     // 髪形状補正1（大）
                "Hair_Cus_4",     // 髪形状補正2（小）
                "Hair_Cus_3",     // 髪形状補正2（大）
                "Hair_Cus_6",     // 髪形状補正3（小）
                "Hair_Cus_5",     // 髪形状補正3（大）
                "Hair_Cus_8",     // 髪形状補正4（小）
                "Hair_Cus_7",     // 髪形状補正4（大）
                "Hair_Cus_HelmFit"  // ヘルム装着時の頭骨分デフォルト調整値
            };

            /// <summary>
            /// Filled by CreateHairMorphTargets after each hair mesh change and null before the
            /// first one.
            /// </summary>
            private MorphTarget[] _hairMorphs;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 髪のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateHairMorphTargets(HumanCustom custom)
            {
                // Resolved against the hair renderer that ChangeParts just recorded.
                _hairMorphs = custom.GetMorphTargets(BodyPartsType.Hair, HairMorphNames);
            }
            
            /// <summary>
            /// 髪形状補正を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetHairAdjust(int index, int value)
            {
                // index selects a pair: the S slot is 2 × index and B is the next one, so index 2
                // gives slots 4 and 5. Valid indices are 0 to 3.
                HairMorphType type = (HairMorphType) ((int) HairMorphType.HairAdjust1S + index * 2);
                CharacterCustom.SetMorphValue(_hairMorphs[(int) type], _hairMorphs[(int) type + 1], value);
            }

            /// <summary>
            /// 髪形状補正を取得.
            /// </summary>
            /// <returns>髪形状補正.</returns>
            public sbyte GetHairAdjust(int index)
            {
                HairMorphType type = (HairMorphType) ((int) HairMorphType.HairAdjust1S + index * 2);
                return CharacterCustom.GetMorphValue(_hairMorphs[(int) type], _hairMorphs[(int) type + 1]);
            }

            /// <summary>
            /// 指定された髪形状補正が正しい値かを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidHairAdjust(int index)
            {
                HairMorphType type = (HairMorphType) ((int) HairMorphType.HairAdjust1S + index * 2);
                return _hairMorphs[(int) type].IsValid() || _hairMorphs[(int) type + 1].IsValid();
            }

            /// <summary>
            /// 髪形状補正の値域を取得.
            /// </summary>
            /// <returns>値域.</returns>
            public void GetHairAdjustRange(int index, out int min, out int max)
            {
                HairMorphType type = (HairMorphType) ((int) HairMorphType.HairAdjust1S + index * 2);
                // The range reports -100 on the low side when the S morph resolved, 100 on the
                // high side when the B morph resolved, and 0 for a missing side. A mesh with only
                // the B morph gives min 0 and max 100.
                min = _hairMorphs[(int) type].IsValid() ? -100 : 0;
                max = _hairMorphs[(int) type + 1].IsValid() ? 100 : 0;
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetHairHelmFit(int value)
            {
                // Helm fit is a single morph in the last slot, set directly by weight.
                _hairMorphs[(int) HairMorphType.HairHelmFit].SetWeight(value);
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を取得.
            /// </summary>
            /// <returns>ヘルム装着時の頭骨分デフォルト調整値.</returns>
            public sbyte GetHairHelmFit()
            {
                return (sbyte) _hairMorphs[(int) HairMorphType.HairHelmFit].GetWeight();
            }
        }

        /// <summary>
        /// 前髪のモジュール.
        /// </summary>
        public struct FrontHairModule
        {
            /// <summary>
            /// Same layout as the hair: four S/B pairs, then helm fit at slot 8, matching
            /// FrontHairMorphNames in order.
            /// </summary>
            private enum FrontHairMorphType : int
            {
                FrontHairAdjust1S = 0,
                FrontHairAdjust1B = 1,
                FrontHairAdjust2S = 2,
                FrontHairAdjust2B = 3,
                FrontHairAdjust3S = 4,
                FrontHairAdjust3B = 5,
                FrontHairAdjust4S = 6,
                FrontHairAdjust4B = 7,
                FrontHairHelmFit = 8,   // ヘルム装着時の頭骨分デフォルト調整値
                Max             // 最大数.
            }
        
            /// <summary>
            /// 前髪モーフの名前一覧.
            /// </summary>
            public static readonly string[] FrontHairMorphNames = new string[] {
                "FrontHair_Cus_2",      // 前髪形状補正1（小）
                "FrontHair_Cus_1",     // 前髪形状補正1（大）
                "FrontHair_Cus_4",     // 前髪形状補正2（小）
                "FrontHair_Cus_3",     // 前髪形状補正2（大）
                "FrontHair_Cus_6",     // 前髪形状補正3（小）
                "FrontHair_Cus_5",     // 前髪形状補正3（大）
                "FrontHair_Cus_8",     // 前髪形状補正4（小）
                "FrontHair_Cus_7",      // 前髪形状補正4（大）
                "FrontHair_Cus_HelmFit"   // ヘルム装着時の頭骨分デフォルト調整値
            };

            /// <summary>
            /// Rebuilt after each front hair mesh change and null before the first one.
            /// </summary>
            private MorphTarget[] _frontHairMorphs;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 前髪のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateFrontHairMorphTargets(HumanCustom custom)
            {
                _frontHairMorphs = custom.GetMorphTargets(BodyPartsType.FrontHair, FrontHairMorphNames);
            }

            /// <summary>
            /// 髪形状補正を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetFrontHairAdjust(int index, int value)
            {
                // Pair selection as for the hair: index 1 reaches slots 2 and 3.
                FrontHairMorphType type = (FrontHairMorphType) ((int) FrontHairMorphType.FrontHairAdjust1S + index * 2);
                CharacterCustom.SetMorphValue(_frontHairMorphs[(int) type], _frontHairMorphs[(int) type + 1], value);
            }

            /// <summary>
            /// 髪形状補正を取得.
            /// </summary>
            /// <returns>髪形状補正.</returns>
            public sbyte GetFrontHairAdjust(int index)
            {
                FrontHairMorphType type = (FrontHairMorphType) ((int) FrontHairMorphType.FrontHairAdjust1S + index * 2);
                return CharacterCustom.GetMorphValue(_frontHairMorphs[(int) type], _frontHairMorphs[(int) type + 1]);
            }

            /// <summary>
            /// 指定された髪形状補正が正しい値かを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidFrontHairAdjust(int index)
            {
                FrontHairMorphType type = (FrontHairMorphType) ((int) FrontHairMorphType.FrontHairAdjust1S + index * 2);
                return _frontHairMorphs[(int) type].IsValid() || _frontHairMorphs[(int) type + 1].IsValid();
            }

            /// <summary>
            /// 髪形状補正の値域を取得.
            /// </summary>
            /// <returns>値域.</returns>
            public void GetFrontHairAdjustRange(int index, out int min, out int max)
            {
                FrontHairMorphType type = (FrontHairMorphType) ((int) FrontHairMorphType.FrontHairAdjust1S + index * 2);
                // Each side of the range depends only on whether that half of the pair resolved on
                // the front hair mesh.
                min = _frontHairMorphs[(int) type].IsValid() ? -100 : 0;
                max = _frontHairMorphs[(int) type + 1].IsValid() ? 100 : 0;
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetFrontHairHelmFit(int value)
            {
                // Single helm-fit morph, set directly by weight.
                _frontHairMorphs[(int) FrontHairMorphType.FrontHairHelmFit].SetWeight(value);
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を取得.
            /// </summary>
            /// <returns>ヘルム装着時の頭骨分デフォルト調整値.</returns>
            public sbyte GetFrontHairHelmFit()
            {
                return (sbyte) _frontHairMorphs[(int) FrontHairMorphType.FrontHairHelmFit].GetWeight();
            }
        }

        /// <summary>
        /// 後髪のモジュール.
        /// </summary>
        public struct BackHairModule
        {
            /// <summary>
            /// Back-hair pairs and helm fit, in the same order as BackHairMorphNames.
            /// </summary>
            private enum BackHairMorphType : int
            {
                BackHairAdjust1S = 0,
                BackHairAdjust1B = 1,
                BackHairAdjust2S = 2,
                BackHairAdjust2B = 3,
                BackHairAdjust3S = 4,
                BackHairAdjust3B = 5,
                BackHairAdjust4S = 6,
                BackHairAdjust4B = 7,
                BackHairHelmFit = 8,    // ヘルム装着時の頭骨分デフォルト調整値
                Max             // 最大数.
            }

            /// <summary>
            /// 後髪モーフの名前一覧.
            /// </summary>
            public static readonly string[] BackHairMorphNames = new string[] {
                "BackHair_Cus_2",      // 後髪形状補正1（小）
                "BackHair_Cus_1",     // 後髪形状補正1（大）
                "BackHair_Cus_4",     // 後髪形状補正2（小）
                "BackHair_Cus_3",     // 後髪形状補正2（大）
                "BackHair_Cus_6",     // 後髪形状補正3（小）
                "BackHair_Cus_5",     // 後髪形状補正3（大）
                "BackHair_Cus_8",     // 後髪形状補正4（小）
                "BackHair_Cus_7",      // 後髪形状補正4（大）
                "BackHair_Cus_HelmFit"  // ヘルム装着時の頭骨分デフォルト調整値
            };

            /// <summary>
            /// Rebuilt after each back hair mesh change and null before the first one.
            /// </summary>
            private MorphTarget[] _backHairMorphs;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 後髪のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateBackHairMorphTargets(HumanCustom custom)
            {
                _backHairMorphs = custom.GetMorphTargets(BodyPartsType.BackHair, BackHairMorphNames);
            }
            
            /// <summary>
            /// 髪形状補正を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetBackHairAdjust(int index, int value)
            {
                // index 3 reaches slots 6 and 7, the last pair before helm fit.
                BackHairMorphType type = (BackHairMorphType) ((int) BackHairMorphType.BackHairAdjust1S + index * 2);
                CharacterCustom.SetMorphValue(_backHairMorphs[(int) type], _backHairMorphs[(int) type + 1], value);
            }

            /// <summary>
            /// 髪形状補正を取得.
            /// </summary>
            /// <returns>髪形状補正.</returns>
            public sbyte GetBackHairAdjust(int index)
            {
                BackHairMorphType type = (BackHairMorphType) ((int) BackHairMorphType.BackHairAdjust1S + index * 2);
                return CharacterCustom.GetMorphValue(_backHairMorphs[(int) type], _backHairMorphs[(int) type + 1]);
            }

            /// <summary>
            /// 指定された髪形状補正が正しい値かを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidBackHairAdjust(int index)
            {
                BackHairMorphType type = (BackHairMorphType) ((int) BackHairMorphType.BackHairAdjust1S + index * 2);
                return _backHairMorphs[(int) type].IsValid() || _backHairMorphs[(int) type + 1].IsValid();
            }

            /// <summary>
            /// 髪形状補正の値域を取得.
            /// </summary>
            /// <returns>値域.</returns>
            public void GetBackHairAdjustRange(int index, out int min, out int max)
            {
                BackHairMorphType type = (BackHairMorphType) ((int) BackHairMorphType.BackHairAdjust1S + index * 2);
                // A missing half reports 0 on that side of the range.
                min = _backHairMorphs[(int) type].IsValid() ? -100 : 0;
                max = _backHairMorphs[(int) type + 1].IsValid() ? 100 : 0;
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetBackHairHelmFit(int value)
            {
                _backHairMorphs[(int) BackHairMorphType.BackHairHelmFit].SetWeight(value);
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を取得.
            /// </summary>
            /// <returns>ヘルム装着時の頭骨分デフォルト調整値.</returns>
            public sbyte GetBackHairHelmFit()
            {
                return (sbyte) _backHairMorphs[(int) BackHairMorphType.BackHairHelmFit].GetWeight();
            }
        }

        /// <summary>
        /// 耳・尾のモジュール.
        /// </summary>
        public struct AddHairModule
        {
            /// <summary>
            /// Ears-and-tail pairs and helm fit, in the same order as AddHairMorphNames.
            /// </summary>
            private enum AddHairMorphType : int
            {
                AddHairAdjust1S = 0,
                AddHairAdjust1B = 1,
                AddHairAdjust2S = 2,
                AddHairAdjust2B = 3,
                AddHairAdjust3S = 4,
                AddHairAdjust3B = 5,
                AddHairAdjust4S = 6,
                AddHairAdjust4B = 7,
                AddHairHelmFit = 8, // ヘルム装着時の頭骨分デフォルト調整値
                Max             // 最大数.
            }
        
            /// <summary>
            /// 耳・尾系モーフの名前一覧.
            /// </summary>
            public static readonly string[] AddHairMorphNames = new string[] {
                "AddHair_Cus_2",      // 耳尾形状補正1（小）
                "AddHair_Cus_1",     // 耳尾形状補正1（大）
                "AddHair_Cus_4",     // 耳尾形状補正2（小）
                "AddHair_Cus_3",     // 耳尾形状補正2（大）
                "AddHair_Cus_6",     // 耳尾形状補正3（小）
                "AddHair_Cus_5",     // 耳尾形状補正3（大）
                "AddHair_Cus_8",     // 耳尾形状補正4（小）
                "AddHair_Cus_7",      // 耳尾形状補正4（大）
                "AddHair_Cus_HelmFit"   // ヘルム装着時の頭骨分デフォルト調整値
            };

            /// <summary>
            /// Rebuilt after each ears-and-tail mesh change and null before the first one.
            /// </summary>
            private MorphTarget[] _addHairMorphs;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 耳・尾のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateAddHairMorphTargets(HumanCustom custom)
            {
                _addHairMorphs = custom.GetMorphTargets(BodyPartsType.AddHair, AddHairMorphNames);
            }

            /// <summary>
            /// 耳尾形状補正を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetAddHairAdjust(int index, int value)
            {
                // Pair selection as in the other hair modules: the S slot is 2 × index.
                AddHairMorphType type = (AddHairMorphType) ((int) AddHairMorphType.AddHairAdjust1S + index * 2);
                CharacterCustom.SetMorphValue(_addHairMorphs[(int) type], _addHairMorphs[(int) type + 1], value);
            }

            /// <summary>
            /// 耳尾形状補正を取得.
            /// </summary>
            /// <returns>耳尾形状補正.</returns>
            public sbyte GetAddHairAdjust(int index)
            {
                AddHairMorphType type = (AddHairMorphType) ((int) AddHairMorphType.AddHairAdjust1S + index * 2);
                return CharacterCustom.GetMorphValue(_addHairMorphs[(int) type], _addHairMorphs[(int) type + 1]);
            }

            /// <summary>
            /// 指定された耳尾形状補正が正しい値かを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidAddHairAdjust(int index)
            {
                AddHairMorphType type = (AddHairMorphType) ((int) AddHairMorphType.AddHairAdjust1S + index * 2);
                return _addHairMorphs[(int) type].IsValid() || _addHairMorphs[(int) type + 1].IsValid();
            }

            /// <summary>
            /// 耳尾形状補正の値域を取得.
            /// </summary>
            /// <returns>値域.</returns>
            public void GetAddHairAdjustRange(int index, out int min, out int max)
            {
                AddHairMorphType type = (AddHairMorphType) ((int) AddHairMorphType.AddHairAdjust1S + index * 2);
                // Each side of the range reflects whether that half of the pair resolved.
                min = _addHairMorphs[(int) type].IsValid() ? -100 : 0;
                max = _addHairMorphs[(int) type + 1].IsValid() ? 100 : 0;
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetAddHairHelmFit(int value)
            {
                _addHairMorphs[(int) AddHairMorphType.AddHairHelmFit].SetWeight(value);
            }

            /// <summary>
            /// ヘルム装着時の頭骨分デフォルト調整値を取得.
            /// </summary>
            /// <returns>ヘルム装着時の頭骨分デフォルト調整値.</returns>
            public sbyte GetAddHairHelmFit()
            {
                return (sbyte) _addHairMorphs[(int) AddHairMorphType.AddHairHelmFit].GetWeight();
            }
        }

        /// <summary>
        /// 服・上半身のモジュール.
        /// </summary>
        public struct TopModule
        {
            /// <summary>
            /// The breast pair comes first, then the muscle and fat singles, then four adjustment
            /// pairs starting at slot 4. The order must match TopMorphNames.
            /// </summary>
            private enum TopMorphType : int
            {
                BreastSizeS = 0,
                BreastSizeB = 1,
                Muscle = 2,
                Fat = 3,
                TopAdjust1S = 4,
                TopAdjust1B = 5,
                TopAdjust2S = 6,
                TopAdjust2B = 7,
                TopAdjust3S = 8,
                TopAdjust3B = 9,
                TopAdjust4S = 10,
                TopAdjust4B = 11,
                Max             // 最大数.
            }

            /// <summary>
            /// 上半身モーフの名前一覧.
            /// </summary>
            public static readonly string[] TopMorphNames = new string[] {
                "Breast_S",         // バスト（小）
                "Breast_B",         // バスト（大)
                "pumpup",           // 筋肉
                "fat",              // 脂肪
                "Top_Cus_2",      // 服形状補正1（小）
                "Top_Cus_1",     // 服形状補正1（大）
                "Top_Cus_4",     // 服形状補正2（小）
                "Top_Cus_3",     // 服形状補正2（大）
                "Top_Cus_6",     // 服形状補正3（小）
                "Top_Cus_5",     // 服形状補正3（大）
                "Top_Cus_8",     // 服形状補正4（小）
                "Top_Cus_7"      // 服形状補正4（大）
            };
        
            /// <summary>
            /// Rebuilt after each top mesh change and null before the first one.
            /// </summary>
            private MorphTarget[] _topMorphs;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 上半身のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateTopMorphTargets(HumanCustom custom)
            {
                _topMorphs = custom.GetMorphTargets(BodyPartsType.Top, TopMorphNames);
            }

            /// <summary>
            /// 胸囲サイズを設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetBreastSize(int value)
            {
                // Breast size is an S/B pair driven by one value through
                // CharacterCustom.SetMorphValue.
                CharacterCustom.SetMorphValue(_topMorphs[(int) TopMorphType.BreastSizeS],
                    _topMorphs[(int) TopMorphType.BreastSizeB], value);
            }

            /// <summary>
            /// 胸囲サイズを取得.
            /// </summary>
            /// <returns>胸囲サイズ.</returns>
            public sbyte GetBreastSize()
            {
                return CharacterCustom.GetMorphValue(_topMorphs[(int) TopMorphType.BreastSizeS],
                    _topMorphs[(int) TopMorphType.BreastSizeB]);
            }

            /// <summary>
            /// 胸囲サイズが正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidBreastSize()
            {
                return _topMorphs[(int) TopMorphType.BreastSizeS].IsValid()
                        || _topMorphs[(int) TopMorphType.BreastSizeB].IsValid();
            }

            /// <summary>
            /// 筋肉量を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetMuscleMass(int value)
            {
                // dummy
            }

            /// <summary>
            /// 筋肉量を取得.
            /// </summary>
            /// <returns>筋肉量.</returns>
            public sbyte GetMuscleMass()
            {
                // Top muscle mass is a stub: the setter does nothing, this returns 0, and
                // IsValidMuscleMass reports false.
                return 0;   // dummy.
            }

            /// <summary>
            /// 筋肉量が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidMuscleMass()
            {
                return false;   // dummy.
            }

            /// <summary>
            /// 服形状補正を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetTopAdjust(int index, int value)
            {
                // The adjustment pairs start at TopAdjust1S = 4, so index 1 reaches slots 6 and 7.
                TopMorphType type = (TopMorphType) ((int) TopMorphType.TopAdjust1S + index * 2);
                CharacterCustom.SetMorphValue(_topMorphs[(int) type], _topMorphs[(int) type + 1], value);
            }

            /// <summary>
            /// 服形状補正を取得.
            /// </summary>
            /// <returns>服形状補正.</returns>
            public sbyte GetTopAdjust(int index)
            {
                TopMorphType type = (TopMorphType) ((int) TopMorphType.TopAdjust1S + index * 2);
                return CharacterCustom.GetMorphValue(_topMorphs[(int) type], _topMorphs[(int) type + 1]);
            }

            /// <summary>
            /// 指定された服形状補正が正しい値かを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidTopAdjust(int index)
            {
                TopMorphType type = (TopMorphType) ((int) TopMorphType.TopAdjust1S + index * 2);
                return _topMorphs[(int) type].IsValid() || _topMorphs[(int) type + 1].IsValid();
            }

            /// <summary>
            /// 服形状補正の値域を取得.
            /// </summary>
            /// <returns>値域.</returns>
            public void GetTopAdjustRange(int index, out int min, out int max)
            {
                TopMorphType type = (TopMorphType) ((int) TopMorphType.TopAdjust1S + index * 2);
                // A missing half reports 0 on that side of the range.
                min = _topMorphs[(int) type].IsValid() ? -100 : 0;
                max = _topMorphs[(int) type + 1].IsValid() ? 100 : 0;
            }
        }

        /// <summary>
        /// ズボン・下半身のモジュール.
        /// </summary>
        public struct BottomModule
        {
            /// <summary>
            /// Muscle and fat come first, so the adjustment pairs start at slot 2. The order must
            /// match BottomMorphNames, whose trailing comma adds no entry.
            /// </summary>
            private enum BottomMorphType : int
            {
                Muscle = 0,
                Fat = 1,
                BottomAdjust1S = 2,
                BottomAdjust1B = 3,
                BottomAdjust2S = 4,
                BottomAdjust2B = 5,
                BottomAdjust3S = 6,
                BottomAdjust3B = 7,
                BottomAdjust4S = 8,
                BottomAdjust4B = 9,
                Max             // 最大数.
            }

            /// <summary>
            /// 下半身モーフの名前一覧.
            /// </summary>
            public static readonly string[] BottomMorphNames = new string[] {
                "pumpup",           // 筋肉
                "fat",              // 脂肪
                "Bottom_Cus_2",      // ズボン形状補正1（小）
                "Bottom_Cus_1",     // ズボン形状補正1（大）
                "Bottom_Cus_4",     // ズボン形状補正2（小）
                "Bottom_Cus_3",     // ズボン形状補正2（大）
                "Bottom_Cus_6",     // ズボン形状補正3（小）
                "Bottom_Cus_5",     // ズボン形状補正3（大）
                "Bottom_Cus_8",     // ズボン形状補正4（小）
                "Bottom_Cus_7",     // ズボン形状補正4（大）
            };

            /// <summary>
            /// Rebuilt after each bottom mesh change and null before the first one.
            /// </summary>
            private MorphTarget[] _bottomMorphs;
            
            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 下半身のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateBottomMorphTargets(HumanCustom custom)
            {
                _bottomMorphs = custom.GetMorphTargets(BodyPartsType.Bottom, BottomMorphNames);
            }

            /// <summary>
            /// 筋肉量を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetMuscleMass(int value)
            {
                // dummy
            }

            /// <summary>
            /// 筋肉量を取得.
            /// </summary>
            /// <returns>筋肉量.</returns>
            public sbyte GetMuscleMass()
            {
                // Bottom muscle mass is a stub like the top's and returns 0.
                return 0;   // dummy.
            }

            /// <summary>
            /// 筋肉量が正しいかを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidMuscleMass()
            {
                return false;   // dummy.
            }

            /// <summary>
            /// ズボン形状補正を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetBottomAdjust(int index, int value)
            {
                // The pairs start at BottomAdjust1S = 2, so index 3 reaches slots 8 and 9, the
                // last pair.
                BottomMorphType type = (BottomMorphType) ((int) BottomMorphType.BottomAdjust1S + index * 2);
                CharacterCustom.SetMorphValue(_bottomMorphs[(int) type], _bottomMorphs[(int) type + 1], value);
            }

            /// <summary>
            /// ズボン形状補正を取得.
            /// </summary>
            /// <returns>ズボン形状補正.</returns>
            public sbyte GetBottomAdjust(int index)
            {
                BottomMorphType type = (BottomMorphType) ((int) BottomMorphType.BottomAdjust1S + index * 2);
                return CharacterCustom.GetMorphValue(_bottomMorphs[(int) type], _bottomMorphs[(int) type + 1]);
            }

            /// <summary>
            /// 指定されたズボン形状補正が正しい値かを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidBottomAdjust(int index)
            {
                BottomMorphType type = (BottomMorphType) ((int) BottomMorphType.BottomAdjust1S + index * 2);
                return _bottomMorphs[(int) type].IsValid() || _bottomMorphs[(int) type + 1].IsValid();
            }

            /// <summary>
            /// ズボン形状補正の値域を取得.
            /// </summary>
            /// <returns>値域.</returns>
            public void GetBottomAdjustRange(int index, out int min, out int max)
            {
                BottomMorphType type = (BottomMorphType) ((int) BottomMorphType.BottomAdjust1S + index * 2);
                // A missing half reports 0 on that side of the range.
                min = _bottomMorphs[(int) type].IsValid() ? -100 : 0;
                max = _bottomMorphs[(int) type + 1].IsValid() ? 100 : 0;
            }
        }

        /// <summary>
        /// 頭部・ヘルムのモジュール.
        /// </summary>
        public struct HeadModule
        {
            /// <summary>
            /// Only four adjustment pairs; unlike the hair modules, there is no helm-fit morph.
            /// </summary>
            private enum HeadMorphType : int
            {
                HeadAdjust1S = 0,
                HeadAdjust1B = 1,
                HeadAdjust2S = 2,
                HeadAdjust2B = 3,
                HeadAdjust3S = 4,
                HeadAdjust3B = 5,
                HeadAdjust4S = 6,
                HeadAdjust4B = 7,
                Max
            }

            /// <summary>
            /// ヘルムモーフの名前一覧.
            /// </summary>
            public static readonly string[] HeadMorphNames = new string[] {
                "Helm_Cus_2",      // ヘルム形状補正1（小）
                "Helm_Cus_1",     // ヘルム形状補正1（大）
                "Helm_Cus_4",     // ヘルム形状補正2（小）
                "Helm_Cus_3",     // ヘルム形状補正2（大）
                "Helm_Cus_6",     // ヘルム形状補正3（小）
                "Helm_Cus_5",     // ヘルム形状補正3（大）
                "Helm_Cus_8",     // ヘルム形状補正4（小）
                "Helm_Cus_7"      // ヘルム形状補正4（大）
            };
        
            /// <summary>
            /// Rebuilt after each head mesh change and null before the first one.
            /// </summary>
            private MorphTarget[] _headMorphs;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 頭部のモーフターゲットを作成.
            /// </summary>
            /// <param name="custom">依存する人体カスタマイズ.</param>
            public void CreateHeadMorphTargets(HumanCustom custom)
            {
                // Resolved against the head renderer that ChangeParts just recorded.
                _headMorphs = custom.GetMorphTargets(BodyPartsType.Head, HeadMorphNames);
            }
            
            /// <summary>
            /// ヘルム形状補正を設定.
            /// </summary>
            /// <param name="value">指定値.</param>
            public void SetHeadAdjust(int index, int value)
            {
                // index 0 to 3 selects a pair; the S slot is 2 × index.
                HeadMorphType type = (HeadMorphType) ((int) HeadMorphType.HeadAdjust1S + index * 2);
                CharacterCustom.SetMorphValue(_headMorphs[(int) type], _headMorphs[(int) type + 1], value);
            }

            /// <summary>
            /// ヘルム形状補正を取得.
            /// </summary>
            /// <returns>ヘルム形状補正.</returns>
            public sbyte GetHeadAdjust(int index)
            {
                HeadMorphType type = (HeadMorphType) ((int) HeadMorphType.HeadAdjust1S + index * 2);
                return CharacterCustom.GetMorphValue(_headMorphs[(int) type], _headMorphs[(int) type + 1]);
            }

            /// <summary>
            /// 指定されたヘルム形状補正が正しい値かを取得.
            /// </summary>
            /// <returns>正しい値の場合は<c>true</c>、それ以外は<c>false</c>.</returns>
            public bool IsValidHeadAdjust(int index)
            {
                HeadMorphType type = (HeadMorphType) ((int) HeadMorphType.HeadAdjust1S + index * 2);
                return _headMorphs[(int) type].IsValid() || _headMorphs[(int) type + 1].IsValid();
            }

            /// <summary>
            /// ヘルム形状補正の値域を取得.
            /// </summary>
            /// <returns>値域.</returns>
            public void GetHeadAdjustRange(int index, out int min, out int max)
            {
                HeadMorphType type = (HeadMorphType) ((int) HeadMorphType.HeadAdjust1S + index * 2);
                // A missing half reports 0 on that side of the range.
                min = _headMorphs[(int) type].IsValid() ? -100 : 0;
                max = _headMorphs[(int) type + 1].IsValid() ? 100 : 0;
            }
        }

        /// <summary>
        /// メッシュ情報.
        /// </summary>
        private class MeshInfo
        {
            /// <summary>
            /// The part's renderer, or null when the part has none; IsValidMesh is only a null test
            /// on it.
            /// </summary>
            private Renderer _renderer;
            /// <summary>
            /// The same renderer as a SkinnedMeshRenderer when it is one, else null. ChangeParts
            /// and RemovePhysicsBone use this form to reach bones.
            /// </summary>
            private SkinnedMeshRenderer _skinnedMeshRenderer;

            // ------------------------------------------------------------------
            // Method

            /// <summary>
            /// 初期化.
            /// </summary>
            public void Init(Renderer renderer)
            {
                // Accepts null: both fields then become null, which is how a removed part is
                // represented.
                _renderer = renderer;
                // The as cast yields null for a renderer that is not skinned. Such a part can
                // still receive materials but has no bones to rebind or remove.
                _skinnedMeshRenderer = _renderer as SkinnedMeshRenderer;
            }

            /// <summary>
            /// メッシュが正しいかを取得.
            /// </summary>
            /// <returns><c>true</c> 正しいメッシュを持つ場合は、それ以外は<c>false</c>.</returns>
            public bool IsValidMesh()
            {
                // UnityEngine.Object's overloaded != also treats a destroyed renderer as null, so
                // a part whose renderer was destroyed reports false here.
                return _renderer != null;
            }

            /// <summary>
            /// レンダラーを取得.
            /// </summary>
            /// <returns>レンダラー.</returns>
            public Renderer GetRenderer()
            {
                return _renderer;
            }

            /// <summary>
            /// スキンメッシュレンダラーを取得.
            /// </summary>
            /// <returns>スキンメッシュレンダラー</returns>
            public SkinnedMeshRenderer GetSkinnedMeshRenderer()
            {
                return _skinnedMeshRenderer;
            }
        }
    }
}
