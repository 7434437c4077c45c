namespace Briletro
{
	/// <summary>
	/// Starts or gives up matching: the operation (ParameterCode.Operation) and the kind of room
	/// (ParameterCode.Type).
	/// </summary>
	public class MatchingReq : RequestPacketBase
	{
		public MatchingOperation operation;
		public MatchingType type;

		public MatchingReq(MatchingOperation operation, MatchingType type)
		{
			this.operation = operation;
			this.type = type;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.Matching;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(ParameterCode.Operation);
			writer.WritePackInt32((int)operation);
			writer.WriteParameterCode(ParameterCode.Type);
			writer.WritePackInt32((int)type);
		}
	}
}
