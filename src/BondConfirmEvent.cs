/*
 * Decodes the server's answer to this player's reply to a bond invite: Read walks the packet's
 * parameters, keeps the Result code as a BondConfirmResult and skips any other parameter.
 */
namespace Briletro
{
	/// <summary>
	/// The server's answer to this player's reply to a bond invite (SendBondConfirm).
	/// </summary>
	public class BondConfirmEvent : EventPacketBase
	{
		public enum BondConfirmResult
		{
			SUCCESS,
			ERROR_MY_LIMIT,
			CANCEL,
			ERROR_TARGET_AFFILIATE,
			ERROR_BOND_LIMIT,
			SERVER_BUSY,
		}

		public BondConfirmResult result;

		public BondConfirmEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.BondConfirm;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					// Members count from SUCCESS = 0, so the server's 4 reads as ERROR_BOND_LIMIT;
					// a packet without Result leaves result at SUCCESS.
					case ParameterCode.Result: result = (BondConfirmResult)reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
