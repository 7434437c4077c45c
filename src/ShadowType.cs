namespace Briletro
{
	/// <summary>
	/// 影の表示設定 (config)
	/// </summary>
	public enum ShadowType
	{
		None,
		Circle,
		Soft,
	}
}
