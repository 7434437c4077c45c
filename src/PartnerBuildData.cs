namespace Briletro
{
	/// <summary>
	/// パートナー育成データ, held by UserData; nothing reads its contents yet.
	/// </summary>
	public class PartnerBuildData
	{
	}
}
