/*
 * Parses a group finder matching event into an operation, a match result, a state, a member count,
 * a selection end time and a master id. Read discards the event code, reads the parameter count
 * and switches on each code through the private ParameterCode enum. Operation, result and state
 * are single bytes cast to their enums, while the member count and id are packed ints. Unmatched
 * codes go to SkipParameter.
 */
namespace Briletro
{
    public class GroupFinderEvent : EventPacketBase
    {
        public GroupFinderOperationCode Operation;
        public GroupFinderMatchResult Result;
        public int MstGroupFinderId;
        public int Member;
        public DateTimePacket SelectionEndTime;
        public GroupFinderState State;

        #region Constructor

        public GroupFinderEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.GroupFinderMatching;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case (int) ParameterCode.Operation:
                        Operation = (GroupFinderOperationCode) reader.ReadByte();
                        break;
                    case (int) ParameterCode.Result:
                        Result = (GroupFinderMatchResult) reader.ReadByte();
                        break;
                    case (int) ParameterCode.Member:
                        Member = reader.ReadPackInt32();
                        break;
                    case (int) ParameterCode.SelectionEndTime:
                        // SelectionEndTime stays null if code 4 does not arrive, so consumers must
                        // check it before use.
                        SelectionEndTime = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    case (int) ParameterCode.State:
                        // Like Operation and Result, State is cast from a byte without validation.
                        State = (GroupFinderState) reader.ReadByte();
                        break;
                    case (int) ParameterCode.MstGroupFinderId:
                        MstGroupFinderId = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Member values are the wire codes, so changing one changes which parameter fills which
        /// field.
        /// </summary>
        private enum ParameterCode : int
        {
            Operation = 0,
            Result = 1,
            MaxMember = 2,
            Member = 3,
            SelectionEndTime = 4,
            State = 5,
            MstGroupFinderId = 6,
        }
    }
}
