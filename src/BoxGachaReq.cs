namespace Briletro
{
	/// <summary>
	/// ボックスガチャの要求: draw from a box (BoxGachaItemGet, with the number of draws), reset it
	/// (BoxGachaReset) or ask for what is left in it (BoxGachaItemList).
	/// </summary>
	public class BoxGachaReq : RequestPacketBase
	{
		private RequestCode _requestCode;
		public int BoxGachaId;
		public int OrderCount;

		public BoxGachaReq(RequestCode requestCode, int boxGachaId)
		{
			_requestCode = requestCode;
			BoxGachaId = boxGachaId;
		}

		public override RequestCode GetRequestCode()
		{
			return _requestCode;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(BoxGachaId);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(OrderCount);
		}
	}
}
