namespace Briletro
{
	/// <summary>
	/// Currency a gacha draw is paid with (GachaParam); the files name no value.
	/// </summary>
	public enum WebCoinType
	{
	}
}
