/*
 * Reads the server's create-character reply, keeping only the Result parameter as a bool and
 * skipping every other code.
 */
namespace Briletro
{
	/// <summary>
	/// Reply to CreateCharacterReq: whether the character was created.
	/// </summary>
	public class CreateCharacterEvent : EventPacketBase
	{
		/// <summary>
		/// Stays false if the reply carries no Result parameter.
		/// </summary>
		public bool result;

		public CreateCharacterEvent() { }

		public override EventCode GetEventCode()
		{
			return EventCode.CreateCharacter;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int count = reader.ReadParameterCount();
			for (int i = 0; i < count; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case ParameterCode.Result:
						result = reader.ReadBool();
						break;
					default:
						reader.SkipParameter();
						break;
				}
			}
		}
	}
}
