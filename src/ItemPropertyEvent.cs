/*
 * Parses a single raw response byte under code 0, named through the private ParameterCode enum.
 * Read discards the event code, loops over the parameter count and skips other codes.
 */
namespace Briletro
{
    public class ItemPropertyEvent : EventPacketBase
    {
        /// <summary>
        /// Response is kept as a plain byte rather than an enum, and it is 0 when code 0 is
        /// missing.
        /// </summary>
        public byte Response;

        #region Constructor

        public ItemPropertyEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.ItemProperty;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case (int) ParameterCode.Response:
                        Response = reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        #endregion

        private enum ParameterCode : int
        {
            Response = 0,
        }
    }
}
