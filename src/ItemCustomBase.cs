/*
 * Carries an accessory's customisation: sub-colours as a byte array, position, rotation and scale
 * as nested vector packets, a mirror flag, and an optional standard-position packet. Codes 2 to 6
 * are always written, while code 7 is written only when AccessoryStandardPosition is set. Read
 * accepts the same codes in any order and skips others. The Unity-based constructor converts
 * engine vectors into the wire types.
 */
namespace Briletro
{
    public class ItemCustomBase : ParameterPacketBase
    {
        private const int SubColorLen = 4;

        public byte[] SubColor;
        public Vector3Parameter Position;
        public Vector3Parameter Rotation;
        public Vector3Parameter Scale;
        public bool Mirror;
        public AccessoryStandardPositionParameter AccessoryStandardPosition;

        public ItemCustomBase() { }
        /// <summary>
        /// Copies the x, y and z components of each Vector3 into a new Vector3Parameter, so later
        /// changes to the caller's vectors do not affect this object. subColor, by contrast, is
        /// stored as a reference.
        /// </summary>
        public ItemCustomBase(byte[] subColor, UnityEngine.Vector3 position, UnityEngine.Vector3 rotation, UnityEngine.Vector3 scale, bool mirror, AccessoryStandardPositionType accessoryStandardPosition)
        {
            this.SubColor = subColor;
            this.Position = new Vector3Parameter(position.x, position.y, position.z);
            this.Rotation = new Vector3Parameter(rotation.x, rotation.y, rotation.z);
            this.Scale = new Vector3Parameter(scale.x, scale.y, scale.z);
            this.Mirror = mirror;
            // With None, AccessoryStandardPosition stays null, so Write declares 5 pairs and omits
            // code 7.
            if (accessoryStandardPosition != AccessoryStandardPositionType.None)
            {
                this.AccessoryStandardPosition = new AccessoryStandardPositionParameter(accessoryStandardPosition);
            }
        }

        // Readメソッド: MessagePackでRead処理を独自に行う
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                byte parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 2:
                        // The byte array is taken at whatever length arrives; Read does not check
                        // it against any fixed size.
                        this.SubColor = reader.ReadByteArray();
                        break;
                    case 3:
                        this.Position = reader.ReadParameterPacket<Vector3Parameter>();
                        break;
                    case 4:
                        this.Rotation = reader.ReadParameterPacket<Vector3Parameter>();
                        break;
                    case 5:
                        this.Scale = reader.ReadParameterPacket<Vector3Parameter>();
                        break;
                    case 6:
                        this.Mirror = reader.ReadBool();
                        break;
                    case 7:
                        // Assigned only when code 7 is present. Otherwise the field keeps its
                        // earlier value, which is null on a newly constructed object.
                        this.AccessoryStandardPosition = reader.ReadParameterPacket<AccessoryStandardPositionParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        // Writeメソッド: MessagePackでWrite処理を独自に行う
        public override void Write(NetworkWriter writer)
        {
            // Codes 2 to 6 are always written, and code 7 adds one. For example, a set standard
            // position gives a count of 6, and a null one gives 5.
            int cnt = 5;
            if (AccessoryStandardPosition != null)
            {
                cnt++;
            }
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(cnt);
            writer.WriteParameterCode(2);
            // SubColor is written in full, so it must be non-null because its Length is read.
            writer.WriteByteArray(this.SubColor, 0, this.SubColor.Length);
            writer.WriteParameterCode(3);
            writer.WriteParameterPacket(this.Position);
            writer.WriteParameterCode(4);
            writer.WriteParameterPacket(this.Rotation);
            writer.WriteParameterCode(5);
            writer.WriteParameterPacket(this.Scale);
            writer.WriteParameterCode(6);
            writer.WriteBool(this.Mirror);
            // Uses the same null test that raised cnt, so the declared count and the emitted pairs
            // stay equal.
            if (AccessoryStandardPosition != null)
            {
                writer.WriteParameterCode(7);
                writer.WriteParameterPacket(this.AccessoryStandardPosition);
            }
        }
    }
}
