using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A character on the field. Its place and facing are those of selfTransform, its own
	/// GameObject; the model (modelObject) is put under it when loaded and is null until then.
	/// </summary>
	public partial class Character
	{
		public Transform selfTransform;

		public ModelObject modelObject;

		/// <summary>
		/// The id the server knows the character by; a user's is its character id.
		/// </summary>
		public int NetworkId;

		/// <summary>
		/// IsMy: played on this device. IsLeader: the player's own leader. IsPartner: the leader's
		/// partner that follows it.
		/// </summary>
		public bool IsMy;
		public bool IsLeader;
		public bool IsPartner;

		/// <summary>
		/// True for a character that is gone: none, or its object destroyed.
		/// </summary>
		public static bool IsNullOrDestroy(Character character)
		{
			return character == null || character.selfTransform == null;
		}

		public Character(string name)
		{
			selfTransform = new GameObject(name).transform;
		}

		public Vector3 Position
		{
			get { return selfTransform.position; }
			set { selfTransform.position = value; }
		}

		public Quaternion Rotation
		{
			get { return selfTransform.rotation; }
			set { selfTransform.rotation = value; }
		}

		/// <summary>
		/// The action event the character was handed by a trigger, and the field it runs on; null
		/// until a trigger sets them.
		/// </summary>
		public MapActionEventData characterActionEventData;
		public FieldMain characterActionEventField;

		public void SetCharacterActionEvent(MapActionEventData data, FieldMain field)
		{
			characterActionEventData = data;
			characterActionEventField = field;
		}

		/// <summary>
		/// The character's shadow while the shadow manager keeps one for it, else null.
		/// </summary>
		public CharacterShadow shadow;

		/// <summary>
		/// The normal of the ground under the character; up on flat ground.
		/// </summary>
		public Vector3 groundNormal = Vector3.up;
	
		// ---- movement (world) ----

		//! 歩き/走りの速さ(m/秒)
		public const float WalkSpeed = 2.0f;
		public const float RunSpeed = 6.0f;

		//! 目標位置に着いたとみなす距離
		public const float ArrivedLength = 0.1f;

		//! 体の半径 (スケール1のとき)
		public float bodySize = 0.3f;

		//! オートラン中か
		public bool isAutoRun;

		/// <summary>
		/// What moves this character each frame (input, trace), or null; dropped when its Update
		/// returns false.
		/// </summary>
		public MoveDecisionBase moveDecision;

		CharacterMotionStateType _motionState = CharacterMotionStateType.Idle;
		CharacterMotionStateType _nextMotion = CharacterMotionStateType.None;
		Vector3 _nextPosition;
		Quaternion _nextRotation = Quaternion.identity;
		bool _hasNextPosition;
		bool _hasNextRotation;

		public CharacterMotionStateType GetMotionState()
		{
			return _motionState;
		}

		/// <summary>
		/// The motion taken on the next UpdateMove; None leaves the present one.
		/// </summary>
		public void SetNextMotion(CharacterMotionStateType motion)
		{
			if (motion != CharacterMotionStateType.None)
			{
				_nextMotion = motion;
			}
		}

		/// <summary>
		/// The place the character walks or runs to, at the speed of its motion.
		/// </summary>
		public void SetNextPosition(Vector3 position)
		{
			_nextPosition = position;
			_hasNextPosition = true;
		}

		public void SetNextRotation(Quaternion rotation)
		{
			_nextRotation = rotation;
			_hasNextRotation = true;
		}

		public void InputNextStatus(Vector3 position, Quaternion rotation)
		{
			SetNextPosition(position);
			SetNextRotation(rotation);
		}

		/// <summary>
		/// True when no next place is set or the character stands on it (ground distance).
		/// </summary>
		public bool IsArrivedNextPosition()
		{
			if (!_hasNextPosition)
			{
				return true;
			}
			Vector3 diff = _nextPosition - Position;
			diff.y = 0f;
			return diff.magnitude <= ArrivedLength;
		}

		public float GetBodySizeAtScale()
		{
			return bodySize * selfTransform.localScale.x;
		}

		/// <summary>
		/// One frame of movement: runs moveDecision, takes the asked motion, turns to the next
		/// rotation and steps toward the next place at the motion's speed. A walk or run that
		/// has arrived turns to Idle.
		/// </summary>
		public void UpdateMove(float deltaTime)
		{
			if (moveDecision != null && !moveDecision.Update())
			{
				moveDecision.Finalization();
				moveDecision = null;
			}
			if (_nextMotion != CharacterMotionStateType.None)
			{
				_motionState = _nextMotion;
				_nextMotion = CharacterMotionStateType.None;
			}
			if (_hasNextRotation)
			{
				Rotation = _nextRotation;
				_hasNextRotation = false;
			}
			float speed = 0f;
			if (_motionState == CharacterMotionStateType.Walk)
			{
				speed = WalkSpeed;
			}
			else if (_motionState == CharacterMotionStateType.Run)
			{
				speed = RunSpeed;
			}
			if (_hasNextPosition && speed > 0f)
			{
				Vector3 target = _nextPosition;
				target.y = Position.y;
				Position = Vector3.MoveTowards(Position, target, speed * deltaTime);
			}
			if (IsArrivedNextPosition() && (_motionState == CharacterMotionStateType.Walk || _motionState == CharacterMotionStateType.Run))
			{
				_hasNextPosition = false;
				_motionState = CharacterMotionStateType.Idle;
			}
		}
	
		// ---- model and battle (world) ----

		/// <summary>
		/// True once the model is loaded and put under the character.
		/// </summary>
		public bool IsModelReady()
		{
			return modelObject != null;
		}

		public Vector3 GetPosition()
		{
			return Position;
		}

		/// <summary>
		/// What the character does in battle: the one it looks at.
		/// </summary>
		public CharacterBattleContext battleContext = new CharacterBattleContext();

		/// <summary>
		/// The script an NPC runs when talked to or approached (0: none).
		/// </summary>
		public int scriptId;
	}

	// title: presence (ServerFollowCharacterBrain, UIFieldTargetMenu).
	public partial class Character
	{
		//! 追従先キャラクタのネットワークID (EntrantCharacter.parentObjectId); 0: none.
		public int parentCharacterId;
	}

	// models: the look and the model (CharacterLoaderUtil, the Load*Command classes).
	public partial class Character
	{
		//! 見た目 (NPC / coordinate avatar data); null until the character is given one
		public ICharacterAvatarData avatarData;

		//! ギミックモデルのモーションのパス (LoadModelCategoryCommand)
		public string motionPath = string.Empty;

		/// <summary>
		/// Takes the loaded model as the character's own.
		/// </summary>
		public void InitModel(ModelObject model)
		{
			modelObject = model;
			Animation anim = model.GetComponent<Animation>();
			if (anim == null) {
				anim = model.gameObject.AddComponent<Animation>();
			}
			animation = new AnimationSystem(anim);
		}

		/// <summary>
		/// A gimmick's model (a chest, a door ...) is the character's model like an actor's.
		/// </summary>
		public void InitGimmickModel(ModelObject model)
		{
			modelObject = model;
		}

		// ---- motions and the ride (CharacterRideController, the ride load commands) ----

		//! モーション (null until the model is given)
		public AnimationSystem animation;
		public AnimationResource animationResource = new AnimationResource();
		public AnimationPlayableGraph animPlayableGraph;
		public CharacterSetting characterSetting = new CharacterSetting();
		public CharacterFootEffect footEffect;
		//! 移動し続けている時間 (the move blend's parameter)
		public float moveElapsedTime;
		//! モデルが出てからの時間
		public float modelLifeTime;
		public bool isActive = true;
		//! false: the model is driven by another (a mount moved by its riders)
		public bool useModelObject = true;
		private bool _gravityFlag = true;
		private bool _yAxisMoveFlag;
		private CharacterRideController _rideController;

		public CharacterRideController rideController
		{
			get
			{
				if (_rideController == null) {
					_rideController = new CharacterRideController(this);
				}
				return _rideController;
			}
		}

		public Vector3 GetNextPosition()
		{
			return _nextPosition;
		}

		public void SetActive(bool active)
		{
			isActive = active;
			if (modelObject != null) {
				modelObject.gameObject.SetActive(active);
			}
		}

		public bool IsActiveModel()
		{
			return isActive && IsModelReady();
		}

		public void SetGravityFlag(bool b)
		{
			_gravityFlag = b;
		}

		public bool GetGravityFlag()
		{
			return _gravityFlag;
		}

		public void SetYAxisMoveFlag(bool b)
		{
			_yAxisMoveFlag = b;
		}

		public bool GetYAxisMoveFlag()
		{
			return _yAxisMoveFlag;
		}

		public void SetWeaponVisible(bool visible)
		{
			if (modelObject == null) {
				return;
			}
			for (int i = 0; i < 2; i++) {
				ModelObject weapon = modelObject.GetWeapon(i).model;
				if (weapon != null) {
					weapon.gameObject.SetActive(visible);
				}
			}
		}

		public void ResetFace()
		{
			if (modelObject != null && modelObject.humanFacialAnimation != null) {
				modelObject.humanFacialAnimation.ResetFace();
			}
		}

		public bool IsRideAttached()
		{
			return _rideController != null && _rideController.IsRideAttached();
		}

		public void ApplyAnimPlayableList(AnimationPlayableList animPlayableList)
		{
			if (animPlayableGraph != null) {
				animPlayableGraph.Destroy();
			}
			animPlayableGraph = new AnimationPlayableGraph();
			animPlayableGraph.Create(animPlayableList, animation);
		}

		public void ApplyPetCommonMotion()
		{
			animationResource.ApplyPetCommonMotion(animation);
		}

		/// <summary>
		/// The move blend follows how long the character has been moving.
		/// </summary>
		public void UpdatePlayableGraph()
		{
			if (animPlayableGraph != null) {
				animPlayableGraph.SetBlendParam(AnimationBlendParameterType.MoveElapsedTime, moveElapsedTime);
				animPlayableGraph.Update();
			}
		}

		public GenderType GetGender()
		{
			return avatarData != null ? avatarData.GetGender() : GenderType.Male;
		}
	
	}
	// ---- world helper: housing gimmicks and talk ----
	public partial class Character
	{
		//! フィールドに立っているキャラクターか (メニューの見本でない)
		public bool isField;

		//! 話しかけられるか
		public bool talkEnabled;

		//! 名前を頭上に出すか (メニューの見本は出さない)
		public bool displayNameVisible = true;

		//! ハウジングギミックのデータ (ギミックでなければnull)
		public MapGimmickData housingGimmickData;

		public void SetField()
		{
			isField = true;
		}

		/// <summary>
		/// Whether the player can act on the character now: it is on the map.
		/// </summary>
		public bool CanActivate()
		{
			return !IsNullOrDestroy(this);
		}
	}

	// status: what the status menu sets on the characters it shows.
	public partial class Character
	{
		public int maxHitPoint;
		public int hitPoint;
		//! 武器モーションのカテゴリ (GlobalData.GetWeaponMotionCategory).
		public int weaponMotionCategoryType;

		private float _scale = 1f;
		private bool _headVisible = true;
		private bool _visibleMotionWeapon = true;
		private bool _visibleMotionAccessory = true;
		private bool _visibleMotionHead = true;

		//! HPは0から最大までに収める.
		public void SetHitPoint(int value)
		{
			hitPoint = Mathf.Clamp(value, 0, maxHitPoint);
		}

		public void SetScale(float scale)
		{
			_scale = scale;
			if (selfTransform != null)
			{
				selfTransform.localScale = new Vector3(scale, scale, scale);
			}
		}

		public float GetScale()
		{
			return _scale;
		}

		public void SetHeadVisible(bool visible)
		{
			_headVisible = visible;
		}

		public bool IsHeadVisible()
		{
			return _headVisible;
		}

		public void SetVisibleMotionWeapon(bool visible) { _visibleMotionWeapon = visible; }
		public void SetVisibleMotionAccessory(bool visible) { _visibleMotionAccessory = visible; }
		public void SetVisibleMotionHead(bool visible) { _visibleMotionHead = visible; }
		public bool IsVisibleMotionHead() { return _visibleMotionHead; }

		//! 設定から: only "never" hides the part during motions.
		public void SetVisibleMotionWeaponByConfig(VisibleMotionType type) { _visibleMotionWeapon = type != VisibleMotionType.Invisible; }
		public void SetVisibleMotionAccessoryByConfig(VisibleMotionType type) { _visibleMotionAccessory = type != VisibleMotionType.Invisible; }
		public void SetVisibleMotionHeadByConfig(VisibleMotionType type) { _visibleMotionHead = type != VisibleMotionType.Invisible; }

		//! 戦闘モーションを捨てる (次の戦闘で武器に合うものを読み直す).
		public void DestroyBattleMotion()
		{
			weaponMotionCategoryType = -1;
		}
	}

	// field: what the target menu asks of a character (UIFieldTargetMenu).
	public partial class Character
	{
		//! 他のプレイヤー / 敵 / ペット / NPC / サーバーが動かすプレイヤー型NPC (入場したときに決まる)
		public bool IsUser;
		public bool IsEnemy;
		public bool IsPet;
		public bool IsNonPlayer;
		public bool isNpcPc;
		//! パーティで自分に付いて歩くキャラクタ
		public bool IsFollowingCharacter;
		public int level;

		//! 話しかける前に読む言葉の表 (無ければnull). 表は作られたときに読み終わる.
		public Message message;

		//! ハウジングギミック
		public bool IsGimmick
		{
			get { return housingGimmickData != null; }
		}

		//! 目標メニューと頭上に出す名前 (作られたときの名前)
		public string GetDisplayName()
		{
			return selfTransform.gameObject.name;
		}

		public Vector3 GetTransformForward()
		{
			return selfTransform.forward;
		}

		//! 何かに動かされている最中 (移動の判断が付いている)
		public bool IsBusy()
		{
			return moveDecision != null;
		}

		public bool HasMessage()
		{
			return message != null;
		}

		public bool IsMessageReady()
		{
			return message != null;
		}
	}

	// models: emotions (EmotionController, PvPManager).
	public partial class Character
	{
		//! アクションイベント中 (the action event's emotion runs while it is set)
		public bool isActionEvent;

		//! 再生中のエモーションのアニメーショングループ (null: none) and when it ends (Time.time)
		private AnimationGroupData _emotionGroup;
		private float _emotionEndTime;

		//! モデルとモーションが揃っている
		public bool IsModelAndMotionReady()
		{
			return IsModelReady() && animation != null;
		}

		public bool IsMotionState(CharacterMotionStateType type)
		{
			return GetMotionState() == type;
		}

		public float GetRotationY()
		{
			return Rotation.eulerAngles.y;
		}

		//! 表示されている (the model is there and shown)
		public bool IsVisible()
		{
			return modelObject != null && modelObject.gameObject.activeSelf;
		}

		/// <summary>
		/// Plays the emotion's animation group; false when the model or its motions are not
		/// there, or the group is not among them. It lasts the length of its motion (a looping
		/// one until the character moves).
		/// </summary>
		public bool PlayEmotion(int animGroupId)
		{
			if (!IsModelAndMotionReady())
			{
				return false;
			}
			AnimationGroupData group = animation.SearchAnimationGroup(animGroupId);
			if (group == null || !animation.PlayGroup(animGroupId))
			{
				return false;
			}
			AnimationData data = animation.GetData(group.GetHash(0));
			_emotionGroup = group;
			_emotionEndTime = Time.time + data.state.length;
			return true;
		}

		/// <summary>
		/// The action event's motion (its start, loop or end group); the event, not the motion's
		/// length, says how long it lasts.
		/// </summary>
		public void PlayActionEventEmotion(int animGroupId)
		{
			if (IsModelAndMotionReady())
			{
				animation.PlayGroup(animGroupId);
			}
		}

		/// <summary>
		/// True while an emotion plays: until its motion has run its length (a looping one on),
		/// and only while the character stands; walking or running ends it.
		/// </summary>
		public bool IsEmotion()
		{
			if (_emotionGroup == null)
			{
				return false;
			}
			if (!IsMotionState(CharacterMotionStateType.Idle) || (!_emotionGroup.isLoop && Time.time >= _emotionEndTime))
			{
				_emotionGroup = null;
				return false;
			}
			return true;
		}
	}
}
