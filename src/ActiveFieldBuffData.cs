namespace Briletro
{
	/// <summary>
	/// 有効なフィールドバフ1つ: its id in the ability effect master.
	/// </summary>
	public class ActiveFieldBuffData
	{
		public int fieldBuffId;
	}
}
