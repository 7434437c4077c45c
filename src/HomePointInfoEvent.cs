/*
 * Parses a home point into a map id (code 0), a Vector3Parameter position (code 1) and a Y
 * rotation float (code 2). Read discards the event code, walks the announced parameter count and
 * skips any code it does not know.
 */
namespace Briletro
{
    public class HomePointInfoEvent : EventPacketBase
    {
        public int MapId;
        /// <summary>
        /// 場所
        /// </summary>
        public Vector3Parameter Position;
        /// <summary>
        /// Y回転
        /// </summary>
        public float RotateY;

        #region Constructor

        public HomePointInfoEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HomePointInfo;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        MapId = reader.ReadPackInt32();
                        break;
                    case 1:
                        // Position is a nested packet, so it stays null when code 1 is absent,
                        // while MapId and RotateY fall back to 0.
                        Position = reader.ReadParameterPacket<Vector3Parameter>();
                        break;
                    case 2:
                        RotateY = reader.ReadFloat();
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
