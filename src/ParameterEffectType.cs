namespace Briletro
{
	/// <summary>
	/// The kind of a status effect in battle, the type number the server sends with it
	/// (ParameterEffectInfoPacket.type).
	/// </summary>
	public enum ParameterEffectType
	{
		None,
	}
}
