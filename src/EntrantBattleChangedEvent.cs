namespace Briletro
{
	/// <summary>
	/// A field entrant went into or out of battle. The entrant is named with the codes of
	/// FieldEntrantEvent, so NetworkControllerForWalk can find it by objectId and objectType.
	/// </summary>
	public class EntrantBattleChangedEvent : EventPacketBase
	{
		public int objectId;
		public ObjectType objectType;
		public bool isBattle;

		public EntrantBattleChangedEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.EntrantBattleChanged;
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
					case 117: isBattle = reader.ReadBool(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
