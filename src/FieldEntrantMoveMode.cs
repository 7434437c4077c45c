namespace Briletro
{
	/// <summary>
	/// How an entrant moves when it appears in the field (FieldEntrantEvent).
	/// </summary>
	public enum FieldEntrantMoveMode : byte
	{
		Stop,
	}
}
