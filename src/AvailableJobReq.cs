/*
 * Writes the request for the available jobs as its request code followed by a parameter count of
 * zero.
 */
namespace Briletro
{
	/// <summary>
	/// 就ける役職の一覧の要求; answered by JobListEvent.
	/// </summary>
	public class AvailableJobReq : RequestPacketBase
	{
		public override RequestCode GetRequestCode()
		{
			return RequestCode.AvailableJob;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(0);
		}
	}
}
