/*
 * Carries one placed housing object (master id, position number, Y rotation, adjustment bytes and
 * fall-off flag) as five tagged parameters with codes 0 to 4, read and written symmetrically.
 */
namespace Briletro
{
	public class HousingEditObjectParameter : ParameterPacketBase
	{
		public int ObjectMstId;

		public int ObjPosNumber;

		public byte RotY;

		public byte[] AdjustList;

		public bool EnableFallOff;

		public HousingEditObjectParameter()
		{
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0:
					ObjectMstId = reader.ReadPackInt32();
					break;
				case 1:
					ObjPosNumber = reader.ReadPackInt32();
					break;
				case 2:
					// RotY is a single byte on the wire in both directions, so it holds 0 to 255.
					RotY = reader.ReadByte();
					break;
				case 3:
					AdjustList = reader.ReadByteArray();
					break;
				case 4:
					EnableFallOff = reader.ReadBool();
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
			writer.WriteParameterCount(5);
			writer.WriteParameterCode(0);
			writer.WriteInt(ObjectMstId);
			writer.WriteParameterCode(1);
			writer.WriteInt(ObjPosNumber);
			writer.WriteParameterCode(2);
			writer.WriteByte(RotY);
			writer.WriteParameterCode(3);
			// AdjustList must be non-null here because its Length is read. An empty array still
			// writes code 3, passing a length of 0.
			writer.WriteByteArray(AdjustList, 0, AdjustList.Length);
			writer.WriteParameterCode(4);
			writer.WriteBool(EnableFallOff);
		}
	}
}
