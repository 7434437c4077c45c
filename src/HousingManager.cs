/*
 * Runs the client side of housing rooms: it tracks whether housing is active and in visit or edit
 * mode, collects a room from one base packet plus a counted series of divided block packets, and
 * then builds it. The expected order is OnRecvEnterRoomEvent, OnRecvHousingRoomDividedTransEvent
 * until the count reaches zero, then CanApply, StartApply and Apply, then LoadUpdate each frame
 * until IsReady is true. Apply appends generated portal blocks to the merged list, builds the room
 * shell and blocks, finds the entry position and clears the merge data. EndHousing tears down the
 * room, the block resources and all state.
 */
namespace Briletro {
	using UnityEngine;
	using System.Collections.Generic;

	// 管理クラス
	public class HousingManager {
		/// <summary>
		/// The mode is stored apart from isActive, and the Is*Mode queries need both.
		/// StartHousingVisit and StartHousingEdit set only the mode, while StartHousingLogin and a
		/// successful entry result set isActive.
		/// </summary>
		private enum HousingMode {
			None,	// どれでもない
			Visit,	// 部屋を訪問している
			Edit,	// 自分の部屋を編集している
		}

		/// <summary>
		/// 動作中モード
		/// </summary>
		HousingMode mode;
        /// <summary>
        /// 起動中か
        /// </summary>
        bool isActive;
		/// <summary>
		/// 部屋を持っているキャラクター
		/// </summary>
		int ownerCharacterId;
		/// <summary>
		/// 現在の部屋
		/// </summary>
		HousingData housingData;
		/// <summary>
		/// マージ中のハウジングデータ(主にベース)
		/// </summary>
		EnterRoomEvent mergeHousingDataBase;
		/// <summary>
		///  マージ中のハウジングデータ(主にブロック)
		/// </summary>
		List<HousingEditObjectParameter> mergeHousingDataList;
		/// <summary>
		/// 分割データのパケットが残っている数
		/// </summary>
		int remainedDividedPacketCount;
		/// <summary>
		/// 反映準備が完了している
		/// </summary>
		bool isPreApplied;

        /// <summary>
        /// 解放しているリスト
        /// </summary>
        List<int> listUnlocked;

        /// <summary>
        /// ロード中か
        /// </summary>
        bool isReady;

		/// <summary>
		/// 入室時のキャラクターの座標
		/// </summary>
		Vector3 enterRoomPosition;

		/// <summary>
		/// 入室時のキャラクターの方向
		/// </summary>
		float enterRoomRotationY;

		/// <summary>
		/// Only the unlocked list is allocated here. housingData and the merge data stay null until
		/// a room packet arrives and Apply runs.
		/// </summary>
		public HousingManager() {
            listUnlocked = new List<int>();
		}

		/// <summary>
		/// ハウジングシステム動作中か
		/// </summary>
		/// <returns>動作中ならtrue</returns>
		public bool IsActive() {
            return isActive;
		}

		/// <summary>
		/// 訪問モードか
		/// </summary>
		public bool IsVisitMode() {
			return (this.IsActive() && this.mode == HousingMode.Visit);
		}

		/// <summary>
		/// 自室の編集モードか
		/// </summary>
		public bool IsEditMode() {
			return (this.IsActive() && this.mode == HousingMode.Edit);
		}

		/// <summary>
		/// 現在マップが指定したハウジングマップか
		/// </summary>
		/// <param name="mapId">比較するマップID</param>
		/// <returns></returns>
		public bool IsActiveHousingMap(int mapId) {
			// True only while active and the given id equals 64. The id is not compared with any
			// stored map.
			return (this.IsActive() && mapId == 64);
		}

		/// <summary>
		/// 指定したマップがハウジングマップか
		/// </summary>
		/// <param name="mapId"></param>
		/// <returns></returns>
		public bool IsHousingMap(int mapId) {
			// Map 64 is the housing map, whether or not housing is running.
			return (mapId == 64);
		}

		/// <summary>
		/// ルーム移動が可能か
		/// </summary>
		/// <returns></returns>
		public bool CanChangeRoom() {
			// 実行中
			if(this.IsActive()) {
				// While active a room change is always allowed. When inactive, a mode left by
				// StartHousingVisit or StartHousingEdit still allows it, until EndHousing resets
				// the mode to None.
				return true;
			}

			// 通常フィールド
			return (this.mode != HousingMode.None);
		}

		/// <summary>
		/// 訪問を開始します
		/// 別の機能を動作させている場合は失敗します
		/// </summary>
		/// <param name="characterId">部屋主</param>
		/// <returns>成功ならtrue</returns>
		public bool StartHousingVisit(int characterId) {
			// 編集中
			if(this.IsEditMode()) {
				// A visit is refused only while actively editing. A visit request during an active
				// visit restarts it and clears the merge data.
				return false;
			}

			// 開始(ハウジングモード開始するだけ)
			this.StartHousing(characterId);

			// 訪問モード
			this.mode = HousingMode.Visit;
			return true;
		}

		/// <summary>
		/// 編集を開始します
		/// 別の機能を動作させている場合は失敗します
		/// </summary>
		/// <param name="characterId">編集を開始するキャラクターID(部屋主)</param>
		/// <returns>成功ならtrue</returns>
		public bool StartHousingEdit(int characterId) {
			// 別の機能を動作させている場合は失敗
			if(this.IsActive()) {
				// Unlike a visit, editing refuses to start whenever housing is active, whatever
				// the mode.
				return false;
			}

			// 開始
			this.StartHousing(characterId);

			// 編集モード
			this.mode = HousingMode.Edit;
			return true;
		}

		/// <summary>
		/// Sets the owner, visit mode and isActive in one step. Unlike StartHousing, it does not
		/// call ClearMergeData, so room packets already received stay in place.
		/// </summary>
		public bool StartHousingLogin(int characterId) {
			// 別の機能を動作させている場合は失敗
			if(this.IsActive()) {
				return false;
			}

			this.ownerCharacterId = characterId;
            this.isReady = false;

			// 開始
			this.mode = HousingMode.Visit;
			this.isActive = true;

			return true;
		}

		/// <summary>
		/// ハウジング機能を開始します
		/// </summary>
		/// <param name="characterId"></param>
		private void StartHousing(int characterId) {
			this.ownerCharacterId = characterId;

			// Dropping any half-received room lets the next EnterRoomEvent be accepted, because
			// OnRecvEnterRoomEvent ignores packets while a base packet is held.
			this.ClearMergeData();

            // Stays false until LoadUpdate finds every loader finished.
            this.isReady = false;
        }

