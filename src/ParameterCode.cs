/*
 * Byte constants for the top-level parameter codes, numbered without gaps from 0. The names run in
 * alphabetical order up to oneOfBigData (86), and MapId and OriginalId follow at 87 and 88.
 */
namespace Briletro
{
	/// <summary>
	/// Codes of the top-level parameters of events and requests. They are byte constants (not an
	/// enum) because NetworkReader.ReadParameterCode returns the code byte and the events compare
	/// it with these names as well as with plain numbers.
	/// </summary>
	public static class ParameterCode
	{
		/// <summary>
		/// AbilityIndex is 0, the same byte the notice board request and NoticeBoardTextParameter
		/// use by plain number for their first field.
		/// </summary>
		public const byte AbilityIndex = 0;
		/// <summary>
		/// AfterBaseExp is 1, the same byte that PlayerStatusPacket reads by plain number as the
		/// base level. One switch cannot name both, since C# rejects duplicate case constants.
		/// </summary>
		public const byte AfterBaseExp = 1;
		public const byte AfterBaseLevel = 2;
		public const byte AfterBaseNextExp = 3;
		public const byte AfterBaseStatus = 4;
		public const byte AfterJobExp = 5;
		public const byte AfterJobId = 6;
		public const byte AfterJobLv = 7;
		public const byte AfterJobNextExp = 8;
		public const byte Answers = 9;
		public const byte Array = 10;
		public const byte AssistOn = 11;
		public const byte AvatarType = 12;
		public const byte BondName = 13;
		public const byte BuildUpLimit = 14;
		public const byte ChangeItem = 15;
		public const byte CharacterId = 16;
		public const byte CharacterName = 17;
		public const byte CharacterRide = 18;
		public const byte CharacterStatus = 19;
		public const byte CorrectionParameter = 20;
		public const byte CountInDay = 21;
		public const byte CurrentPeople = 22;
		public const byte DeliveryBoxCount = 23;
		public const byte FavorAbilityRate = 24;
		public const byte GmState = 25;
		public const byte HostCharacterid = 26;
		public const byte HostName = 27;
		/// <summary>
		/// Shares its name with the HumanAvatarPacket class, so readers write it qualified, as
		/// ParameterCode.HumanAvatarPacket (28), to get the code and not the type.
		/// </summary>
		public const byte HumanAvatarPacket = 28;
		public const byte IncrementValue = 29;
		public const byte IsFirstAnswer = 30;
		public const byte JobId = 31;
		public const byte JobList = 32;
		public const byte LastTime = 33;
		public const byte LearnSkillIds = 34;
		public const byte LoseItem = 35;
		public const byte ManyAnswers = 36;
		public const byte MatchingResult = 37;
		public const byte MaxFreeStorageNum = 38;
		public const byte MaxPaidStorageNum = 39;
		public const byte MaxPeople = 40;
		public const byte MaxSkillSetNum = 41;
		public const byte MaxStorageNum = 42;
		public const byte Message = 43;
		/// <summary>
		/// PlayerStatusPacket reads 44, 45 and 46 by plain number as its equipment arrays, the same
		/// bytes as MinPeople, MoveMode and NeedReEntrant.
		/// </summary>
		public const byte MinPeople = 44;
		public const byte MoveMode = 45;
		public const byte NeedReEntrant = 46;
		public const byte NetworkVersion = 47;
		public const byte NextSequenceId = 48;
		public const byte NoticeBoardGetLog = 49;
		public const byte NoticeBoardPostText = 50;
		public const byte NowStorageNum = 51;
		public const byte NpcIndex = 52;
		public const byte NpcShopShowcaseList = 53;
		public const byte ObjectId = 54;
		public const byte ObjectType = 55;
		public const byte Operation = 56;
		public const byte PaidStorageLimit = 57;
		public const byte PartnerActionId = 58;
		public const byte PartyId = 59;
		public const byte PartyMemberMaxNum = 60;
		public const byte PartyMemberNum = 61;
		public const byte PartyNotify = 62;
		public const byte PartyOperationResult = 63;
		public const byte PlayerId = 64;
		public const byte PlayerName = 65;
		public const byte Position = 66;
		public const byte Protocol = 67;
		public const byte QuestInfo = 68;
		public const byte QuestOfferIds = 69;
		public const byte RemainingTime = 70;
		public const byte RestBuild = 71;
		public const byte Result = 72;
		public const byte RotationY = 73;
		public const byte SenderName = 74;
		public const byte SenderObjectId = 75;
		public const byte StatusBase = 76;
		public const byte TallyId = 77;
		public const byte TotalPoint = 78;
		public const byte Type = 79;
		public const byte UserLocalMood = 80;
		public const byte Value0 = 81;
		public const byte Value1 = 82;
		public const byte Value2 = 83;
		public const byte Value3 = 84;
		public const byte WeaponList = 85;
		public const byte oneOfBigData = 86;
		// Named by CharacterListEvent.
		public const byte MapId = 87;
		/// <summary>
		/// A new code must fit in a byte (0..255) and take a value no other name uses; otherwise
		/// two names would match the same parameter.
		/// </summary>
		public const byte OriginalId = 88;
	}
}
