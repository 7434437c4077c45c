/*
 * Couples a character with a ride mob. The main rider pushes its position, rotation and movement
 * time into the mob and the avatar. The sub rider copies those values back from the avatar and
 * picks a ride motion. Setup runs AttachRide, then InitUpdater to find the seat bone, then
 * SetRiding and SetEnabled. Once both models are ready, SetEnabled turns on the blend trees,
 * registers the nested skeletal controller and hides weapon, shadow and foot effect, and Update
 * retries that step until it succeeds. The skeletal controller then places the character model on
 * the mob's seat bone.
 */
namespace Briletro
{
    using Assets.Scripts.Common.Catalog;
    using MathUtil;
    using UnityEngine;

    /// <summary>
    /// 騎乗物のキャラクター側動き制御スクリプト
    /// </summary>
    public class CharacterRideController
    {
        /// <summary>
        /// Fallback for blendParamRange: the moveElapsedTime at which ride speed reaches the full
        /// moveSpeed, used when the blend tree gives no positive top threshold.
        /// </summary>
        private const float DefaultBlendParamRange = 0.3f;
        /// <summary>
        /// When true, Update drives rideMob and avatar from this character; when false, this
        /// character follows the avatar.
        /// </summary>
        public bool mainRider;
        /// <summary>
        /// Selects seats[0] instead of seats[1]. It also lets this controller switch the mob's
        /// active state and blend tree, and destroy the whole avatar rather than only its model.
        /// </summary>
        public bool mainSeat;
        /// <summary>
        /// Must be assigned before AttachRide, since its rideCoordData supplies speed, blend tree
        /// id and seats. The main-rider branch of Update writes position, rotation and
        /// moveElapsedTime into it and the sub branch reads them back.
        /// </summary>
        public RideAvatar avatar;
        private Character character;
        /// <summary>
        /// Own or partner characters steer by their own moveElapsedTime; others have it inferred
        /// from their next position.
        /// </summary>
        private bool leader;
        /// <summary>
        /// Effective enabled state, forced to false whenever enableReserve is false.
        /// </summary>
        private bool enabled;
        /// <summary>
        /// Gate set by SetEnableReserve; SetEnabled(true) only takes effect while this is true.
        /// </summary>
        private bool enableReserve = true;
        private bool riding;
        private Character rideMob;
        private TraceInfo info;
        private float moveSpeed;
        private AnimationEventData animEventData;
        private AnimationGroupData animGroupData;
        private float blendParamRange = DefaultBlendParamRange;
        /// <summary>
        /// Desired state of the avatar foot effect, applied to it in BeginRideSetting for the own
        /// character.
        /// </summary>
        private bool footEffectEnabled;

        public CharacterRideController(Character inCharacter)
        {
            this.character = inCharacter;
            this.leader = character.IsMy || character.IsPartner;
            this.info = new TraceInfo(this);
        }

        /// <summary>
        /// Stores the mob and reads ride data but enables nothing; InitUpdater and SetEnabled must
        /// follow. Any registered skeletal controller is removed and the trace data cleared first,
        /// so a previous mob's bone is not used.
        /// </summary>
        public void AttachRide(Character inRideMob, AnimationPlayableList animPlayableList)
        {
            UnregisterUpdate();

            this.info.Clear();

            this.rideMob = inRideMob;
            // The mob's gravity is turned off and Y-axis movement allowed, since the main rider's
            // Update sets its position every frame.
            this.rideMob.SetGravityFlag(false);
            this.rideMob.SetYAxisMoveFlag(true);

            this.moveSpeed = this.avatar.rideCoordData.moveSpeed;

            // The avatar gets a foot effect only when the character has one, and its initial state
            // follows the saved config.
            if (this.character.footEffect != null)
            {
                this.avatar.footEffect = new CharacterFootEffect(this.character);
                this.footEffectEnabled = GlobalData.saveData.configData.IsFootEffectEnabled();
            }
            else
            {
                this.footEffectEnabled = false;
            }

            int id = this.avatar.rideCoordData.rideAnimBlendTreeId;
            var animPlayableDataList = animPlayableList.GetListById(id);
            if (animPlayableDataList != null)
            {
                // 移動モーションのブレンド最大値を取得しておく
                float threshold = animPlayableDataList[animPlayableDataList.Count - 1].threshold;
                // The last entry holds the top threshold. For example, thresholds 0 and 0.5 give a
                // range of 0.5, while a last threshold of 0 keeps the current range.
                if (threshold > 0)
                {
                    this.blendParamRange = threshold;
                }
            }
        }

