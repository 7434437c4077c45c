namespace Briletro
{
	/// <summary>
	/// プレゼントボックスの要求: what it holds (ReferenceDeliveryBox), take one present
	/// (TakeDeliveryBox, by its box id) or all (TakeAllDeliveryBox).
	/// </summary>
	public class DeliveryBoxReq : RequestPacketBase
	{
		private RequestCode _requestCode;
		public long BoxId;

		public DeliveryBoxReq(RequestCode requestCode, long boxId)
		{
			_requestCode = requestCode;
			BoxId = boxId;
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
			writer.WritePackInt64(BoxId);
		}
	}
}
