namespace Briletro
{
	/// <summary>
	/// What a party info notice is about (PartyInfoEvent), read as a packed int; the files name no
	/// value.
	/// </summary>
	public enum PartyNotifyType
	{
	}
}
