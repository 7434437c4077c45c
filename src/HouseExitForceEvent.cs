/*
 * Parses an event that carries no data fields. Read discards the event code, reads the parameter
 * count and passes every parameter to SkipParameter, so only the event's arrival carries meaning.
 */
namespace Briletro
{
    public class HouseExitForceEvent : EventPacketBase
    {
        #region Constructor

        public HouseExitForceEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HouseExitForce;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    // Every parameter code lands here, whatever its value.
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        #endregion
    }
}
