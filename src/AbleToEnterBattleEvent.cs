namespace Briletro
{
	/// <summary>
	/// Whether a field entrant may be joined in battle changed. The entrant is named with the codes
	/// of FieldEntrantEvent, so NetworkControllerForWalk can find it by objectId and objectType.
	/// </summary>
	public class AbleToEnterBattleEvent : EventPacketBase
	{
		public int objectId;
		public ObjectType objectType;
		public bool ableToEnterBattle;

		public AbleToEnterBattleEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.AbleToEnterBattle;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 30: objectId = reader.ReadPackInt32(); break;
					case 31: objectType = (ObjectType)reader.ReadByte(); break;
					case 165: ableToEnterBattle = reader.ReadBool(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
