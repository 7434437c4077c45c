/*
 * Builds a request that writes only its store-box request code and a parameter count of zero, so
 * the header is the whole body.
 */
namespace Briletro
{
	public class ReferenceStoreBoxReq : RequestPacketBase
	{
		public ReferenceStoreBoxReq() { }

		public override RequestCode GetRequestCode()
		{
			return RequestCode.ReferenceStoreBox;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(this.GetRequestCode());
			writer.WriteParameterCount(0);
		}
	}
}
