namespace Briletro
{
	/// <summary>
	/// The folder a single model is read from: a gimmick (models/gimmick/), an effect (effects/),
	/// or None for a path given as is.
	/// </summary>
	public enum ModelCategory
	{
		None,
		Gimmick,
		Effect,
	}
}
