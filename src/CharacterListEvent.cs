namespace Briletro
{
	/// <summary>
	/// Reply to CharacterListReq: whether the account has a character, the map to hint at, the
	/// lowest network version the server accepts and the account's original id.
	/// </summary>
	public class CharacterListEvent : EventPacketBase
	{
		public bool result;
		public int mapId;
		public int minimumNetworkVersion;
		public string originalId = string.Empty;

		public CharacterListEvent() { }

		public override EventCode GetEventCode()
		{
			return EventCode.CharacterList;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int count = reader.ReadParameterCount();
			for (int i = 0; i < count; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case ParameterCode.Result: result = reader.ReadBool(); break;
					case ParameterCode.MapId: mapId = reader.ReadPackInt32(); break;
					case ParameterCode.NetworkVersion: minimumNetworkVersion = reader.ReadPackInt32(); break;
					case ParameterCode.OriginalId: originalId = reader.ReadString(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