        /// <summary>
        /// Reverses the attach: removes the skeletal controller, restores weapon, shadow, foot
        /// effect and dash speed, switches off the blend trees and returns the model to its rest
        /// transform. Blend tree and model steps are skipped for models that are not ready.
        /// </summary>
        public void DetachRide()
        {
            UnregisterUpdate();

            this.info.Clear();

            EndRideSetting();

            // Only the main seat owns the mob's blend tree, matching EnableRideAnimPlayableGraph.
            if (this.mainSeat && this.rideMob != null)
            {
                if (this.rideMob.IsModelReady())
                {
                    if (this.rideMob.animPlayableGraph != null)
                    {
                        int id = this.avatar.rideCoordData.rideAnimBlendTreeId;
                        this.rideMob.animPlayableGraph.SetEnabled(id, false);
                    }
                }
            }

            if (this.character.IsModelReady())
            {
                if (this.character.animPlayableGraph != null)
                {
                    RideSeatData seat = GetSeatData();
                    this.character.animPlayableGraph.SetEnabled(seat.animBlendTreeId, false);
                }

                this.character.ResetFace();

                ResetModelTransform();
            }

            // Restores the default so a later mob with no positive threshold does not inherit this
            // mob's range.
            this.blendParamRange = DefaultBlendParamRange;
            this.animEventData = null;
            this.animGroupData = null;
            this.rideMob = null;
        }

        /// <summary>
        /// Adds the trace controller to the character's model only once. needCalc is always set, so
        /// the next SkeletalUpdate recomputes the seat offset, and IsRiding reports false until
        /// then.
        /// </summary>
        private void RegisterUpdate()
        {
            if (this.info.IsEnabled() == false)
            {
                this.info.SetEnabled(true);
                this.character.modelObject.AddSkeletalController(this.info);
            }
            this.info.needCalc = true;
        }

        /// <summary>
        /// Removes the controller only if it is registered, so repeat calls do nothing.
        /// </summary>
        private void UnregisterUpdate()
        {
            if (this.info.IsEnabled())
            {
                this.info.SetEnabled(false);
                this.character.modelObject.RemoveSkeletalController(this.info);
            }
        }

        /// <summary>
        /// Needs rideMob from AttachRide. Resolves the seat bone on the mob's skeleton and stores
        /// it with its inverse pose rotation in the trace data. If the bone transform or the Bone
        /// is not found, it returns without setting the trace data.
        /// </summary>
        public void InitUpdater()
        {
            UnregisterUpdate();

            RideSeatData seat = GetSeatData();

            // モデルの騎乗ボーンアタッチのため、InverseQuaternionも取得しておく
            Quaternion invQuat;
            Transform transform = this.rideMob.modelObject.GetBoneInverseQuaternion(seat.GetBoneName(), out invQuat);
            if (transform == null)
            {
                return;
            }

            Skeleton skel = this.rideMob.modelObject.GetSkeleton();

            Bone bone = skel.GetBone(seat.GetBoneName());
            if (bone == null)
            {
                return;
            }

            this.info.SetSkeleton(skel);
            this.info.attachBone = bone;
            this.info.invPoseRot = invQuat;
            this.info.needCalc = true;

            this.animEventData = null;
            this.animGroupData = null;

            // Animation events are only prepared for the own character, and the event data and
            // animation group are looked up by the same id.
            if (this.character.IsMy)
            {
                if (this.rideMob.animationResource.animEventList != null)
                {
                    // 騎乗待機
                    this.animEventData = this.rideMob.animationResource.animEventList.GetById(10103);
                    this.animGroupData = this.rideMob.animation.SearchAnimationGroup(10103);
                }
            }
        }

        /// <summary>
        /// Stores the flag for BeginRideSetting and, if the avatar has a foot effect, applies the
        /// flag to it at once.
        /// </summary>
        public void SetFootEffectEnabled(bool b)
        {
            this.footEffectEnabled = b;

            if (this.avatar.footEffect != null)
            {
                this.avatar.footEffect.SetFootEffectEnabled(b);
            }
        }

