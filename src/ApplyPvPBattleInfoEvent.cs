/*
 * Reads the event that tells what became of a duel challenge into a single reason value.
 */
namespace Briletro
{
	/// <summary>
	/// What became of a duel challenge (the challenger logged out, ...).
	/// </summary>
	public class ApplyPvPBattleInfoEvent : EventPacketBase
	{
		public ApplyPvPBattleInfoReason PvPReason;

		public ApplyPvPBattleInfoEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.ApplyPvPBattleInfo;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					// The packed int is cast to the enum without a check, so an unknown value is
					// kept as it is; if the parameter is absent, the reason stays Success (0).
					case ParameterCode.Result: PvPReason = (ApplyPvPBattleInfoReason)reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
