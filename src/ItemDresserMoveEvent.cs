/*
 * Parses an array of ItemDresserMoveResultParameter under code 0 into resultList. Read discards
 * the event code, walks the announced parameter count and hands every other code to SkipParameter.
 * resultList stays null if code 0 is absent, and a repeated code 0 keeps only the last array.
 */
namespace Briletro
{
    public class ItemDresserMoveEvent : EventPacketBase
    {
        public ItemDresserMoveResultParameter[] resultList;

        #region Constructor

        public ItemDresserMoveEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.ItemDresserMove;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        resultList = reader.ReadParameterPacketArray<ItemDresserMoveResultParameter>();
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
