namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクター操作の要求: the operation (CharacterRideOperationCode), the ride it is for,
	/// the look for the look operations, and the unique ids of the items it uses up. Answered by
	/// CharacterRideEvent with the same operation.
	/// </summary>
	public class CharacterRideReq : RequestPacketBase
	{
		public CharacterRideOperationCode Operation;
		public int RideMasterId;
		public int RideLookId;
		public long[] ItemUniqueIds = new long[0];

		public CharacterRideReq(CharacterRideOperationCode inOperation)
		{
			Operation = inOperation;
		}

		public override RequestCode GetRequestCode()
		{
			switch (Operation)
			{
			case CharacterRideOperationCode.SetActive:				return RequestCode.CharacterRideSetActive;
			case CharacterRideOperationCode.StartRiding:			return RequestCode.CharacterRideStart;
			case CharacterRideOperationCode.OpenRideCharacter:		return RequestCode.CharacterRideOpen;
			case CharacterRideOperationCode.LimitBreak:				return RequestCode.CharacterRideLimitBreak;
			case CharacterRideOperationCode.OpenLookRideCharacter:	return RequestCode.CharacterRideLookOpen;
			case CharacterRideOperationCode.SetLookRideCharacter:	return RequestCode.CharacterRideLookChange;
			case CharacterRideOperationCode.GetHarvestItem:			return RequestCode.CharacterRideGetHarvest;
			default:												return RequestCode.CharacterRideGetList;
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(4);
			writer.WriteParameterCode(0);
			writer.WriteByte((byte)Operation);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(RideMasterId);
			writer.WriteParameterCode(2);
			writer.WritePackInt32(RideLookId);
			writer.WriteParameterCode(3);
			writer.WriteLongArray(ItemUniqueIds, 0, ItemUniqueIds.Length);
		}
	}
}
