namespace Briletro
{
	/// <summary>
	/// 合成素材枠情報, held by UserData; nothing reads its contents yet.
	/// </summary>
	public class ComposeSlotList
	{
	}
}
