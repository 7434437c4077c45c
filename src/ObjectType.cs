namespace Briletro
{
	/// <summary>
	/// Kind of object an id belongs to in the field (FieldEntrantEvent, MoveEvent...), read as a
	/// byte; the files name no value.
	/// </summary>
	public enum ObjectType : byte
	{
	}
}
