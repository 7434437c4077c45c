namespace Briletro
{
	/// <summary>
	/// カジノのナンバーズチケット一枚: its digits and whether it was exchanged.
	/// </summary>
	public class CasinoNumbersParameter
	{
		public byte[] number;
		public bool isExchange;
	}
}
