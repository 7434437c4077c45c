/*
 * Parses an event that carries only an object id (code 30) and an object type (code 31), using the
 * same codes and read calls as FieldEntrantEvent for those two fields. Read discards the event
 * code, walks the announced parameter count and hands every other code to SkipParameter. Absent
 * fields stay 0.
 */
namespace Briletro
{
    public class FieldLeavingEvent : EventPacketBase
    {
        public int objectId;
        public ObjectType objectType;

        #region Constructor

        public FieldLeavingEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FieldLeaving;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 30:
                        objectId = reader.ReadPackInt32();
                        break;
                    case 31:
                        objectType = (ObjectType) reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        #endregion
    }
}
