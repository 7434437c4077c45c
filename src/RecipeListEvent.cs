/*
 * Decodes a recipe list: full recipe entries under code 235 and a plain id array under code 0. The
 * two arrays are filled independently, so either may be null on a fresh instance when its code is
 * missing.
 */
namespace Briletro
{
    public class RecipeListEvent : EventPacketBase
    {
        public RecipePacket[] recipes;
        public int[] recipeIDs;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RecipeList;
        }
        
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 235:
                        recipes = reader.ReadParameterPacketArray<RecipePacket>();
                        break;
                    case 0:
                        // The ids come through ReadIntArray rather than as nested packets.
                        recipeIDs = reader.ReadIntArray();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
