/*
 * Decodes the server's answer to this player's invite of another player into the bond: Read takes
 * the packet's Result parameter as a BondInviteResponseResult and skips every other parameter.
 */
namespace Briletro
{
	/// <summary>
	/// The server's answer to this player's bond invite of another player.
	/// </summary>
	public class BondInviteResponseEvent : EventPacketBase
	{
		public enum BondInviteResponseResult
		{
			SUCCESS,
			ERROR,
			ERROR_NOT_FOUND,
			ERROR_NOT_AFFILIATION,
			ERROR_TARGET_AFFILIATE,
			ERROR_NOT_CONNECT,
			ERROR_NOT_LEADER,
			ERROR_BOND_LIMIT,
			ERROE_TARGET_BOND_LIMIT,
		}

		public BondInviteResponseResult result;

		public BondInviteResponseEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.BondInviteResponse;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					// Members are numbered in order from SUCCESS = 0, so the server's 7 reads as
					// ERROR_BOND_LIMIT; without this parameter, result stays SUCCESS.
					case ParameterCode.Result: result = (BondInviteResponseResult)reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
