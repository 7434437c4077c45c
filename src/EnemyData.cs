namespace Briletro
{
	/// <summary>
	/// The raid boss that a raid ranking entry (UIRaidItemData) was fought against.
	/// </summary>
	public class EnemyData
	{
	}
}
