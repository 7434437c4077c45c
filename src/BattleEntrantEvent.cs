namespace Briletro
{
	/// <summary>
	/// A character or enemy taking part in a battle. It carries no place on the field; the codes it
	/// shares with FieldEntrantEvent have the same numbers, and enemyIndex is the enemy's index in
	/// the battle.
	/// </summary>
	public class BattleEntrantEvent : EventPacketBase
	{
		public int objectId;
		public ObjectType objectType;
		public string name;
		public int hitPoint;
		public int maxHitPoint;
		public AvatarLookPacket avatarLook;
		public int enemyIndex;
		public bool GmFlg;
		public int ParentObjectId;

		public BattleEntrantEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.BattleEntrant;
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
					case 91: name = reader.ReadString(); break;
					case 118: hitPoint = reader.ReadPackInt32(); break;
					case 119: maxHitPoint = reader.ReadPackInt32(); break;
					case 212: avatarLook = reader.ReadParameterPacket<AvatarLookPacket>(); break;
					case 5: enemyIndex = reader.ReadPackInt32(); break;
					case 0: GmFlg = reader.ReadBool(); break;
					case 3: ParentObjectId = reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
