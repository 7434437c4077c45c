namespace Briletro
{
	/// <summary>
	/// モデルの種類: a whole character (Actor), a part hung on another model (Accessory: weapons,
	/// accessories), or a gimmick or effect model with no skeleton of its own.
	/// </summary>
	public enum ModelType
	{
		Actor,
		Accessory,
		Gimmick,
	}
}
