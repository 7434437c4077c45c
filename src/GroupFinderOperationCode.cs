namespace Briletro
{
	/// <summary>
	/// Operation a group finder reply answers (GroupFinderEvent).
	/// </summary>
	public enum GroupFinderOperationCode : byte
	{
		GroupStateInfo,
		FixGroup,
		FixGroupCancel,
	}
}
