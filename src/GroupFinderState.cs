namespace Briletro
{
	/// <summary>
	/// State of a group finder entry, read as a byte (GroupFinderEvent); the files name no value.
	/// </summary>
	public enum GroupFinderState : byte
	{
	}
}
