namespace Briletro
{
	/// <summary>
	/// What the money window lists: Status shows the player's money from the inventory.
	/// </summary>
	public enum MoneyWindowType
	{
		Status,
	}
}
