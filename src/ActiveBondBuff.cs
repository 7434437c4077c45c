namespace Briletro
{
	/// <summary>
	/// 有効な絆バフ, held by UserData; nothing reads its contents yet.
	/// </summary>
	public class ActiveBondBuff
	{
	}
}
