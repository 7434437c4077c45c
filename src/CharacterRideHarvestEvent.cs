namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクターの収穫: the server tells that the ride has gathered items that can be taken
	/// for a while (the field keeps them in its RideHarvestInfo and shows the harvest icon).
	/// </summary>
	public class CharacterRideHarvestEvent : EventPacketBase
	{
		/// <summary>
		/// 収穫したアイテム
		/// </summary>
		public ItemDataPacketParameter[] GetItems;

		/// <summary>
		/// 受け取りに要るアイテム (null = 無し)
		/// </summary>
		public ItemDataPacketParameter LoseItem;

		/// <summary>
		/// 受け取れる残り時間 (秒)
		/// </summary>
		public int RemainingTime;

		public override EventCode GetEventCode()
		{
			return EventCode.CharacterRideHarvest;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: GetItems = reader.ReadParameterPacketArray<ItemDataPacketParameter>(); break;
					case ParameterCode.LoseItem: LoseItem = reader.ReadParameterPacket<ItemDataPacketParameter>(); break;
					case ParameterCode.RemainingTime: RemainingTime = reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
