namespace Briletro
{
	/// <summary>
	/// NumberRawImageの数字をどこに寄せるか.
	/// </summary>
	public enum NumberRawImageAnchor
	{
		Left,
		Center,
		Right,
	}
}
