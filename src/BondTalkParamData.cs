namespace Briletro
{
	/// <summary>
	/// 絆の会話パラメータデータ, held by UserData; nothing reads its contents yet.
	/// </summary>
	public class BondTalkParamData
	{
	}
}
