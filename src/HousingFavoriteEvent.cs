/*
 * Parses a housing favorite outcome: a HousingFavoriteResult byte under code 0 and a character
 * name string under code 1. Read discards the event code, loops over the parameter count and skips
 * other codes. CharacterName stays null if code 1 is missing.
 */
namespace Briletro
{
    public class HousingFavoriteEvent : EventPacketBase
    {
        public HousingFavoriteResult Result;
        public string CharacterName;

        public override EventCode GetEventCode()
        {
            return EventCode.HousingFavorite;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        Result = (HousingFavoriteResult)reader.ReadByte();
                        break;
                    case 1:
                        CharacterName = reader.ReadString();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
