/*
 * Decodes a delete-character event: after the event code, it reads a counted list of tagged
 * parameters, keeps the Result flag and skips every other code.
 */
namespace Briletro
{
	public class DeleteCharacterEvent : EventPacketBase {

		public bool result;

		public DeleteCharacterEvent ()
		{

		}

		public override EventCode GetEventCode ()
		{
			return EventCode.DeleteCharacter;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int count = reader.ReadParameterCount();
			

			for (int i = 0; i < count; i++)
			{
				byte paramCode = reader.ReadParameterCode();
				switch (paramCode)
				{
					case ParameterCode.Result:
					{
						result = reader.ReadBool();
						break;
					}
					default:
					// Unknown parameters must still be consumed so that the next parameter code is
					// read from the right position.
					reader.SkipParameter();
					break;
				} 
				
			}

        }
	}
}
