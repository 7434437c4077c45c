/*
 * Parses an event whose one known parameter, code 0, is an array of FishingDiaryParam read with
 * ReadParameterPacketArray. Read discards the event code first and hands every other code to
 * SkipParameter.
 */
namespace Briletro
{
    public class FishingListEvent : EventPacketBase
    {
        public FishingDiaryParam[] fishingList;

        #region Constructor

        public FishingListEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FishingList;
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
                        // If code 0 is absent, fishingList stays null. If code 0 repeats, the
                        // later array replaces the earlier one.
                        fishingList = reader.ReadParameterPacketArray<FishingDiaryParam>();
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
