/*
 * Parses an event packet into the identity, position, hit points, appearance, battle and ride
 * fields of one object. Read discards the event code, reads a parameter count, and for each
 * parameter switches on its code to the matching typed read. Parameters may come in any order. A
 * field whose code never arrives keeps its C# default (0, false or null), and a code seen twice
 * leaves the later value. GetEventCode reports EventCode.FieldEntrant for this class.
 */
namespace Briletro
{
    public class FieldEntrantEvent : EventPacketBase
    {
        public int objectId;
        public ObjectType objectType;
        public string name;
        public Vector3Parameter position;
        public float rotationY;
        public int hitPoint;
        public int maxHitPoint;
        public AvatarLookPacket avatarLook;
        public bool isBattle;
        public bool ableToEnterBattle;
        public FieldEntrantMoveMode fieldAIId;
        public int Level;
        public int JobId;
        public int eventBattleId;
        public int rareRank;
        public bool GmFlg;
        public DateTimePacket limitedAt;
        public int parentObjectId;
        public RideCharacterAvatarLookParameter RideCharacterLook;

        #region Constructor

        public FieldEntrantEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FieldEntrant;
        }

        public override void Read(NetworkReader reader)
        {
            // The event code is read only to move past it, and its value is not compared with
            // GetEventCode.
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                // Each case must consume exactly its own value so that the next ReadParameterCode
                // call starts at the following code. The order of cases in this switch does not
                // matter.
                switch (reader.ReadParameterCode())
                {
                    case 30:
                        objectId = reader.ReadPackInt32();
                        break;
                    case 31:
                        // The byte is cast without a range check, so a byte the enum does not
                        // define still becomes an ObjectType value.
                        objectType = (ObjectType) reader.ReadByte();
                        break;
                    case 91:
                        name = reader.ReadString();
                        break;
                    case 111:
                        // Nested packets such as the position come from ReadParameterPacket and
                        // are assigned as whole objects.
                        position = reader.ReadParameterPacket<Vector3Parameter>();
                        break;
                    case 113:
                        rotationY = reader.ReadFloat();
                        break;
                    case 118:
                        hitPoint = reader.ReadPackInt32();
                        break;
                    case 119:
                        maxHitPoint = reader.ReadPackInt32();
                        break;
                    case 212:
                        avatarLook = reader.ReadParameterPacket<AvatarLookPacket>();
                        break;
                    case 117:
                        isBattle = reader.ReadBool();
                        break;
                    case 165:
                        ableToEnterBattle = reader.ReadBool();
                        break;
                    case 180:
                        // The value is read as a packed int and then cast to FieldEntrantMoveMode.
                        // As with objectType, values outside the enum's defined members pass
                        // through unchanged.
                        fieldAIId = (FieldEntrantMoveMode) reader.ReadPackInt32();
                        break;
                    case 102:
                        Level = reader.ReadPackInt32();
                        break;
                    case 100:
                        JobId = reader.ReadPackInt32();
                        break;
                    case 1:
                        rareRank = reader.ReadPackInt32();
                        break;
                    case 0:
                        GmFlg = reader.ReadBool();
                        break;
                    case 24:
                        eventBattleId = reader.ReadPackInt32();
                        break;
                    case 2:
                        limitedAt = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    case 3:
                        parentObjectId = reader.ReadPackInt32();
                        break;
                    case 4:
                        RideCharacterLook = reader.ReadParameterPacket<RideCharacterAvatarLookParameter>();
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
