namespace Briletro
{
	/// <summary>
	/// アルストカードの所持データ, held by UserData; nothing reads its contents yet.
	/// </summary>
	public class AlstCardInventory
	{
	}
}
