namespace Briletro
{
	/// <summary>
	/// A request that names one thing by its id: the quest reward of the reward shop, the chest,
	/// harvest or treasure of the trade menu (0 where there is nothing to name).
	/// </summary>
	public class TradeIdReq : RequestPacketBase
	{
		private RequestCode _requestCode;
		public int Id;

		public TradeIdReq(RequestCode requestCode, int id)
		{
			_requestCode = requestCode;
			Id = id;
		}

		public override RequestCode GetRequestCode()
		{
			return _requestCode;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(1);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(Id);
		}
	}
}