        /// <summary>
        /// Applied when riding becomes active. Hides the weapon and the character's own shadow and
        /// foot effect, and seeds rideSpeed from the current moveElapsedTime. For example,
        /// moveSpeed 6, range 0.3 and elapsed 0.15 give 6 * 0.5 = 3.
        /// </summary>
        private void BeginRideSetting()
        {
            this.character.SetWeaponVisible(false);

            this.character.characterSetting.rideSpeed = this.moveSpeed * Mathf.Clamp01(this.character.moveElapsedTime / this.blendParamRange);

            if (this.character.footEffect != null)
            {
                this.character.footEffect.SetFootEffectEnabled(false);
            }

            if (this.character.shadow != null)
            {
                this.character.shadow.SetVisible(false);
            }

            // Only the own character's avatar foot effect is switched on, following
            // footEffectEnabled.
            if (this.character.IsMy)
            {
                if (!Character.IsNullOrDestroy(this.rideMob))
                {
                    if (this.avatar.footEffect != null)
                    {
                        this.avatar.footEffect.SetFootEffectEnabled(this.footEffectEnabled);
                    }
                }
            }
        }

        /// <summary>
        /// Undoes BeginRideSetting from saved config, not from the values held before riding.
        /// rideSpeed becomes dashSpeed, and the shadow shows only for the Circle shadow type.
        /// </summary>
        private void EndRideSetting()
        {
            this.character.characterSetting.rideSpeed = this.character.characterSetting.dashSpeed;

            this.character.SetWeaponVisible(GlobalData.saveData.configData.IsWeaponAvatarVisible());

            if (this.character.footEffect != null)
            {
                this.character.footEffect.SetFootEffectEnabled(GlobalData.saveData.configData.IsFootEffectEnabled());
            }

            if (this.character.shadow != null)
            {
                this.character.shadow.SetVisible(GlobalData.saveData.configData.GetShadowType() == ShadowType.Circle);
            }

            if (this.character.IsMy)
            {
                if (!Character.IsNullOrDestroy(this.rideMob))
                {
                    if (this.avatar.footEffect != null)
                    {
                        this.avatar.footEffect.SetFootEffectEnabled(false);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the model back at its rest place: raised by both height offsets, the same lift as a
        /// Root control point, and with no rotation.
        /// </summary>
        private void ResetModelTransform()
        {
            if (!this.character.IsModelReady())
            {
                return;
            }

            float offsetY = this.character.modelObject.GetHeightOffset()
                + this.character.modelObject.GetAvatarHeightOffset();

            this.character.modelObject.transform.localPosition = new Vector3(0, offsetY, 0);
            this.character.modelObject.transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// After detaching, the main seat destroys the whole avatar; other seats destroy only its
        /// model.
        /// </summary>
        public void Destroy()
        {
            DetachRide();

            if (this.mainSeat)
            {
                this.avatar.Destroy();
            }
            else
            {
                this.avatar.DestroyModel();
            }

            this.rideMob = null;
            this.enabled = false;
        }

        /// <summary>
        /// Runs each frame and does nothing without a live mob. It first retries the activation
        /// SetEnabled could not finish because a model was not ready, then runs the main or the sub
        /// branch.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (Character.IsNullOrDestroy(this.rideMob))
            {
                return;
            }

            // info is only enabled by RegisterUpdate, so this activates once, when both models are
            // ready.
            if (this.info.IsEnabled() == false && this.enabled &&  this.riding)
            {
                if (this.character.IsModelReady() && this.rideMob.IsModelReady())
                {
                    EnableRideAnimPlayableGraph(true);
                    RegisterUpdate();
                    BeginRideSetting();
                }
            }

            // The main rider moves the mob with itself every frame, riding or not; the avatar and
            // speed are updated only while active.
            if (this.mainRider)
            {
                // 騎乗モブ側(メイン)アップデート

                this.rideMob.Position = this.character.Position;
                this.rideMob.Rotation = this.character.Rotation;
                this.rideMob.modelLifeTime = this.character.modelLifeTime;

                // 騎乗時のみアップデート実施
                if (this.info.IsEnabled() && this.enabled && this.riding)
                {
                    this.avatar.position = this.character.Position;
                    this.avatar.rotation = this.character.Rotation;
                    if (this.leader)
                    {
                        // 手動操縦
                        this.avatar.moveElapsedTime = this.character.moveElapsedTime;
                    }
                    else
                    {
                        // 自動操縦
                        Vector3 moveVec = this.character.GetNextPosition() - this.character.Position;
                        // Only horizontal motion counts. A squared length above 0.0001 (over 0.01
                        // units) gives the full range and hence full moveSpeed, otherwise 0, so
                        // auto-piloted riders either stand or move at top speed.
                        moveVec.y = 0;
                        this.avatar.moveElapsedTime = (moveVec.sqrMagnitude > 0.0001f) ? this.blendParamRange : 0;
                    }
                    this.rideMob.moveElapsedTime = this.avatar.moveElapsedTime;
                    // For example, range 0.3 and elapsed 0.6 clamp to 1, giving moveSpeed itself.
                    this.character.characterSetting.rideSpeed = this.moveSpeed * Mathf.Clamp01(this.avatar.moveElapsedTime / this.blendParamRange);

                    // The mob's graph is updated after its moveElapsedTime has been set.
                    this.rideMob.UpdatePlayableGraph();

                    // 自キャラの騎乗待機 & 移動時のみアニメーションイベント処理を実施
                    if (this.animEventData != null && this.animGroupData != null && this.avatar.moveElapsedTime > 0)
                    {
                        UpdateAnimationEvent(deltaTime);
                    }
                }
            }
            else
            {
                // 騎乗キャラ側(サブ)アップデート

                if (this.info.IsEnabled() && this.enabled &&  this.riding)
                {
                    // The sub rider takes its place and movement time from the avatar, and picks
                    // WalkRide when moving and Ride otherwise.
                    this.character.Position = this.avatar.position;
                    this.character.Rotation = this.avatar.rotation;
                    this.character.moveElapsedTime = this.avatar.moveElapsedTime;

                    bool isWalk = (this.character.moveElapsedTime > 0);

                    CharacterMotionStateType stateType = isWalk ? CharacterMotionStateType.WalkRide : CharacterMotionStateType.Ride;
                    this.character.SetNextMotion(stateType);
                }
            }
        }

        /// <summary>
        /// Fires foot print events whose key time falls in this frame's window on the group's first
        /// clip. The state time is wrapped into one loop and advanced by deltaTime times speed. For
        /// example, length 1.0, time 2.25, delta 0.033 and speed 1 give a window from 0.25 to
        /// 0.283, both ends included.
        /// </summary>
        private void UpdateAnimationEvent(float deltaTime)
        {
            // 足跡
            int id = this.animGroupData.animNameHashes[0];
            AnimationData data = this.rideMob.animation.GetData(id);
            float length = data.state.length;
            float time = data.state.time % length;
            float speed = data.state.speed;
            float d = deltaTime * speed;
            float checkTime = time + d;
            for (int i = 0; i < this.animEventData.keys.Length; ++i)
            {
                AnimationEventKey key = this.animEventData.keys[i];
                if (time <= key.time && key.time <= checkTime)
                {
                    switch (key.eventType)
                    {
                        case AnimationEventType.FootPrint:
                            {
                                // Sound and effect play only when the avatar has a foot effect and
                                // it is switched on.
                                if (this.avatar.footEffect != null)
                                {
                                    if (this.avatar.footEffect.IsFootEffectEnabled())
                                    {
                                        SoundManager.PlayAmbient(MapManager.GetInstance().footAmbientId);
                                        this.avatar.footEffect.PlayFootEffect();
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the seat offset from seat data for the character's gender and control point. With
        /// q = invPoseRot * traceRot and offset = q.Conjugate() * invPoseRot * tracePos,
        /// SkeletalUpdate's bonePos + boneRot * q * offset reduces to bonePos + boneRot *
        /// invPoseRot * tracePos when Conjugate inverts q.
        /// </summary>
        private void CalcTraceOffset()
        {
            // 騎乗者側の情報をもとにトレースオフセットを計算
            RideSeatData seat = GetSeatData();

            GenderType gender = this.character.GetGender();

            Vector3 tracePos = GetControlPosition(seat.GetOffset(gender), seat.controlPoint);
            Quaternion traceRot = Quaternion.Euler(seat.GetRotation(gender));

            // ベースプレイヤキャラにトレースさせる前の位置に直すための逆行列をかけてやる必要がある。
            Quaternion q = this.info.invPoseRot * traceRot;
            Vector3 v = (this.info.invPoseRot * tracePos);
            Vector3 pos = q.Conjugate() * v;

            Transform modelTransform = this.character.modelObject.transform;//character側のTransform

            // The target is the character's model transform, which SkeletalUpdate overwrites.
            this.info.transform = modelTransform;
            this.info.offset = pos;
            this.info.rotation = q;

        }

        /// <summary>
        /// Uses seats[0] for the main seat and seats[1] otherwise, so a sub rider needs coord data
        /// with a second seat.
        /// </summary>
        private RideSeatData GetSeatData()
        {
            return this.avatar.rideCoordData.seats[(this.mainSeat ? 0 : 1)];
        }

        /// <summary>
        /// Root adds both height offsets and Hips only the base offset. For example, offset y 0.2
        /// with offsets 0.9 and 0.1 gives 1.2 for Root and 1.1 for Hips. Other control points leave
        /// the position unchanged.
        /// </summary>
        private Vector3 GetControlPosition(Vector3 position, RideSeatControlPoint controlPoint)
        {
            switch (controlPoint)
            {
                case RideSeatControlPoint.Root:
                    position.y += this.character.modelObject.GetHeightOffset() + this.character.modelObject.GetAvatarHeightOffset();
                    break;
                case RideSeatControlPoint.Hips:
                    position.y += this.character.modelObject.GetHeightOffset();
                    break;
            }
            return position;
        }

        public bool IsRideAttached()
        {
            if (Character.IsNullOrDestroy(this.rideMob))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only with a live mob, the enabled state, the riding flag and a seat offset already
        /// computed by SkeletalUpdate.
        /// </summary>
        public bool IsRiding()
        {
            if (!IsRideAttached())
            {
                return false;
            }

            if (!this.enabled)
            {
                return false;
            }

            // 更新コールバック登録完了まで待つ
            if (this.info.needCalc)
            {
                return false;
            }

            return this.riding;
        }

        /// <summary>
        /// Only stores the flag; SetEnabled or the next Update acts on it.
        /// </summary>
        public void SetRiding(bool b)
        {
            this.riding = b;
        }

        private void EnableRideAnimPlayableGraph(bool b)
        {
            // メイン者のみ二者のアニメーションを有効化する
            // サブは二者の状態を引き渡しているだけなので、設定にさわる必要がない
            if (!Character.IsNullOrDestroy(this.rideMob) && this.mainSeat)
            {
                this.rideMob.SetActive(b);
                if (this.rideMob.animPlayableGraph != null)
                {
                    int id = this.avatar.rideCoordData.rideAnimBlendTreeId;
                    this.rideMob.animPlayableGraph.SetEnabled(id, b);
                }
            }

            // Every rider toggles its own seat blend tree.
            if (this.character.animPlayableGraph != null)
            {
                RideSeatData seat = GetSeatData();
                this.character.animPlayableGraph.SetEnabled(seat.animBlendTreeId, b);
            }
        }

        /// <summary>
        /// Sets the gate and reapplies it, so false turns riding off and true lets it turn on.
        /// </summary>
        public void SetEnableReserve(bool b)
        {
            this.enableReserve = b;
            SetEnabled(b);
        }

        /// <summary>
        /// A request for true is reduced to enableReserve. When enabled and riding with both models
        /// ready, it activates. If a model is not ready, it leaves activation to Update, and if the
        /// mob is gone it does nothing. In every other case it tears down graphs, controller,
        /// transform and settings, even when nothing was active.
        /// </summary>
        public void SetEnabled(bool b)
        {
            if (b)
            {
                b = this.enableReserve;
            }

            this.enabled = b;

            if (this.enabled && this.riding)
            {
                if (Character.IsNullOrDestroy(this.rideMob))
                {
                    return;
                }

                if (this.character.IsModelReady() && this.rideMob.IsModelReady())
                {
                    EnableRideAnimPlayableGraph(true);
                    RegisterUpdate();
                    BeginRideSetting();
                }
            }
            else
            {
                EnableRideAnimPlayableGraph(false);
                UnregisterUpdate();
                ResetModelTransform();
                EndRideSetting();
            }
        }

        public bool IsEnabled()
        {
            return this.enabled;
        }

        /// <summary>
        /// サブ 引き継ぎ情報
        /// </summary>
        private class TraceInfo : SkeletalController
        {
            public Transform transform;
            public Vector3 offset;
            public Quaternion rotation;
            public Bone attachBone;
            public Quaternion invPoseRot;
            /// <summary>
            /// Set by Clear, RegisterUpdate and InitUpdater; cleared only in SkeletalUpdate, just
            /// before CalcTraceOffset.
            /// </summary>
            public bool needCalc;
            private CharacterRideController controller;

            public TraceInfo(CharacterRideController inController)
            {
                this.controller = inController;
            }

            /// <summary>
            /// Only disables itself; callers run UnregisterUpdate first so it is also removed from
            /// the model.
            /// </summary>
            public void Clear()
            {
                this.transform = null;
                this.offset = Vector3.zero;
                this.rotation = Quaternion.identity;
                this.attachBone = null;
                this.invPoseRot = Quaternion.identity;
                this.needCalc = true;
                SetEnabled(false);
            }

            /// <summary>
            /// Walks up the parents, composing each local transform as pos = parentRot * pos +
            /// parentPos and rot = parentRot * rot. The result is the bone's pose in the space
            /// above the skeleton's topmost bone.
            /// </summary>
            private void CalcSkeleton(out Vector3 bonePos, out Quaternion boneRot)
            {
                GetTransformFromBone(this.attachBone, out bonePos, out boneRot);

                for (Bone parent = this.attachBone.GetParent(); parent != null; parent = parent.GetParent())
                {
                    Vector3 parentPos;
                    Quaternion parentRot;
                    GetTransformFromBone(parent, out parentPos, out parentRot);

                    bonePos = parentRot * bonePos + parentPos;
                    boneRot = parentRot * boneRot;
                }
            }

            /// <summary>
            /// Returns a bone's local transform with translation retargeting applied; the rotation
            /// is used as is.
            /// </summary>
            private void GetTransformFromBone(Bone bone, out Vector3 bonePos, out Quaternion boneRot)
            {
                Transform transform = bone.GetTransform();
                boneRot = transform.localRotation;
                Vector3 localPosition = transform.localPosition;
                Bone.Flag translationRetargetMode = bone.GetTranslationRetargetMode();
                // Skeleton mode applies the animation's offset from the source rest position to
                // this bone's rest position. For example, rest y 1.0, source rest 0.8 and local
                // 0.9 give 1.1.
                if (translationRetargetMode == Bone.Flag.TranslationRetargetSkeleton)
                {
                    Vector3 posePosition = bone.GetPosePosition();
                    if (localPosition != posePosition)
                    {
                        Vector3 posePosition2 = bone.GetRetargetSourceBone().GetPosePosition();
                        localPosition = posePosition + (localPosition - posePosition2);
                    }
                }
                else if (translationRetargetMode == Bone.Flag.TranslationRetargetAnimationScale)
                {
                    // Scale mode scales each axis by own rest over source rest where they differ.
                    // For example, 1.0 over 0.8 turns local y 0.9 into 1.125.
                    Vector3 posePosition3 = bone.GetRetargetSourceBone().GetPosePosition();
                    Vector3 posePosition4 = bone.GetPosePosition();
                    if (posePosition4.x != posePosition3.x)
                    {
                        localPosition.x *= posePosition4.x / posePosition3.x;
                    }
                    if (posePosition4.y != posePosition3.y)
                    {
                        localPosition.y *= posePosition4.y / posePosition3.y;
                    }
                    if (posePosition4.z != posePosition3.z)
                    {
                        localPosition.z *= posePosition4.z / posePosition3.z;
                    }
                }
                bonePos = localPosition;
            }

            /// <summary>
            /// Skips while the character's model is inactive, which also delays clearing needCalc.
            /// The offset is computed once per registration. The model is then written on every
            /// update while the mob model is ready and a bone was found.
            /// </summary>
            public override void SkeletalUpdate()
            {
                if (this.controller.character.IsActiveModel() == false)
                {
                    return;
                }

                if (this.needCalc)
                {
                    this.needCalc = false;
                    this.controller.CalcTraceOffset();
                }

                if (!Character.IsNullOrDestroy(this.controller.rideMob))
                {
                    if (this.controller.rideMob.IsModelReady() && this.attachBone != null)
                    {
                        Vector3 bonePos;
                        Quaternion boneRot;
                        CalcSkeleton(out bonePos, out boneRot);

                        Quaternion toqQ = boneRot * this.rotation;
                        this.transform.localRotation = toqQ;
                        this.transform.localPosition = bonePos + (toqQ * this.offset);
                    }
                }
            }
        }
    }
}