		/// <summary>
		/// ハウジングを終了します
		/// </summary>
		public void EndHousing() {
			// Room objects, blocks and resources exist only after Apply has created housingData,
			// so teardown is skipped before the first Apply.
			if(this.housingData != null) {
				// 部屋破棄
				this.DestroyRoom(true);
				// ブロックリソース破棄
				if(this.housingData.blockResources != null) {
					this.housingData.blockResources.Destroy();
					this.housingData.blockResources = null;
				}
				// データ破棄
				this.housingData = null;
			}

			// Owner, merge data, ready flag, mode and isActive are all reset, so every mode query
			// and CanChangeRoom return false afterwards.
			this.ownerCharacterId = 0;
            
            this.ClearMergeData();

            this.isReady = false;

			this.mode = HousingMode.None;
            this.isActive = false;
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public void Destroy() {
			this.EndHousing();
		}

		/// <summary>
		/// ルームを作成
		/// </summary>
		/// <param name="masterDatas">参照マスターデータ</param>
		private void CreateRoom(MasterDatas masterDatas) {
			// 移動できるルームを適用
			this.housingData.nextRoomIds = this.mergeHousingDataBase.NextRooms;
            // ルームID設定
            this.housingData.roomId = new HousingRoomId();
            this.housingData.roomId.floorId = this.mergeHousingDataBase.RoomData.FloorTypeId;
            this.housingData.roomId.wallId = this.mergeHousingDataBase.RoomData.WallTypeId;
            this.housingData.roomId.ceilingId = this.mergeHousingDataBase.RoomData.CeilingTypeId;
            this.housingData.roomId.landscapeId = this.mergeHousingDataBase.RoomData.LandscapeTypeId;
            // ルームの各値設定
            this.housingData.ownerCharacterId = this.ownerCharacterId;
            this.housingData.currentRoomId = this.mergeHousingDataBase.RoomData.RoomId;
			// The room grade from the packet becomes the size flag that later sizes the grids used
			// for blocks, portals, action checks and the entry position.
			this.housingData.roomSize = HousingUtility.HousingRoomGradeToSizeFlag(this.mergeHousingDataBase.RoomData.RoomGrade);
            this.housingData.unlockRoomSize = this.mergeHousingDataBase.RoomData.UnlockRoomSizeFlag;
            this.housingData.enterFlag = this.mergeHousingDataBase.RoomData.EnterFlag;
            this.housingData.bgmId = this.mergeHousingDataBase.RoomData.BgmId;
            this.housingData.roomName = this.mergeHousingDataBase.RoomData.RoomName;
			this.housingData.floor = this.mergeHousingDataBase.RoomData.Floor;
			this.housingData.number = this.mergeHousingDataBase.RoomData.Number;
			this.housingData.isEntrance = this.mergeHousingDataBase.RoomData.EntranceRoom;
            this.housingData.roomPoint = this.mergeHousingDataBase.RoomData.RoomPoint;
            this.housingData.enterFlag = this.mergeHousingDataBase.RoomData.EnterFlag;

			// 部屋管理モデル生成
			if(this.housingData.roomController == null) {
				// The controller is created with the size only when missing. After a same-size
				// room change DestroyRoom keeps it, and ChangeAll then swaps its floor, wall,
				// ceiling and landscape models.
				this.housingData.roomController = new HousingRoom(this.housingData.roomSize);
			}
			this.housingData.roomController.ChangeAll(this.housingData.roomId, masterDatas);

			// 部屋のオブジェクトがそろっている状態に設定
			// 編集中か
			if(this.IsEditMode()) {
				// Anything other than active edit mode, including an inactive state, uses
				// walk-through.
				this.housingData.roomController.OnChangeEdit();
			}
			// 移動だけか
			else {
				this.housingData.roomController.OnChangeWalkThrough();
			}
		}

		/// <summary>
		/// ルームを削除
		/// </summary>
		/// <param name="isRoomSizeChanged">部屋の大きさが変更になったか</param>
		private void DestroyRoom(bool isRoomSizeChanged) {
			// ブロック削除
			if(this.housingData.instancedBlockList != null) {
				// Each block is destroyed and the list emptied but kept. CreateBlock later
				// replaces it with a new list.
				int n = this.housingData.instancedBlockList.Count;
				for(int i = 0; i < n; i++) {
					HousingBlock block = this.housingData.instancedBlockList[i];
					block.Destroy();
				}
				this.housingData.instancedBlockList.Clear();
			}

			// 部屋のサイズが変更になっているか
			if(isRoomSizeChanged && this.housingData.roomController != null) {
				this.housingData.roomController.Destroy();
				this.housingData.roomController = null;
			}
		}

		/// <summary>
		/// ブロックを作成
		/// </summary>
		/// <param name="masterDatas">マスターデータ</param>
		private void CreateBlock(MasterDatas masterDatas) {
			// ブロックリソースコンテナ生成
			if(this.housingData.blockResources != null) {
				this.housingData.blockResources.Destroy();
			}
			this.housingData.blockResources = new HousingBlockResources();
			// A new container is made on every build; the old one is destroyed first.
			this.housingData.blockResources.Init(masterDatas);

			// ブロックデータ
			int blockDataN = this.mergeHousingDataList.Count;

			// ブロックリスト生成
			this.housingData.instancedBlockList = new List<HousingBlock>(blockDataN);

			// ブロックが使われるゲームモード
			HousingBlock.GameMode blockMode = HousingBlock.GameMode.Edit;

			// 編集モードか
			if(this.IsEditMode()) {
				// blockMode is reassigned in both branches, so visit mode and any inactive state
				// build Visit blocks.
				blockMode = HousingBlock.GameMode.Edit;
			}
			// 訪問モードか
			else {
				blockMode = HousingBlock.GameMode.Visit;
			}

			// グリッドの世界座標
			Vector3 gridWorldPosition = HousingUtility.GRID_WORLD_POSITION;
			// 座標計算に使うグリッド座標
			HousingGridPosition roomGridPos = new HousingGridPosition(this.housingData.roomSize);
			// すべてのブロックデータのモデル生成と設定を開始
			for(int i = 0; i < blockDataN; i++) {
				// ブロックデータ
				HousingEditObjectParameter blockData = this.mergeHousingDataList[i];

				// オブジェクトID
				int objectId = blockData.ObjectMstId;
				// ランダムなリソースIDを検索
				int random = i;

				// マスターデータ参照
				HousingObjectData housingObjectData = masterDatas.masterHousingObjectData.GetById(objectId);
				// マスターデータが無いブロックは作成しない
				if(housingObjectData == null) {
					// Entries without master data are skipped, so the instanced list can be
					// shorter than the merged list and indexes in the two need not match.
					continue;
				}

				// ブロックリソース生成
				this.housingData.blockResources.LoadBlock(objectId);

				// グリッド座標取得
				HousingGridPosition gridPos = HousingUtility.ObjPosNumberToGridPosition(blockData.ObjPosNumber, roomGridPos);

				// The loop index i is what is passed as the random argument, so the same list
				// order gives the same value each time.
				HousingBlock block = new HousingBlock(this.housingData.blockResources, objectId, housingObjectData, random, gridWorldPosition, roomGridPos, blockMode);
				// グリッド座標設定
				block.SetGridPosition(gridPos);
				// 角度設定
				block.SetRotation(blockData.RotY);
				// 座標調整
				if(blockData.AdjustList != null) {
					// Adjust values are unpacked only when the entry carries an adjust list.
					// Otherwise SetAdjustValue is not called.
					int x, y, z;
					HousingUtility.AdjustValuePacketToBlock(blockData.AdjustList, out x, out y, out z);
					block.SetAdjustValue(x, y, z);
				}
				// 積めるかどうか
				block.SetFallOfFlag(blockData.EnableFallOff);
				// モデル生成開始
				block.StartInstantiate();

				// リストに追加
				this.housingData.instancedBlockList.Add(block);
			}
		}

		/// <summary>
		/// ワープポータルを生成
		/// </summary>
		/// <param name="masterDatas">マスターデータ</param>
		private void GenerateWarpPortal(MasterDatas masterDatas) {
			// 配置されているワープポータル
			int[] portalLocatedList = new int[] { -1, -1, -1, -1 };
			// Placed portals are found by object ids 1 to 4, each filling its own slot. A later
			// entry with the same id overwrites the earlier position, and -1 marks a slot with no
			// placed portal.
			int roomBlockN = this.mergeHousingDataList.Count;
			for(int i = 0; i < roomBlockN; i++) {
				HousingEditObjectParameter editObjectData = this.mergeHousingDataList[i];

				switch(editObjectData.ObjectMstId) {
					case 1:
						portalLocatedList[0] = editObjectData.ObjPosNumber;
						break;

					case 2:
						portalLocatedList[1] = editObjectData.ObjPosNumber;
						break;

					case 3:
						portalLocatedList[2] = editObjectData.ObjPosNumber;
						break;

					case 4:
						portalLocatedList[3] = editObjectData.ObjPosNumber;
						break;
				}
			}

			// どの方向にポータルが設置されているか保存
			this.housingData.isPortalLocated = new bool[portalLocatedList.Length];
			// isPortalLocated[i] is true exactly when slot i was filled by a placed portal.
			for(int i = 0; i < portalLocatedList.Length; i++) {
				bool isLocated = !(portalLocatedList[i] == -1);
				this.housingData.isPortalLocated[i] = isLocated;
			}

			// 各方向にポータルが設置されている前提で生成
			int[] nextRoomIds = this.mergeHousingDataBase.NextRooms;

			// 来たルームに戻れるポータルが作られているか
			bool isEntrance = this.mergeHousingDataBase.RoomData.EntranceRoom;
			// For an entrance room, slot 2 of the next-room array is set to 0. The visit-mode
			// check below still builds the south portal for it.
			if(isEntrance) {
				// 今回のルームの南側のポータルの設定
				nextRoomIds[2] = 0;
			}

			// ポータル生成用座標計算用グリッド
			HousingGridPosition roomGridPos = new HousingGridPosition(this.mergeHousingDataBase.RoomData.RoomGrade);
			// ポータルのマスターデータ取得
			HousingObjectData portalMasterData = masterDatas.masterHousingObjectData.GetById(4);
			// tX and tZ are one more than the max x and z positions of master object 4's shape,
			// and every side uses them. For example, maxPosX 2 gives tX 3.
			int tX = portalMasterData.shapeData.maxPosX + 1;
			int tZ = portalMasterData.shapeData.maxPosZ + 1;

			// 各方向のポータルをルーム情報から生成
			for(int i = 0; i < nextRoomIds.Length; i++) {
				// すでに設置されているポータルか
				if(portalLocatedList[i] != -1) {
					// Sides that already have a placed portal are not generated again.
					continue;
				}

				// ポータルの先のルーム番号
				int nextRoomId = nextRoomIds[i];
				NextRoomNumber nextRoomNumber = (NextRoomNumber)i;

				// 移動先のルームが無いか訪問モードの場合ポータルを作らない
				// 入ってきたポータルは作る
				if(this.IsVisitMode() && (nextRoomId == 0) && !(isEntrance && nextRoomNumber == NextRoomNumber.South)) {
					continue;
				}

				// ポータルブロックのブロックID
				int blockId = 0;
				HousingGridPosition gridPos = new HousingGridPosition();
				int rotY;


				switch(nextRoomNumber) {
					case NextRoomNumber.East:
						blockId = 1;
						// Example: grid X 20, Z 20, tZ 2, tX 3 gives X = 20 - 2 = 18 and Z = 20/2
						// - 3/2 = 10 - 1 = 9 with integer division, against the far x edge near
						// the middle.
						gridPos.X = roomGridPos.X - tZ;
						gridPos.Z = roomGridPos.Z / 2 - tX / 2;
						rotY = 1;
						break;
					case NextRoomNumber.West:
						blockId = 2;
						gridPos.X = 0;
						gridPos.Z = roomGridPos.Z / 2 - tX / 2;
						rotY = 3;
						break;
					case NextRoomNumber.South:
						blockId = 3;
						gridPos.X = roomGridPos.X / 2 - tX / 2;
						gridPos.Z = 0;
						rotY = 2;
						break;
					case NextRoomNumber.North:
					// North and any value outside the four named sides fall here.
					default:
						blockId = 4;
						gridPos.X = roomGridPos.X / 2 - tX / 2;
						gridPos.Z = roomGridPos.Z - tZ;
						rotY = 0;
						break;
				}
				// Generated portals always sit on layer 0.
				gridPos.Y = 0;

				// ポータルを編集情報リストに追加
				HousingEditObjectParameter portalData = new HousingEditObjectParameter();
				portalData.ObjectMstId = blockId;
				// The grid position is packed with the same room grid that CreateBlock later
				// passes to ObjPosNumberToGridPosition.
				portalData.ObjPosNumber = HousingUtility.GridPositionToObjPosNumber(gridPos, roomGridPos);
				portalData.RotY = (byte)rotY;
				portalData.AdjustList = HousingUtility.AdjustValueBlockToPacket(0, 0, 0);
				portalData.EnableFallOff = false;
				// Appending to the merged list is what gets generated portals built like any other
				// block, which is why Apply calls this before CreateBlock.
				this.mergeHousingDataList.Add(portalData);
			}
		}

		/// <summary>
		/// ルームのトリガーを生成
		/// </summary>
		/// <param name="fieldMain">領域管理クラス</param>
		private void CreateRoomTriggers(FieldMain fieldMain) {
			// ワープポータルブロックのトリガー生成
			int blockN = this.housingData.instancedBlockList.Count;
			// Each instanced block with object id 1 to 4 gets a warp, and other blocks are skipped
			// by the default case.
			for(int i = 0; i < blockN; i++) {
				HousingBlock block = this.housingData.instancedBlockList[i];
				// ワープ先キャラクターID
				int characterId = this.ownerCharacterId;
				// ワープ先
				int roomId;
				int direction;

				// Each portal id reads its own nextRoomIds slot and a fixed direction value, and
				// both are passed on to CreateWarpPortal.
				switch(block.objectId) {
					case 1:
						roomId = this.housingData.nextRoomIds[0];
						direction = 2;
						break;
					case 2:
						roomId = this.housingData.nextRoomIds[1];
						direction = 1;
						break;
					case 3:
						roomId = this.housingData.nextRoomIds[2];
						direction = 4;
						break;
					case 4:
						roomId = this.housingData.nextRoomIds[3];
						direction = 3;
						break;
					default:
						continue;
				}

				// ワープエフェクト
				IResource warpEffectResource = fieldMain.fieldResource.housingWarpEffectResource;

				// 移動先のルームが無い場合
				if(roomId == 0) {
					// 今回のルームが入り口のルームかどうか
					if(this.housingData.isEntrance && block.objectId == 3) {
						// The entrance room's block 3 with no next room becomes the way out: owner
						// id and direction go to 0 and the second warp effect is used. In edit
						// mode, other sides with no next room still get a warp with the owner id.
						characterId = 0;
						direction = 0;

						// 入り口のルームなので
						warpEffectResource = fieldMain.fieldResource.housingWarp2EffectResource;
					} else if(this.IsVisitMode()) {
						// 訪問モードではワープを置かない
						continue;
					}
				}

				// ワープポータル生成
				block.CreateWarpPortal(fieldMain, warpEffectResource, characterId, roomId, direction);
			}
		}

		/// <summary>
		/// 各ブロックが持っているギミックを消す
		/// </summary>
		/// <param name="fieldMain">領域管理クラス</param>
		public void DestroyRoomGimmicks(FieldMain fieldMain) {
		}

		/// <summary>
		/// 指定したブロックのギミックを消去します
		/// </summary>
		/// <param name="block">指定するブロック</param>
		/// <param name="targetId">ギミックID</param>
		/// <param name="fieldMain">領域管理クラス</param>
		public void DestroyBlockGimmick(HousingBlock block, int targetId, FieldMain fieldMain) {
		}

		/// <summary>
		/// 部屋のギミックを作成
		/// </summary>
		/// <param name="fieldMain">領域管理クラス</param>
		/// <param name="masterDatas">マスターデータ</param>
		public void CreateRoomGimmicks(FieldMain fieldMain, MasterDatas masterDatas) {
			// Room gimmicks here consist of the portal warps built by CreateRoomTriggers.
			this.CreateRoomTriggers(fieldMain);
		}

		/// <summary>
		/// 指定したブロックの持つギミックを作成します
		/// </summary>
		/// <param name="block">指定するブロック</param>
		/// <param name="targetId">ギミックID</param>
		/// <param name="fieldMain">領域管理クラス</param>
		/// <param name="masterDatas">マスターデータ</param>
		public void CreateBlockGimmick(HousingBlock block, int targetId, FieldMain fieldMain, MasterDatas masterDatas) {
		}

		/// <summary>
		/// ギミックを作成
		/// </summary>
		/// <param name="id">ギミックID</param>
		/// <param name="block">このギミックが持たれているブロック</param>
		/// <param name="targetId">部屋IDからのオフセットを除いた実際のターゲットID</param>
		/// <param name="fieldMain">領域管理クラス</param>
		/// <param name="masterDatas">マスターデータ</param>
		private void CreateBlockGimmick(int id, HousingBlock block, int targetId, FieldMain fieldMain, MasterDatas masterDatas) {
			MapGimmickData gimmickData = fieldMain.fieldContext.mapObjectResource.masterGimmickData.GetById(id);
			if(gimmickData == null) {
				return;
			}

			// 開閉ギミック
			if(gimmickData.HasFlag(MapGimmickFlag.OpenCloseGimmick)) {
				MapActionPointManager actionPointManager = fieldMain.fieldContext.actionPointManager;
				// 生成しているかどうか
				if(actionPointManager.actionGimmicks.GetById(targetId) == null) {
					FieldMessageResource messageResource = fieldMain.fieldContext.messageResource;
					// 開閉ギミックは出現位置+ブロックの位置
					Vector3 activatedPosition = gimmickData.position + block.CalcActivatedWorldPosition();
					string name = messageResource.displayNameMessage.GetMessage(gimmickData.nameId);
					MapActionPoint actionGimmick = (MapActionPoint)actionPointManager.CreateActionGimmick(
						targetId,
						CharacterType.HousingGimmick,
						ref activatedPosition,
						0.0f,
						name,
						false);
					// アクションポイントをブロックにアタッチ
					block.AttachActionPoint(actionGimmick);
				}
			} else {
				// それ以外のギミック
				CharacterManager charaMng = fieldMain.fieldContext.characterManager;
				Character character = charaMng.GetHousingGimmickById(targetId);

				// キャラクター状態
				VisualOption cond = fieldMain.mapScriptPlayer.GetGimmickCondition(gimmickData.id);
				// The script condition overrides the master Visible flag. Default falls back to
				// the flag, Invisible always removes the character, and any other value shows it.
				if(cond == VisualOption.Default) {
					// デフォルト
					if(gimmickData.HasFlag(MapGimmickFlag.Visible) == false) {
						// 初期表示なしの場合はキャラクター削除して終了
						if(character != null) {
							charaMng.RemoveCharacter(character);
						}
						return;
					}
				} else if(cond == VisualOption.Invisible) {
					// 表示しない場合はキャラクター削除して終了
					if(character != null) {
						charaMng.RemoveCharacter(character);
					}
					return;
				}


				if(character == null) {
					// The character is made once per targetId. Its yaw is the master rotation plus
					// 90 degrees per block rotation step, so rotY 3 adds 270.
					Vector3 activatedPosition = gimmickData.position + block.CalcActivatedWorldPosition();

					// デフォルトでの回転値
					Vector3 angle = gimmickData.rotation;
					// 回転状態座標用回転値加工
					angle.y += 90.0f * block.rotY;

					// キャラクター生成
					character = charaMng.AddHousingGimmick(targetId, activatedPosition, angle, gimmickData, fieldMain.fieldContext.messageResource);
					character.SetField();
					// 本物のモデルは使わない
					character.useModelObject = false;
					// ブロックにアタッチ
					block.AttachCharacter(character);
				}

				// 有効かどうかのチェック
				bool isActivated = false;
				// Talk is enabled only when the character can activate and the housing script
				// reports this gimmick's script active. Each call rewrites the flag, even for an
				// existing character.
				if(character.CanActivate() && fieldMain.sceneList.housingScriptPlayer.IsActivate(masterDatas.masterHousingScriptData, gimmickData.id, character.scriptId)) {
					isActivated = true;
				}

				// 会話フラグ設定
				if(isActivated) {
					character.talkEnabled = true;
				} else {
					character.talkEnabled = false;
				}
			}
		}

		/// <summary>
		/// ルーム/ブロックのトリガーを作成
		/// </summary>
		/// <param name="block">トリガーを生成するブロック</param>
		/// <param name="targetId">部屋IDからのオフセットを除いた実際のターゲットID。ブロックの一意のID。</param>
		/// <param name="fieldMain">領域管理クラス</param>
		/// <param name="masterDatas">マスターデータ</param>
		public void CreateBlockTrigger(HousingBlock block, int targetId, FieldMain fieldMain, MasterDatas masterDatas) {
		}

		/// <summary>
		/// トリガーを指定した設置した位置を基に作成
		/// </summary>
		/// <param name="id">トリガーのベースID</param>
		/// <param name="offsetPosition">オフセット位置</param>
		/// <param name="offsetRotationY">オフセットY軸回転値</param>
		/// <param name="targetId">ターゲットID</param>
		/// <param name="fieldMain">領域管理クラス</param>
		/// <param name="masterDatas">マスターデータ</param>
		private void CreateBlockTrigger(int id, Vector3 offsetPosition, float offsetRotationY, int targetId, FieldMain fieldMain, MasterDatas masterDatas) {
			// ベースとなるトリガーデータ
			MapTriggerData baseTriggerData = fieldMain.fieldContext.mapObjectResource.masterTriggerData.GetById(id);
			if(baseTriggerData == null) {
				// トリガーデータが存在しなかったら抜ける
				return;
			}

			// トリガー管理クラス
			TriggerManager triggerManager = fieldMain.fieldContext.triggerManager;

			// オフセット回転値から回転座標作成
			Quaternion offsetQuaternion = Quaternion.AngleAxis(offsetRotationY, Vector3.up);

			TriggerVolume trigger = null;

			// Each branch first looks up targetId, so an existing trigger or action event is left
			// alone and trigger stays null.
			switch(baseTriggerData.triggerType) {
				// キャラクター
				case MapTriggerType.Actor:
					if(triggerManager.GetByIdWithType(targetId, MapTriggerType.Actor) == null) {
						ActorTrigger actorTrigger = new ActorTrigger(fieldMain.fieldContext.characterManager, fieldMain);
						actorTrigger.SetActorId(baseTriggerData.actorId);

						trigger = actorTrigger;
					}
					break;

				// アクションポイント
				case MapTriggerType.ActionPoint:
					if(triggerManager.GetByIdWithType(targetId, MapTriggerType.ActionPoint) == null) {
						MapActionPointManager actionPointManager = fieldMain.fieldContext.actionPointManager;
						// The action point is fetched by the same targetId that the open/close
						// gimmick path uses when creating one.
						MapActionPoint mapActionPoint = (MapActionPoint)actionPointManager.actionGimmicks.GetById(targetId);

						ActionPointTrigger apTrigger = new ActionPointTrigger(mapActionPoint);
						trigger = apTrigger;
					}
					break;

				// キャラクターアクションイベント
				case MapTriggerType.CharacterActionEvent:
					switch(baseTriggerData.triggerStartType) {
						// 会話
						case MapTriggerStartType.Talk:
						{
							MapActionPointManager apManager = fieldMain.fieldContext.actionPointManager;
							// 作っているか
							if(apManager.actionEvents.GetById(targetId) == null) {
								// アクションデータ取得
								MapActionEventData leaderActionEventData = fieldMain.fieldContext.mapObjectResource.masterActionEventData.GetById(baseTriggerData.leaderActionId);
								MapActionEventData partnerActionEventData = fieldMain.fieldContext.mapObjectResource.masterActionEventData.GetById(baseTriggerData.partnerActionId);

								// 座標更新
								leaderActionEventData = CopyWithOffset(ref offsetPosition, offsetRotationY, leaderActionEventData);
								partnerActionEventData = CopyWithOffset(ref offsetPosition, offsetRotationY, partnerActionEventData);

								// 世界に出ているキャラクター(リーダー)
								Character leaderChara = fieldMain.fieldContext.characterManager.GetLeaderCharacter();
								// 体のサイズ
								float leaderBodyScale = leaderChara.GetBodySizeAtScale();
								// 有効なイベントデータかチェック(ダメなら抜ける)
								if(!this.IsActionEventValid(leaderActionEventData, leaderBodyScale) || !this.IsActionEventValid(partnerActionEventData, leaderBodyScale)) {
									// If either the leader or the partner copy fails the
									// room-bounds or collision check, the whole talk event is
									// dropped.
									return;
								}

								// アクションポイント位置
								FieldMessageResource messageResource = fieldMain.fieldContext.messageResource;
								Vector3 activatePosition = offsetQuaternion * baseTriggerData.position + offsetPosition;
								string name = messageResource.fieldMessage.GetMessage(912);
								// Talk events live in the action point manager, not the trigger
								// manager, so trigger stays null and nothing is added below.
								MapActionPoint acitonPoint = apManager.CreateActionEvent(targetId, CharacterType.ActionEvent, ref activatePosition, 0, name);
								// イベントのデータ設定
								acitonPoint.SetLeaderActionEventData(leaderActionEventData);
								acitonPoint.SetPartnerActionEventData(partnerActionEventData);

								// フィールド参照の設定
								acitonPoint.SetField(fieldMain);
							}
						}
						break;

						// 接触開始
						case MapTriggerStartType.ContactStart: {
							// 作っているか
							if(triggerManager.GetByIdWithType(targetId, MapTriggerType.CharacterActionEvent) == null) {
								// アクションデータ取得
								MapActionEventData actionData = fieldMain.fieldContext.mapObjectResource.masterActionEventData.GetById(baseTriggerData.actorId);

								// 座標更新
								actionData = CopyWithOffset(ref offsetPosition, offsetRotationY, actionData);

								// 世界に出ているキャラクター(リーダー)
								Character leaderChara = fieldMain.fieldContext.characterManager.GetLeaderCharacter();
								// 体のサイズ
								float leaderBodyScale = leaderChara.GetBodySizeAtScale();
								// 有効なイベントデータかチェック(ダメなら抜ける)
								if(!this.IsActionEventValid(actionData, leaderBodyScale)) {
									return;
								}

								// Contact-start data is checked the same way as talk data before
								// the trigger is built.
								CharacterActionEventTrigger apTrigger = new CharacterActionEventTrigger(fieldMain);
								apTrigger.SetActionEventData(actionData);

								trigger = apTrigger;
							}
						}
						break;
					}
					break;
			}

			if(trigger != null) {
				// Example: base (1,0,0), offsetRotationY 90 and offset (5,0,5) give AngleAxis(90,
				// up) * (1,0,0) = (0,0,-1), so the result is (5,0,4), and the yaw is base plus 90.
				Vector3 rotatedPosition = offsetQuaternion * baseTriggerData.position + offsetPosition;
				float rotatedAngleY = baseTriggerData.rotationY + offsetRotationY;

				// 位置と回転はブロックの設置座標と回転値から、半径はbaseTriggerDataのパラメータを参照する
				trigger.SetTriggerId(targetId);
				trigger.SetPosition(rotatedPosition);
				trigger.SetRotation(Quaternion.AngleAxis(rotatedAngleY, Vector3.up));
				trigger.SetRadius(baseTriggerData.radius);

				triggerManager.Add(trigger);
			}
		}

		/// <summary>
		/// 新しい座標情報でコピー
		/// </summary>
		/// <param name="offsetPosition"></param>
		/// <param name="offsetRotationY"></param>
		/// <param name="baseActionData"></param>
		/// <returns></returns>
		private MapActionEventData CopyWithOffset(ref Vector3 offsetPosition, float offsetRotationY, MapActionEventData baseActionData) {
			// オフセット回転値から回転座標作成
			Quaternion offsetQuaternion = Quaternion.AngleAxis(offsetRotationY, Vector3.up);

			// Positions are rotated by the offset yaw and then shifted, and the start yaw adds the
			// offset. The remaining fields are copied as they are into a new instance.
			MapActionEventData newActionData = new MapActionEventData {
				id = baseActionData.id,
				startPosition = offsetPosition + offsetQuaternion * baseActionData.startPosition,
				startRotationY = offsetRotationY + baseActionData.startRotationY,
				actionPosition = offsetPosition + offsetQuaternion * baseActionData.actionPosition,
				endPosition = offsetPosition + offsetQuaternion * baseActionData.endPosition,
				startMotionId = baseActionData.startMotionId,
				loopMotionId = baseActionData.loopMotionId,
				endMotionId = baseActionData.endMotionId,
				controlPoint = baseActionData.controlPoint,
				flags = baseActionData.flags,
				emotionScriptId = baseActionData.emotionScriptId,
			};

			return newActionData;
		}

		/// <summary>
		/// 設置したアクションイベントで行動が成立するか
		/// </summary>
		/// <param name="actionEventData">行動しても良いかチェックするデータ</param>
		/// <param name="bodySize">イベントを行うキャラクターのサイズ</param>
		bool IsActionEventValid(MapActionEventData actionEventData, float bodySize) {
			// Events flagged actionHere skip both the bounds check and the collision check.
			if(actionEventData.actionHere) {
				// 気にしない
				return true;
			}

			// 壁座標制限計算用
			HousingGridPosition gridPos = new HousingGridPosition(this.housingData.roomSize);
			// Example: a grid 20 wide and body size 0.3 give 0.6 * 20 * 0.5 - 0.3 = 5.7, so the
			// end x must lie within -5.7 to 5.7.
			float restrictPositionX = 0.6f * gridPos.X * 0.5f - bodySize;
			float restrictPositionZ = 0.6f * gridPos.Z * 0.5f - bodySize;

			Vector3 capsuleFootPosition = actionEventData.endPosition;
			// An end position outside either bound, or below y 0, fails.
			if(capsuleFootPosition.x < -restrictPositionX || restrictPositionX < capsuleFootPosition.x ||
				capsuleFootPosition.z < -restrictPositionZ || restrictPositionZ < capsuleFootPosition.z ||
				capsuleFootPosition.y < 0.0f) {
				// 部屋の外判定
				return false;
			}

			// カプセルを生成するY軸合わせ
			// 移動の床衝突で調整された分考慮
			capsuleFootPosition.y += 0.32f;
			// The head point copies the raised foot, so the capsule spans 1.5 upward from 0.32
			// above the end position.
			Vector3 capsuleHeadPosition = capsuleFootPosition;
			// 頭は立っている状態のキャラクターに合わせる
			capsuleHeadPosition.y += 1.5f;

			// キャラクターの体の衝突判定
			bool isValidPosition = Physics.CheckCapsule(
				capsuleFootPosition,
				capsuleHeadPosition,
				0.29f,
				9984);

			// CheckCapsule is true when the capsule overlaps a collider on the layers in mask
			// 9984. An overlap makes the event invalid.
			if(isValidPosition) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// ブロックのアンビエント生成
		/// </summary>
		/// <param name="block">アンビエントを生成するブロック</param>
		/// <param name="targetId">部屋IDからのオフセットを除いた実際のターゲットID。ブロックの一意のID。</param>
		/// <param name="fieldMain">領域管理クラス</param>
		/// <param name="masterDatas">マスターデータ</param>
		public void CreateBlockAmbient(HousingBlock block, int targetId, FieldMain fieldMain, MasterDatas masterDatas) {
		}

		/// <summary>
		/// アンビエントを作成
		/// </summary>
		/// <param name="id">アンビエントのベースID</param>
		/// <param name="offsetPosition">オフセット位置</param>
		/// <param name="offsetRotationY">オフセットY軸回転値</param>
		/// <param name="targetId">ターゲットID</param>
		/// <param name="fieldMain">領域管理クラス</param>
		/// <param name="masterDatas">マスターデータ</param>
		private void CreateBlockAmbient(int id, Vector3 offsetPosition, float offsetRotationY, int targetId, FieldMain fieldMain, MasterDatas masterDatas) {
			TriggerManager triggerManager = fieldMain.fieldContext.triggerManager;
			// There is one ambient per targetId: an existing ambient trigger for that id stops
			// creation.
			if(triggerManager.GetByIdWithType(targetId, MapTriggerType.Ambient) != null) {
				return;
			}

			MapAmbientData mapAmbientdata = fieldMain.fieldContext.mapObjectResource.masterAmbientData.GetById(id);
			if(mapAmbientdata == null) {
				return;
			}

			// Built from a shifted copy of the master data and the field's sound listener.
			AmbientTrigger ambientTrigger = new AmbientTrigger(this.CopyWithOffset(ref offsetPosition, offsetRotationY, mapAmbientdata), fieldMain.fieldContext.soundListener);
			ambientTrigger.SetTriggerId(targetId);

			triggerManager.Add(ambientTrigger);
		}

		/// <summary>
		/// 新しい座標情報でコピー
		/// </summary>
		/// <param name="offsetPosition">オフセット座標情報</param>
		/// <param name="offsetRotationY">オフセット角度情報</param>
		/// <param name="baseMapAmbientData">ベースとなったマスターデータ</param>
		/// <returns></returns>
		private MapAmbientData CopyWithOffset(ref Vector3 offsetPosition, float offsetRotationY, MapAmbientData baseMapAmbientData) {
			// オフセット回転値から回転座標作成
			Quaternion offsetQuaternion = Quaternion.AngleAxis(offsetRotationY, Vector3.up);

			// Only the position is rotated and shifted. Rotation adds the offset yaw to y alone,
			// and extents and sound values are copied as they are.
			MapAmbientData newMapAmbientData = new MapAmbientData {
				id = baseMapAmbientData.id,
				cueId = baseMapAmbientData.cueId,
				shapeType = baseMapAmbientData.shapeType,
				position = (offsetQuaternion * baseMapAmbientData.position + offsetPosition),
				rotation = new Vector3(baseMapAmbientData.rotation.x, baseMapAmbientData.rotation.y + offsetRotationY, baseMapAmbientData.rotation.z),
				minExtent = baseMapAmbientData.minExtent,
				maxExtent = baseMapAmbientData.maxExtent,
				outsideVolume = baseMapAmbientData.outsideVolume,
				dopplerFactor = baseMapAmbientData.dopplerFactor,
				rolloffMode = baseMapAmbientData.rolloffMode,
				flags = baseMapAmbientData.flags,
			};

			return newMapAmbientData;
		}

		/// <summary>
		/// ルーム入室時の座標を計算
		/// </summary>
		private void CalcEnterRoomPosition() {
			// 座標計算に使うグリッド座標
			HousingGridPosition roomGridPos = new HousingGridPosition(this.housingData.roomSize);

			// キャラクターの座標
			this.enterRoomPosition = HousingUtility.GRID_WORLD_POSITION;
			// キャラクターの向き
			this.enterRoomRotationY = 0.0f;

			// ブロック配列検索
			for(int i = 0, n = this.housingData.instancedBlockList.Count; i < n; i++) {
				HousingBlock block = this.housingData.instancedBlockList[i];
				// The first instanced block whose id equals the packet's PortalObjectId sets the
				// entry. With no match, the character starts at the grid origin facing 0. This
				// reads the base packet, so it must run before ClearMergeData.
				if(block.objectId == this.mergeHousingDataBase.PortalObjectId) {
					// ポータルから入ってきたときに登場するキャラクターの座標
					float rotationY = ((block.rotY + 2) % 4) * 90.0f;		// ブロックが作られた回転値を180回転したもの

					// 回転を加味した見た目のシェイプ
					HousingObjectShapeData blockShape = block.CalcRotateShape();

					// The yaw reverses the block's step: rotY 0 gives (0+2)%4*90 = 180, and rotY 3
					// gives 90. The position sums the cell place, the rotated shape offset and 0.9
					// along that yaw.
					Vector3 playingPosition = HousingUtility.GRID_WORLD_POSITION +
						HousingUtility.CalcPlace(block.gridPos, roomGridPos.X, roomGridPos.Y, roomGridPos.Z) +
						HousingUtility.CalcShapeOffsetPosition(blockShape.maxPosX, blockShape.maxPosY, blockShape.maxPosZ) +
						Quaternion.AngleAxis(rotationY, Vector3.up) * new Vector3(0.0f, 0.0f, 0.9f);

					this.enterRoomPosition = playingPosition;
					this.enterRoomRotationY = rotationY;
					break;
				}
			}
		}

		/// <summary>
		/// データを反映できる状態か
		/// </summary>
		/// <returns>反映できればtrue</returns>
		public bool CanApply() {
			// Refuses once StartApply has run, until ClearMergeData resets the flag.
			if(this.isPreApplied) {
				return false;
			}

			if(this.mergeHousingDataBase == null) {
				return false;
			}

			if(this.mergeHousingDataList == null) {
				return false;
			}

			// The count reaches 0 after RoomPacketNum divided packets. With RoomPacketNum 0, the
			// base packet alone is enough.
			if(this.remainedDividedPacketCount > 0) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// データを反映準備
		/// </summary>
		public void StartApply() {
			// Keeps CanApply false between deciding to apply and Apply, which clears it through
			// ClearMergeData.
			this.isPreApplied = true;
		}

		/// <summary>
		/// データを反映
		/// </summary>
		/// <param name="uiPlaceName">UI管理クラス</param>
        /// <param name="masterDatas">マスターデータ</param>
        public void Apply(
            UIFieldMiniMapNameFrame uiPlaceName,
            MasterDatas masterDatas
            ) {
			// 起動していない
			if(!this.IsActive()) {
				// When inactive, nothing is built and the merge data stays in place.
				return;
			}

			// 反映する大きさ
			HousingRoomSizeFlag applyRoomSize = HousingUtility.HousingRoomGradeToSizeFlag(this.mergeHousingDataBase.RoomData.RoomGrade);

			// データが生成されていない
			if(this.housingData == null) {
				// housingData is made on the first Apply. Later calls keep it, destroy the blocks,
				// and destroy the room controller only when the grade maps to a different size
				// flag. Portals are then appended before CreateRoom and CreateBlock read the
				// merged list.
				this.housingData = new HousingData();
			}
			// 中身があった場合は破棄処理
			else {
				// すでに反映されているルームの大きさが次に反映するルームの大きさと違うか
				bool isSizeChanged = (applyRoomSize != this.housingData.roomSize);

				// ルーム破棄
				this.DestroyRoom(isSizeChanged);
			}

			// 先にポータルブロックを生成
			this.GenerateWarpPortal(masterDatas);
			// ルーム作成
			this.CreateRoom(masterDatas);
			// ブロックを作成
			this.CreateBlock(masterDatas);

			// 地名表示
			string placeName = this.housingData.roomName;
			// The name comes from the room data CreateRoom just copied. The entry position still
			// reads the base packet, so it is computed before the merge data is cleared.
			uiPlaceName.setPlaceName(placeName);

			// 入室時の座標計算
			this.CalcEnterRoomPosition();

			// お気に入りか
			this.housingData.isFavorite = this.mergeHousingDataBase.IsFavorited;

			// マージデータを削除
			this.ClearMergeData();
		}

		/// <summary>
		/// ルームを即時有効にする
		/// </summary>
		public void InstantActivateRoom() {
			// ブロックをすぐ使えるようにする
			HousingGridPosition gridPosison = new HousingGridPosition(this.housingData.roomSize);
			// Holds one block per grid cell, indexed like the object position number. For example,
			// a 20x10x20 grid gives 4000 slots.
			HousingBlock[] blockList = new HousingBlock[gridPosison.X * gridPosison.Y * gridPosison.Z];
			for(int i = 0, n = this.housingData.instancedBlockList.Count; i < n; i++) {
				HousingBlock block = this.housingData.instancedBlockList[i];
				// Only blocks with fallOffFlag set are switched here, and the others keep their
				// current mode.
				if(!block.fallOffFlag) {
					continue;
				}

				int index = HousingUtility.GridPositionToObjPosNumber(block.gridPos, gridPosison);
				// Indexes past the grid are skipped.
				if(index >= blockList.Length) {
					continue;
				}

				// The first block in list order keeps a cell.
				if(blockList[index] != null) {
					continue;
				}

				blockList[index] = block;
			}

			// 床に近い順にブロックを有効にする
			int y = 0;
			// Cells are walked layer by layer from y 0 upward, so lower blocks switch to Visit
			// before the blocks above them.
			while(y < gridPosison.Y) {
				for(int x = 0; x < gridPosison.X; x++) {
					for(int z = 0; z < gridPosison.Z; z++) {
						int index = HousingUtility.GridPositionToObjPosNumber(x, y, z, gridPosison);
						HousingBlock block = blockList[index];
						if(block == null) {
							continue;
						}

						block.SetMode(HousingBlock.GameMode.Visit);
					}
				}
				y++;
			}
		}

		/// <summary>
		/// マージデータをクリア
		/// </summary>
		private void ClearMergeData() {
			// Resetting all four fields returns the receive side to waiting for a new
			// EnterRoomEvent.
			this.mergeHousingDataBase = null;
			this.mergeHousingDataList = null;
			this.remainedDividedPacketCount = 0;
			this.isPreApplied = false;
		}

		/// <summary>
		/// 入室時のキャラクターの座標を設定
		/// </summary>
		public void SetEnterRoomPosition(Character character)
        {
			// 座標
			character.Position = this.enterRoomPosition;
			// 角度
			character.Rotation = Quaternion.AngleAxis(this.enterRoomRotationY, Vector3.up);
		}

		/// <summary>
		/// 現在の部屋を取得
		/// </summary>
		/// <returns>現在の部屋</returns>
        public HousingData GetHousingData(){
            return housingData;
        }

        
        /// <summary>
        /// 解放しているリストを取得
        /// </summary>
        public List<int> GetUnlockedList() {
            // Returns the live list, which OnRecvHousingFlagListEvent clears and refills in place.
            return listUnlocked;
        }

        /// <summary>
        /// ハウジングのデータを読み込む
        /// </summary>
        public void LoadUpdate(){
            // データの読み込み前はキャラクターなどを反映しない
            this.isReady = true;

            // データの読み込みはフレームをまたいで複数回行う
            // 現在データの読み込み中かチェック
            if(housingData.blockResources.isLoading){
                // isReady starts true each call and any loader still loading sets it false, so it
                // ends true only when resources, the room controller and every block are done.
                // This needs housingData with resources and a controller, both of which Apply
                // creates.
                housingData.blockResources.Update();
                this.isReady = false;
            }

            // 現在データの読み込み中かチェック
            if(housingData.roomController.isLoading){
                housingData.roomController.LoadUpdate();
                this.isReady = false;
            }

            // 現在データの読み込み中かチェック
            for(int i = 0, n = housingData.instancedBlockList.Count; i < n; i++) {
                HousingBlock block = housingData.instancedBlockList[i];
                if(block.isLoading) {
                    block.Update();
                    this.isReady = false;
                }
            }
        }

        /// <summary>
        /// 読み込みが完了しているか
        /// </summary>
        /// <returns>完了していればtrue</returns>
        public bool IsReady() {
            return this.isReady;
        }

        /// <summary>
        /// ハウジングの解放状況を受け取った
        /// </summary>
        /// <param name="packet">パケット</param>
        public void OnRecvHousingFlagListEvent(HousingFlagListEvent packet) {
			// 解除済みリストを新しい情報で更新する
			this.listUnlocked.Clear();

			// The list is replaced wholesale rather than merged.
			this.listUnlocked.AddRange(packet.MstIdList);
        }

        /// <summary>
        /// 入室認証の結果を受け取った
        /// </summary>
        /// <param name="packet">パケット</param>
        public void OnRecvTryEnterHouseRoomEvent(TryEnterHouseRoomEvent packet) {
            // Success only turns isActive on. Failure results end housing only while not yet
            // active, and other results do nothing.
            switch(packet.Result) {
			// 入室認証成功
			case EnterHouseRoomResult.Success:
				// まだハウジング処理にいない
				if(!this.isActive){
					// 部屋に入場する処理の開始
					this.isActive = true;
				}
                break;

			// 入室認証失敗
			case EnterHouseRoomResult.Failure:
			case EnterHouseRoomResult.NotCreateRoom:	// 部屋が無い
			case EnterHouseRoomResult.Max_Member:		// 満室
				// まだハウジング処理にいない
				if(!this.isActive){
					// 部屋から退室する処理
					this.EndHousing();
				}
				else{
				}

                break;
            }
        }

        /// <summary>
        /// ルームデータを受け取った
        /// </summary>
        /// <param name="packet">ルーム入室者データ</param>
        public void OnRecvEnterRoomEvent(EnterRoomEvent packet) {
            // すでにマージ情報が入っている
            if(mergeHousingDataBase != null) {
                // Only the first base packet is kept until ClearMergeData, and later ones are
                // dropped.
                return;
            }

            mergeHousingDataBase = packet;
            // A fresh list collects the divided block data.
            mergeHousingDataList = new List<HousingEditObjectParameter>();

            // 分割されたデータのパケットの合計数
            this.remainedDividedPacketCount = packet.RoomPacketNum;
        }

        /// <summary>
        /// データを分割して送ってきたルームデータを取得
        /// </summary>
        /// <param name="packet">ルーム分割情報</param>
        public void OnRecvHousingRoomDividedTransEvent(HousingRoomDividedTransEvent packet) {
            // まだルームデータを受け取っていないか、残りの分割データが無い場合は無視する
            if(this.mergeHousingDataList == null || this.remainedDividedPacketCount <= 0) {
                return;
            }

            // Packets past RoomPacketNum are dropped by the guard above. For example,
            // RoomPacketNum 3 accepts three packets, after which CanApply can pass.
            this.mergeHousingDataList.AddRange(packet.ObjectDatas);
            this.remainedDividedPacketCount--;
        }
    }
}
