namespace Briletro
{
	/// <summary>
	/// 有効な絆の情報, held by UserData; nothing reads its contents yet.
	/// </summary>
	public class ActiveBondData
	{
	}
}
