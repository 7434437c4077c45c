/*
 * Pairs an enum parameter name with an integer value, encoded as two numbered parameters: code 1
 * for the name and code 2 for the value.
 */
namespace Briletro
{
	public class TradeIntParameter : ParameterPacketBase
	{
		public IntParamName		ParamName;
		public int				Value;

		public TradeIntParameter() { }

		public TradeIntParameter( IntParamName name, int value )
		{
			this.ParamName = name;
			this.Value = value;
		}

		// ---------- ParameterPacketBase ----------
		public override void Read(NetworkReader reader)
		{
			// EventCode
			reader.ReadEventCode();

			// Paramerters
			int paramCount = reader.ReadParameterCount();
			for (int i = 0; i < paramCount; ++i)
			{
				int code = reader.ReadParameterCode();
				switch (code)
				{
					// The name travels as a single byte and is cast back to the enum, so this cast
					// and Write's byte cast must agree.
					case 1: this.ParamName = (IntParamName)reader.ReadByte(); break;
					case 2: this.Value = reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);

			int paramCount = 2;
			writer.WriteParameterCount(paramCount);

			writer.WriteParameterCode(1); writer.WriteByte((byte)this.ParamName);
			writer.WriteParameterCode(2); writer.WriteInt(this.Value);
		}
	}
}
