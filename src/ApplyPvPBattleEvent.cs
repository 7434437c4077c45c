/*
 * Reads a duel challenge event packet into the challenger's id.
 */
namespace Briletro
{
	/// <summary>
	/// Another player challenges this player to a duel.
	/// </summary>
	public class ApplyPvPBattleEvent : EventPacketBase
	{
		public int ChallengerId;

		public ApplyPvPBattleEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.ApplyPvPBattle;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					// The challenger id comes under parameter code 0 as a packed int. Other codes
					// are skipped, so if code 0 is absent, ChallengerId stays 0.
					case 0: ChallengerId = reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
