namespace Briletro
{
	/// <summary>
	/// The player has left the field (before a map change); it carries nothing the client reads.
	/// </summary>
	public class ExitFieldEvent : EventPacketBase
	{
		public ExitFieldEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.ExitField;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				reader.ReadParameterCode();
				reader.SkipParameter();
			}
		}
	}
}
