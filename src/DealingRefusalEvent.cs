/*
 * Reads a refusal reply and keeps its Result parameter as a DealingResponse, skipping any other
 * code.
 */
namespace Briletro
{
	/// <summary>
	/// The server refused this player's trade request or step.
	/// </summary>
	public class DealingRefusalEvent : EventPacketBase
	{
		public DealingResponse response;

		public DealingRefusalEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.DealingRefusal;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					// The packed int is cast straight to the enum, so a number the enum does not
					// name is kept as it is.
					case ParameterCode.Result: response = (DealingResponse)reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
