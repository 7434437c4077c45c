namespace Briletro
{
	/// <summary>
	/// Another player invites this player into a bond (the bond's id and name).
	/// </summary>
	public class BondInviteEvent : EventPacketBase
	{
		public int BondID;
		public string BondName;

		public BondInviteEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.BondInvite;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: BondID = reader.ReadPackInt32(); break;
					case ParameterCode.BondName: BondName = reader.ReadString(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
