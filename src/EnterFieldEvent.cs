/*
 * Decodes the EnterField event: after the event code comes a count of parameters, each read by its
 * code, and code 1 sets allowJobChangeAnywhere.
 */
namespace Briletro
{
    /// <summary>
    /// Decoded entry into a field: whether the job may be changed anywhere on it.
    /// </summary>
    public class EnterFieldEvent : EventPacketBase
    {
        public bool allowJobChangeAnywhere;

        public override EventCode GetEventCode()
        {
            return EventCode.EnterField;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 1:
                        allowJobChangeAnywhere = reader.ReadBool();
                        break;
                    // Unknown codes are skipped so the reader stays in step with the stream;
                    // without code 1 the flag keeps its current value.
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
