/*
 * Tracks the player's duel state on the field. That state is the PvP flags plus the map, position
 * and Y rotation to warp back to, stored in save data through a PvPWarpInfo byte buffer. After a
 * win, the leader's victory chat is sent first. Update then plays the victory emotion once the
 * leader is idle and the models are ready.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class PvPManager
	{
		FieldContext	fieldContext;
		/// <summary>
		/// Bit flags: SetWarpInfoForDuel sets Active, SetPvPBattleStart adds Battle, and
		/// InitPvPFlag clears both.
		/// </summary>
		PvPFlag			pvpFlag;
		int				prevMapId;
		Vector3			prevPlayerPos;
		float			prevPlayerRot;
		/// <summary>
		/// Consumed by SendMessageAfterPvPBattle, while hasWinMotion is consumed by
		/// PlayMotionAfterPvPBattle.
		/// </summary>
		bool			hasWinMessage;
		bool			hasWinMotion;

		public PvPManager(FieldContext inFieldContext)
		{
			this.fieldContext	= inFieldContext;
		}

		public bool IsPvPActive()		// アクティブ。選択可能
		{
			return (this.pvpFlag & PvPFlag.Active) != 0;
		}

		public bool IsPvPDuelActive()	// アクティブ。決闘中断もどっちつかずの状態を許可する場合
		{
			return this.IsPvPActive();
		}

		public bool IsPvPValid()		// アクティブなバトル中でない。フィールド都合処理中断可能
		{
			// True when no duel is active, or when one is active but the Battle bit is not set
			// yet.
			return !this.IsPvPDuelActive() || (this.pvpFlag & PvPFlag.Battle) == 0;
		}

		public bool IsPvPMap(int mapId)	// 決闘場の場合
		{
			return mapId == 63;
		}

		public bool IsPvPExitButtonEnabled(int mapId)	// 決闘漕げ出すボタンを有効にしていいか？
		{
			return this.IsPvPMap(mapId);
		}

		public void InitPvPFlag()
		{
			this.pvpFlag	= PvPFlag.None;
		}

		public void Load(MapManager mapManager)
		{
			PvPWarpInfo	warpInfo = new PvPWarpInfo();
			GlobalData.saveData.GetPvPFlags(warpInfo.work);

			// The saved state is kept only on map 63, the id IsPvPMap accepts. On any other map
			// the return point is discarded.
			if (mapManager.mapId != 63)
			{
				this.InitWarpInfo();
			}
			else
			{
				this.pvpFlag	= warpInfo.GetPvPFlag();
				this.prevMapId	= warpInfo.GetMapId();
				this.prevPlayerPos	= warpInfo.GetPosition();
				this.prevPlayerRot	= warpInfo.GetRotation();
			}
		}

		public void Save()
		{
			// Writes the whole state each time, including zeros after InitWarpInfo.
			PvPWarpInfo	warpInfo = new PvPWarpInfo();
			warpInfo.SetPvPFlag(this.pvpFlag);
			warpInfo.SetMapId(this.prevMapId);
			warpInfo.SetPosition(this.prevPlayerPos);
			warpInfo.SetRotation(this.prevPlayerRot);
			GlobalData.saveData.SetPvPFlags(warpInfo.work);
		}

		public void InitWarpInfo()		// 決闘エリアから出たときに呼ばれる
		{
			this.InitPvPFlag();
			this.prevMapId			= 0;
			this.prevPlayerPos		= Vector3.zero;
			this.prevPlayerRot		= 0.0f;
		}

		public void SetWarpInfoForDuel(int mapId, Character player)
		{
			this.pvpFlag	= PvPFlag.Active;
			this.prevMapId	= mapId;
			this.prevPlayerPos = player.Position;
			this.prevPlayerRot = player.GetRotationY();
		}

		public void GetWarpInfo(out int outMapId, out Vector3 outPos, out float outRot)
		{
			outMapId		= this.prevMapId;
			outPos			= this.prevPlayerPos;
			outRot			= this.prevPlayerRot;
		}

		/// <summary>
		/// Returns true only on the first call; later calls return false until the flags are reset.
		/// </summary>
		public bool SetPvPBattleStart()
		{
			if ((pvpFlag & PvPFlag.Battle) == 0)
			{
				this.pvpFlag	|= PvPFlag.Battle;
				return true;
			}
			return false;
		}

		public void SetAfterPvPBattleData(bool b)
		{
			if (b)
			{
				this.hasWinMessage = b;
				this.hasWinMotion  = b;
			}
			else
			{
				this.hasWinMessage = b;
				this.hasWinMotion  = b;
			}
		}

		/// <summary>
		/// Posts "/pvp_win" plus localized text naming the leader, both as Say chat to the server
		/// and into the local chat list. Only the message flag is cleared, so the motion flag still
		/// drives Update afterward.
		/// </summary>
		public void SendMessageAfterPvPBattle(FieldMain field)
		{
			if (!this.hasWinMessage) return;
			Character targetPC = field.GetLeaderCharacter();
			string	message =
				"/pvp_win" +
				TextUtil.Replace(
					this.fieldContext.messageResource.fieldMessage.GetMessage(6320),
					targetPC.GetDisplayName()
				);
			this.fieldContext.sendBuffer.SendChat(ChatType.Say, message, 0);
			field.AddChatDataForOPC(0, null, message, ChatType.Say, false, 0, 0f);

			this.hasWinMessage	= false;	//モーション処理待ち
		}

		public bool NeedsUpdate()
		{
			return this.hasWinMotion;
		}

		public void Update(FieldMain field)
		{
			if (hasWinMotion)
			{
				this.PlayMotionAfterPvPBattle(field);
			}
		}

		void PlayMotionAfterPvPBattle(FieldMain field)
		{
			Character	targetPC = field.GetLeaderCharacter();
			// If the leader is busy, the motion is dropped instead of retried.
			if (!targetPC.IsMotionState(CharacterMotionStateType.Idle))
			{
				this.hasWinMotion  = false;
				return;
			}
			// If models are not ready, the method returns with the flag still set, so the next
			// Update retries. The partner is checked only when present.
			if (!targetPC.IsModelAndMotionReady()) return;

			Character	partner = field.fieldContext.characterManager.GetPartner();
			if (!Character.IsNullOrDestroy(partner))
			{
				if (!partner.IsModelAndMotionReady()) return;
			}
			//これ以下は処理可能前提

			targetPC.PlayEmotion(10194);
			if (!Character.IsNullOrDestroy(partner))
			{
				partner.PlayEmotion(10194);
			}
			SoundManager.PlaySE(2113);
			this.hasWinMotion  = false;	//モーション処理完了
		}
	}
}
