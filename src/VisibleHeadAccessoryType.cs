namespace Briletro
{
	/// <summary>
	/// 頭アクセサリーの表示設定 (config): shown for everyone, nobody, only the player or only the
	/// partner.
	/// </summary>
	public enum VisibleHeadAccessoryType
	{
		Visible,
		Invisible,
		VisiblePlayer,
		VisiblePartner,
	}
}
