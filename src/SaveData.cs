using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ローカルセーブデータ: settings and flags kept on this device in one file under
	/// Application.persistentDataPath; Save writes it and Load reads it back at the next start.
	/// </summary>
	public class SaveData
	{
		//! セーブファイル名
		public const string FileName = "savedata.bin";
		private const int Signature = 0x65766173; // "save"
		private const int Version = 1;
		//! 各フラグ領域の大きさ (bit数)
		private const int GlobalFlagBits = 1024;
		private const int UnlockFlagBits = 256;
		//! PvPWarpInfo の大きさ
		private const int PvPFlagsSize = 21;

		//! 設定
		public ConfigData configData = new ConfigData();
		//! 言語
		public Language language = Language.Japanese;
		//! アイテム一覧の並び順と絞り込み
		public ItemSortType itemSortType = ItemSortType.DefaultAsc;
		public int[] itemFilterList = new int[0];
		//! 所持スキル一覧の並び順
		public HaveSkillSortType haveSkillSortType = HaveSkillSortType.ObtainedTimeAsc;
		//! VRボタンの配置
		public int vrButtonType = 0;

		private byte[] _globalFlags = new byte[GlobalFlagBits / 8];
		private byte[] _emotionUnlockFlags = new byte[UnlockFlagBits / 8];
		private byte[] _faceUnlockFlags = new byte[UnlockFlagBits / 8];
		private byte[] _hairUnlockFlags = new byte[UnlockFlagBits / 8];
		//! 決闘エリアからの戻り先 (PvPWarpInfo.work)
		private byte[] _pvpFlags = new byte[PvPFlagsSize];

		private string _filePath;

		//! @name サーバーから受け取るキャラクターとパーティ (ファイルには書かない)
		//@{
		public List<CharacterData> characterDatas = new List<CharacterData>();
		public int playerId;
		public int partnerId;
		//! パーティメンバー (先頭がリーダー)
		public List<int> partyMemberIds = new List<int>();
		//! プロフィールの一言
		public string profile = string.Empty;
		//! クリア済みクエスト
		public HashSet<int> completeQuestIds = new HashSet<int>();
		//! 受注中のジョブ武器クエスト (成長, 覚醒)
		public int[] offerJobWeaponQuestsId = new int[2];
		//@}

		public SaveData()
		{
		}

		/// <summary>
		/// Reads the save file under Application.persistentDataPath; a missing or unreadable file
		/// gives the default settings.
		/// </summary>
		public static SaveData Load()
		{
			SaveData saveData = new SaveData();
			saveData._filePath = Path.Combine(Application.persistentDataPath, FileName);
			if (File.Exists(saveData._filePath))
			{
				byte[] data = File.ReadAllBytes(saveData._filePath);
				if (!saveData.LoadBinary(data))
				{
					// A broken file is not kept half-read.
					SaveData defaults = new SaveData();
					defaults._filePath = saveData._filePath;
					return defaults;
				}
			}
			return saveData;
		}

		/// <summary>
		/// Layout: signature and version ints, the config, then the settings and flag areas in the
		/// order Save writes them. Returns false for an empty, truncated or other-version file.
		/// </summary>
		public bool LoadBinary(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return false;
			}

			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			try
			{
				stream.ReadInt();
				int version = stream.ReadInt();
				if (version != Version)
				{
					return false;
				}

				configData.Load(stream);
				language = (Language)stream.ReadByte();
				itemSortType = (ItemSortType)stream.ReadInt();
				int filterCount = stream.ReadInt();
				itemFilterList = new int[filterCount];
				for (int i = 0; i < filterCount; i++)
				{
					itemFilterList[i] = stream.ReadInt();
				}
				haveSkillSortType = (HaveSkillSortType)stream.ReadInt();
				vrButtonType = stream.ReadInt();
				ReadBytes(stream, _globalFlags);
				ReadBytes(stream, _emotionUnlockFlags);
				ReadBytes(stream, _faceUnlockFlags);
				ReadBytes(stream, _hairUnlockFlags);
				ReadBytes(stream, _pvpFlags);
			}
			catch (System.IndexOutOfRangeException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 保存: writes the whole save to its file, replacing the old one.
		/// </summary>
		public void Save()
		{
			if (_filePath == null)
			{
				_filePath = Path.Combine(Application.persistentDataPath, FileName);
			}

			ByteArrayOutputStream stream = new ByteArrayOutputStream();
			stream.WriteInt(Signature);
			stream.WriteInt(Version);
			configData.Save(stream);
			stream.WriteByte((byte)language);
			stream.WriteInt((int)itemSortType);
			stream.WriteInt(itemFilterList.Length);
			for (int i = 0; i < itemFilterList.Length; i++)
			{
				stream.WriteInt(itemFilterList[i]);
			}
			stream.WriteInt((int)haveSkillSortType);
			stream.WriteInt(vrButtonType);
			WriteBytes(stream, _globalFlags);
			WriteBytes(stream, _emotionUnlockFlags);
			WriteBytes(stream, _faceUnlockFlags);
			WriteBytes(stream, _hairUnlockFlags);
			WriteBytes(stream, _pvpFlags);

			string directory = Path.GetDirectoryName(_filePath);
			if (!string.IsNullOrEmpty(directory))
			{
				Directory.CreateDirectory(directory);
			}
			File.WriteAllBytes(_filePath, stream.ToArray());
		}

		#region 言語
		/// <summary>
		/// 言語コード (ja, en, ...)
		/// </summary>
		public string GetLanguageName()
		{
			switch (language)
			{
			case Language.English: return "en";
			case Language.ChineseSimplified: return "zh-CN";
			case Language.Korean: return "ko";
			case Language.ChineseTraditional: return "zh-TW";
			case Language.French: return "fr";
			case Language.Spanish: return "es";
			case Language.German: return "de";
			case Language.Portuguese: return "pt";
			case Language.Russian: return "ru";
			case Language.Indonesian: return "id";
			case Language.Thai: return "th";
			default: return "ja";
			}
		}

		/// <summary>
		/// 言語別リソースのパス: "ja/name" for Japanese.
		/// </summary>
		public string GetLanguagePath(string name)
		{
			return GetLanguageName() + "/" + name;
		}

		/// <summary>
		/// 言語別リソースのパス: "ui/ja/name" for folder "ui/" and Japanese.
		/// </summary>
		public string GetLanguagePath(string folder, string name)
		{
			return folder + GetLanguagePath(name);
		}
		#endregion // 言語

		#region キャラクター
		/// <summary>
		/// パーティのステータス (after the login and when the party changes): the party's characters
		/// in the server's order, their leader the player. Each keeps its inventory and look.
		/// </summary>
		public void OnRecvStatusEvent(StatusEvent packet)
		{
			List<CharacterData> datas = new List<CharacterData>();
			partyMemberIds.Clear();
			for (int i = 0; i < packet.playerStatuses.Length; i++)
			{
				PlayerStatusPacket member = packet.playerStatuses[i];
				CharacterData data = GetCharacterData(member.characterId) ?? new CharacterData();
				data.id = member.characterId;
				data.name = member.name;
				data.status.growth.jobId = member.jobId;
				data.status.growth.baseLevel = member.baseLevel;
				data.status.growth.baseExp = member.baseExp;
				SetEquips(data.status.equipData, member.equips);
				SetEquips(data.status.subEquipData, member.subEquips);
				SetEquips(data.status.avatarData, member.avatars);
				if (member.humanAvatar != null)
				{
					data.humanAvatar.FromPacket(member.humanAvatar);
				}
				datas.Add(data);
				partyMemberIds.Add(data.id);
			}
			characterDatas = datas;
			playerId = packet.playerStatuses[packet.LeaderIndex].characterId;
			// The member beside the player is its partner (the skill and system menus ask for it).
			partnerId = 0;
			for (int i = 0; i < packet.playerStatuses.Length; i++)
			{
				if (i != packet.LeaderIndex)
				{
					partnerId = packet.playerStatuses[i].characterId;
					break;
				}
			}
		}

		private static void SetEquips(EquipData equipData, long[] uniqueIds)
		{
			for (int i = 0; i < equipData.itemUniqueIds.Length; i++)
			{
				equipData.ChangeEquip(i, (uniqueIds != null && i < uniqueIds.Length) ? uniqueIds[i] : 0);
			}
		}

		//! キャラクターのデータ; null when it has not been received.
		public CharacterData GetCharacterData(int characterId)
		{
			for (int i = 0; i < characterDatas.Count; i++)
			{
				if (characterDatas[i].id == characterId)
				{
					return characterDatas[i];
				}
			}
			return null;
		}

		public CharacterStatus GetCharacterStatus(int characterId)
		{
			CharacterData data = GetCharacterData(characterId);
			return (data != null) ? data.status : null;
		}

		public CharacterData GetPlayer()
		{
			return GetCharacterData(playerId);
		}

		public CharacterData GetPartner()
		{
			return GetCharacterData(partnerId);
		}

		//! パーティのリーダー (パーティでなければプレイヤー)
		public CharacterData GetLeader()
		{
			if (partyMemberIds.Count > 0)
			{
				return GetCharacterData(partyMemberIds[0]);
			}
			return GetPlayer();
		}

		//! プレイヤーに付いて来ているキャラクター (パートナー)
		public CharacterData GetFollowingCharacter()
		{
			return GetPartner();
		}

		public int GetPartyMemberCount()
		{
			return partyMemberIds.Count;
		}

		public int GetPartyMemberId(int index)
		{
			return partyMemberIds[index];
		}

		public bool IsPartyMember(int characterId)
		{
			return partyMemberIds.Contains(characterId);
		}

		public bool IsQuestComplete(int questId)
		{
			return completeQuestIds.Contains(questId);
		}

		//! アイテムを装備しているキャラクターのID (0 = 誰も装備していない)
		public int GetEquipCharacterId(long uniqueId)
		{
			ItemEquipType equipType;
			int equipIndex;
			return GetEquipCharacterId(uniqueId, out equipType, out equipIndex);
		}

		/// <summary>
		/// アイテムを装備しているキャラクターのID, with the kind of slot and its EquipsIndex; 0 and
		/// index -1 when nobody has it equipped.
		/// </summary>
		public int GetEquipCharacterId(long uniqueId, out ItemEquipType equipType, out int equipIndex)
		{
			for (int i = 0; i < characterDatas.Count; i++)
			{
				CharacterStatus status = characterDatas[i].status;
				if (FindEquip(status.equipData, uniqueId, out equipIndex))
				{
					equipType = ItemEquipType.Equip;
					return characterDatas[i].id;
				}
				if (FindEquip(status.subEquipData, uniqueId, out equipIndex))
				{
					equipType = ItemEquipType.SubEquip;
					return characterDatas[i].id;
				}
				if (FindEquip(status.avatarData, uniqueId, out equipIndex))
				{
					equipType = ItemEquipType.Avatar;
					return characterDatas[i].id;
				}
			}
			equipType = ItemEquipType.Equip;
			equipIndex = -1;
			return 0;
		}

		private static bool FindEquip(EquipData equipData, long uniqueId, out int equipIndex)
		{
			for (int i = 0; i < equipData.itemUniqueIds.Length; i++)
			{
				if (uniqueId != 0 && equipData.itemUniqueIds[i] == uniqueId)
				{
					equipIndex = i;
					return true;
				}
			}
			equipIndex = -1;
			return false;
		}
		#endregion // キャラクター

		#region フラグ
		public bool IsGlobalFlag(int index)
		{
			return IsBit(_globalFlags, index);
		}

		public bool IsEmotionUnlockFlag(int bitNum)
		{
			return IsBit(_emotionUnlockFlags, bitNum);
		}

		public void SetEmotionUnlockFlag(int bitNum, bool flag)
		{
			SetBit(_emotionUnlockFlags, bitNum, flag);
		}

		public bool IsFaceUnlockFlag(int bitNum)
		{
			return IsBit(_faceUnlockFlags, bitNum);
		}

		public void SetFaceUnlockFlag(int bitNum, bool flag)
		{
			SetBit(_faceUnlockFlags, bitNum, flag);
		}

		public bool IsHairUnlockFlag(int bitNum)
		{
			return IsBit(_hairUnlockFlags, bitNum);
		}

		public void SetHairUnlockFlag(int bitNum, bool flag)
		{
			SetBit(_hairUnlockFlags, bitNum, flag);
		}

		/// <summary>
		/// 決闘エリアの戻り先を取り出す (work must hold PvPWarpInfo's 21 bytes)
		/// </summary>
		public void GetPvPFlags(byte[] work)
		{
			System.Array.Copy(_pvpFlags, work, PvPFlagsSize);
		}

		public void SetPvPFlags(byte[] work)
		{
			System.Array.Copy(work, _pvpFlags, PvPFlagsSize);
		}

		//! An index outside the area reads as off.
		private static bool IsBit(byte[] flags, int index)
		{
			if (index < 0 || index >= flags.Length * 8)
			{
				return false;
			}
			return (flags[index >> 3] & (1 << (index & 7))) != 0;
		}

		//! An index outside the area is ignored.
		private static void SetBit(byte[] flags, int index, bool flag)
		{
			if (index < 0 || index >= flags.Length * 8)
			{
				return;
			}
			if (flag)
			{
				flags[index >> 3] |= (byte)(1 << (index & 7));
			}
			else
			{
				flags[index >> 3] &= (byte)~(1 << (index & 7));
			}
		}
		#endregion // フラグ

		private static void ReadBytes(ByteArrayInputStream stream, byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = stream.ReadByte();
			}
		}

		private static void WriteBytes(ByteArrayOutputStream stream, byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
			{
				stream.WriteByte(bytes[i]);
			}
		}

		// ---- menus: the skills the server sends for a character of the party ----

		public void OnRecvSkillListEvent(SkillListEvent packet)
		{
			CharacterData data = GetCharacterData(packet.CharacterId);
			if (data == null)
			{
				return;
			}
			StatusSkill statusSkill = data.status.statusSkill;
			statusSkill.FromPacket(packet.HaveSkills ?? new HaveSkillPacket[0]);
			SkillDeckPacket[] decks = packet.SkillDecks ?? new SkillDeckPacket[0];
			statusSkill.skillDecks = new SkillDeck[decks.Length];
			for (int i = 0; i < decks.Length; i++)
			{
				statusSkill.skillDecks[i] = new SkillDeck();
				statusSkill.skillDecks[i].FromPacket(decks[i]);
			}
			statusSkill.maxDeckNum = decks.Length;
			statusSkill.currentSkillDeckIndex = packet.CurrentSkillDeckIndex;
			statusSkill.maxSkillSetNum = packet.MaxSkillSetNum;
		}

		// ---- chest: the story's progress sets the global flags (the system menu's entries read them) ----

		public void OnRecvStoryProgressEvent(StoryProgressEvent packet)
		{
			if (packet.storyProgress == null || packet.storyProgress.globalFlags == null)
			{
				return;
			}
			foreach (int index in packet.storyProgress.globalFlags)
			{
				SetBit(_globalFlags, index, true);
			}
		}
	}
}
