namespace Briletro
{
	/// <summary>
	/// Traits of a map gimmick: shown from the start (Visible), opened and closed by the player
	/// as an action point (OpenCloseGimmick).
	/// </summary>
	[System.Flags]
	public enum MapGimmickFlag
	{
		None = 0,
		Visible = 1,
		OpenCloseGimmick = 2,
	}
}
