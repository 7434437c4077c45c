/*
 * Parses a group battle event whose parameter codes are named by the private ParameterCode enum
 * instead of written as literals. Read discards the event code and reads the parameter count. For
 * each code it reads an operation byte, one of three packed-int point totals, one of two
 * DateTimePacket times, a ranking array or a TradePacketParameter reward. Codes outside 0 to 7 go
 * to SkipParameter, and fields whose code is absent keep their defaults.
 */
namespace Briletro
{
    public class GroupBattleEvent : EventPacketBase
    {
        public GroupBattleOperationCode Operation;
        public int PlayerTotalPoint;
        public int OwnTotalPoint;
        public int EnemyTotalPoint;
        public DateTimePacket StartTime;
        public DateTimePacket EndTime;
        public GroupBattleRankingParameter[] Ranking;
        public TradePacketParameter Reward;

        #region Constructor

        public GroupBattleEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.GroupBattle;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    // The cast turns each enum member into the constant that the parameter code is
                    // compared against.
                    case (int) ParameterCode.Operation:
                        // The operation is a single byte cast to GroupBattleOperationCode without
                        // a range check.
                        Operation = (GroupBattleOperationCode) reader.ReadByte();
                        break;
                    case (int) ParameterCode.PlayerTotalPoint:
                        PlayerTotalPoint = reader.ReadPackInt32();
                        break;
                    case (int) ParameterCode.OwnTotalPoint:
                        OwnTotalPoint = reader.ReadPackInt32();
                        break;
                    case (int) ParameterCode.EnemyTotalPoint:
                        EnemyTotalPoint = reader.ReadPackInt32();
                        break;
                    case (int) ParameterCode.StartTime:
                        StartTime = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    case (int) ParameterCode.EndTime:
                        EndTime = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    case (int) ParameterCode.Ranking:
                        Ranking = reader.ReadParameterPacketArray<GroupBattleRankingParameter>();
                        break;
                    case (int) ParameterCode.RewardItem:
                        Reward = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Each member's value is the wire code for one field, so renumbering a member changes
        /// which parameter Read assigns to it. The values must stay unique, because duplicate case
        /// labels will not compile.
        /// </summary>
        private enum ParameterCode : int
        {
            Operation = 0,
            PlayerTotalPoint = 1,
            OwnTotalPoint = 2,
            EnemyTotalPoint = 3,
            StartTime = 4,
            EndTime = 5,
            Ranking = 6,
            RewardItem = 7,
        }
    }
}
