namespace Briletro
{
	/// <summary>
	/// Result of a house-room entry (TryEnterHouseRoomEvent).
	/// </summary>
	public enum EnterHouseRoomResult : byte
	{
		Success,
		Failure,
		NotCreateRoom,
		Max_Member,
	}
}
