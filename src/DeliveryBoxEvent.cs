/*
 * Decodes a delivery-box event from the network, keeping only the array of login-bonus parameters
 * and skipping every other parameter in the stream.
 */
namespace Briletro
{
	public class DeliveryBoxEvent : EventPacketBase
	{
		public LoginBonusParameter[] BonusItems;

		public DeliveryBoxEvent() { }

		public override EventCode  GetEventCode()
		{
			return EventCode.DeliveryBox;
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
					// Code 52 carries the bonus array, so BonusItems stays null when the event has
					// no code 52.
					case 52: this.BonusItems = reader.ReadParameterPacketArray<LoginBonusParameter>(); break;

					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
