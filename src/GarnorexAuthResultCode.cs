namespace Briletro
{
	/// <summary>
	/// Result of the sign-in plugin (GarnorexAuthObject.GetResultCode); Failed until a result arrives.
	/// </summary>
	public enum GarnorexAuthResultCode
	{
		Success,
		Failed,
		ErrorNetwork,
		ErrorNetworkOfficialSite,
		ErrorCreate,
		ErrorGetPasscode,
		ErrorGarnorexId,
		ErrorGarnorexToken,
		Maintenance,
		ErrorCantFindGoogleAccount,
		IntentAccessPermission,
		ErrorPermissionCancelled,
	}
}
