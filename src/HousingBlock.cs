using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A placed piece of a room: its object, its cell (gridPos, the corner of its shape), its
	/// turn in quarter turns (rotY), a fine adjustment, and whether others may be stacked on it
	/// (fallOffFlag). Its model is made from the room's block resources once they have loaded
	/// (StartInstantiate, then Update until isLoading is false; a blank object without art).
	/// In Edit mode it is a piece being laid out, in Visit mode part of the room. A portal block
	/// carries the warp trigger to the next room; gimmicks hang their character on it.
	/// </summary>
	public class HousingBlock
	{
		public enum GameMode
		{
			Edit,
			Visit,
		}

		public int objectId;
		public HousingGridPosition gridPos = new HousingGridPosition();
		public int rotY;
		public bool fallOffFlag;
		public GameMode mode;

		//! 微調整(1/100セル)
		public int adjustX;
		public int adjustY;
		public int adjustZ;

		public GameObject model;

		HousingBlockResources _resources;
		HousingObjectData _objectData;
		int _random;
		Vector3 _gridWorldPosition;
		HousingGridPosition _roomGridPos;
		bool _instantiating;
		Character _character;
		HousingWarpTrigger _warpTrigger;
		FieldMain _warpField;
		IEffect _warpEffect;

		public HousingBlock(HousingBlockResources resources, int objectId, HousingObjectData objectData, int random, Vector3 gridWorldPosition, HousingGridPosition roomGridPos, GameMode mode)
		{
			_resources = resources;
			this.objectId = objectId;
			_objectData = objectData;
			_random = random;
			_gridWorldPosition = gridWorldPosition;
			_roomGridPos = roomGridPos;
			this.mode = mode;
		}

		public bool isLoading
		{
			get { return _instantiating; }
		}

		public void SetGridPosition(HousingGridPosition pos)
		{
			gridPos = new HousingGridPosition(pos.X, pos.Y, pos.Z);
			Place();
		}

		/// <summary>
		/// Quarter turns, 0 to 3.
		/// </summary>
		public void SetRotation(int rotY)
		{
			this.rotY = rotY & 3;
			Place();
		}

		public void SetAdjustValue(int x, int y, int z)
		{
			adjustX = x;
			adjustY = y;
			adjustZ = z;
			Place();
		}

		public void SetFallOfFlag(bool flag)
		{
			fallOffFlag = flag;
		}

		public void SetMode(GameMode mode)
		{
			this.mode = mode;
		}

		public void StartInstantiate()
		{
			_instantiating = true;
		}

		/// <summary>
		/// Makes the model once its resource has loaded.
		/// </summary>
		public void Update()
		{
			if (!_instantiating || !_resources.IsLoaded(objectId))
			{
				return;
			}
			GameObject prefab = _resources.GetPrefab(objectId);
			model = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject("housing_block_" + objectId);
			_instantiating = false;
			Place();
		}

		/// <summary>
		/// The shape as turned: a quarter or three-quarter turn swaps its width and depth.
		/// </summary>
		public HousingObjectShapeData CalcRotateShape()
		{
			HousingObjectShapeData shape = _objectData.shapeData;
			HousingObjectShapeData rotated = new HousingObjectShapeData();
			bool swap = (rotY & 1) != 0;
			rotated.maxPosX = swap ? shape.maxPosZ : shape.maxPosX;
			rotated.maxPosY = shape.maxPosY;
			rotated.maxPosZ = swap ? shape.maxPosX : shape.maxPosZ;
			return rotated;
		}

		/// <summary>
		/// The world place of the middle of the block's floor, with its adjustment.
		/// </summary>
		public Vector3 CalcActivatedWorldPosition()
		{
			HousingObjectShapeData shape = CalcRotateShape();
			Vector3 adjust = new Vector3(adjustX, adjustY, adjustZ) * (HousingUtility.CELL_SIZE / 100f);
			return _gridWorldPosition +
				HousingUtility.CalcPlace(gridPos, _roomGridPos.X, _roomGridPos.Y, _roomGridPos.Z) +
				HousingUtility.CalcShapeOffsetPosition(shape.maxPosX, shape.maxPosY, shape.maxPosZ) +
				adjust;
		}

		/// <summary>
		/// Hangs a gimmick's character on the block; it goes with the block.
		/// </summary>
		public void AttachCharacter(Character character)
		{
			_character = character;
		}

		/// <summary>
		/// Makes the block a portal: a warp trigger in front of it that takes the player to room
		/// roomId (of characterId's house) by portal direction, and the warp effect on it.
		/// </summary>
		public void CreateWarpPortal(FieldMain fieldMain, IResource warpEffectResource, int characterId, int roomId, int direction)
		{
			DestroyWarpPortal();
			float rotationY = rotY * 90f;
			_warpField = fieldMain;
			_warpTrigger = new HousingWarpTrigger(fieldMain, CalcActivatedWorldPosition(), rotationY);
			_warpTrigger.SetTriggerId(objectId);
			_warpTrigger.SetWarpRoomId(characterId, roomId, direction);
			fieldMain.fieldContext.triggerManager.Add(_warpTrigger);
			_warpEffect = EffectManager.CreateEffect(warpEffectResource != null ? warpEffectResource.GetResource() : null);
			_warpEffect.transform.position = CalcActivatedWorldPosition();
		}

		public void Destroy()
		{
			DestroyWarpPortal();
			if (model != null)
			{
				Object.Destroy(model);
				model = null;
			}
			_character = null;
			_instantiating = false;
		}

		void DestroyWarpPortal()
		{
			if (_warpTrigger != null)
			{
				_warpField.fieldContext.triggerManager.RemoveByIdWithType(_warpTrigger.GetTriggerId(), MapTriggerType.HousingWarp);
				_warpTrigger = null;
			}
			if (_warpEffect != null)
			{
				EffectManager.DestroyEffect(_warpEffect);
				_warpEffect = null;
			}
		}

		void Place()
		{
			if (model == null)
			{
				return;
			}
			model.transform.position = CalcActivatedWorldPosition();
			model.transform.rotation = Quaternion.AngleAxis(rotY * 90f, Vector3.up);
		}
	}
}
