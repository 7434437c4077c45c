namespace Briletro
{
	/// <summary>
	/// Nation of a character (StatusEvent), read as a byte; the files name no value.
	/// </summary>
	public enum NationType : byte
	{
	}
}
