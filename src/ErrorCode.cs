namespace Briletro
{
	/// <summary>
	/// Error codes shown to the player. TextUtil.GetCommonErrorMsg maps int.MinValue + 1 through
	/// int.MinValue + 10 to messages 10001..10010; these are the ten network errors that
	/// PeerConnection.GetErrorCode reports.
	/// </summary>
	public enum ErrorCode : int
	{
		NetworkError = int.MinValue + 1,
		NetworkSecurityExceptionOnConnect,
		NetworkExceptionOnConnect,
		NetworkException,
		NetworkSendError,
		NetworkExceptionOnReceive,
		NetworkTimeoutDisconnect,
		NetworkDisconnectByServer,
		NetworkDisconnectByServerUserLimit,
		NetworkDisconnectByServerLogic,
	}
}
