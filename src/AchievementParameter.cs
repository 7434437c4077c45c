/*
 * Holds an achievement's id, current state and collect flag, and maps them to parameter codes 0, 1
 * and 2 in both directions. Read accepts the pairs in any order and skips unknown codes. Fields
 * absent from the packet keep their existing values. Write always emits all three pairs.
 */
using UnityEngine;
using Debug = System.Diagnostics.Debug;

namespace Briletro
{
    public class AchievementParameter : ParameterPacketBase
    {
        public int AchieveID;
        public int CurrentState;
        public bool CollectFlg;

        public AchievementParameter()
        {
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();
            // Each pass reads one code and then its value, so a repeated code overwrites the
            // earlier value.
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 0:
                        AchieveID = reader.ReadPackInt32();
                        break;
                    case 1:
                        CurrentState = reader.ReadPackInt32();
                        break;
                    case 2:
                        CollectFlg = reader.ReadBool();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            // The count of 3 must equal the number of pairs written below, because a reader loops
            // exactly that many times.
            writer.WriteParameterCount(3);

            writer.WriteParameterCode(0);
            writer.WriteInt(AchieveID);

            writer.WriteParameterCode(1);
            writer.WriteInt(CurrentState);

            writer.WriteParameterCode(2);
            writer.WriteBool(CollectFlg);
        }
    }
}
