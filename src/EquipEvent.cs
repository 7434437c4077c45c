namespace Briletro
{
	/// <summary>
	/// 装備変更の結果 (EventCode.Equip): the server's answer to an EquipReq, with the character's
	/// slots of that classification as the server keeps them.
	/// </summary>
	public class EquipEvent : EventPacketBase
	{
		public enum Result : byte
		{
			Success = 0,
			Failure = 1,
		}

		public Result result;
		public EquipReq.Classification classification;
		public int characterId;
		public long[] itemUniqueIds;

		public override EventCode GetEventCode()
		{
			return EventCode.Equip;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 1:
					result = (Result)reader.ReadByte();
					break;
				case 2:
					classification = (EquipReq.Classification)reader.ReadByte();
					break;
				case 30:
					characterId = reader.ReadPackInt32();
					break;
				case 44:
					itemUniqueIds = reader.ReadLongArray();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}
	}
}
