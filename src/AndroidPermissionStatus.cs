namespace Briletro
{
	/// <summary>
	/// Android向け、パーミッション権限状態
	/// </summary>
	public enum AndroidPermissionStatus : int
	{
		/// <summary>
		/// NotDetermined is 0, so a default value means the user has not been asked yet.
		/// </summary>
		NotDetermined = 0,  // 未設定
		Denied = 1,         // 拒否
		Authorized = 2,     // 承認
	}
}
