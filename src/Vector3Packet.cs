/*
 * Sends a three-float vector as parameters 158, 159 and 160 for x, y and z. Write emits all three,
 * and Read fills whichever arrive, leaving missing components at 0.
 */
namespace Briletro
{
	public class Vector3Packet : ParameterPacketBase
	{
		public float x;
		public float y;
		public float z;

		public Vector3Packet() { }

		public Vector3Packet(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override void Read(NetworkReader reader)
		{
			//---------- Read EventCode ----------
			reader.ReadEventCode();

			//---------- Read Parameters ----------
			int paramCount = reader.ReadParameterCount();
			for (int iParam = 0; iParam < paramCount; ++iParam)
			{
				int code = reader.ReadParameterCode();
				switch (code)
				{
					case 158: this.x = reader.ReadFloat(); break;
					case 159: this.y = reader.ReadFloat(); break;
					case 160: this.z = reader.ReadFloat(); break;

					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			// The count of 3 must match the three code/value pairs below, because Read loops
			// exactly that many times on the receiving side.
			writer.WriteParameterCount(3);

			writer.WriteParameterCode(158); writer.WriteFloat(x);
			writer.WriteParameterCode(159); writer.WriteFloat(y);
			writer.WriteParameterCode(160); writer.WriteFloat(z);
		}
	}
}
