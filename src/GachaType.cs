namespace Briletro
{
	/// <summary>
	/// ガチャメニューで使うガチャの種類
	/// </summary>
	public enum GachaType
	{
		/// <summary>
		/// Implicit ordering is not used; each type has a fixed number, 0 to 3.
		/// </summary>
		Default = 0,
		Stepup = 1,
		Ticket = 2,
		Free = 3,
	} // enum GachaType
} // namespace Briletro
