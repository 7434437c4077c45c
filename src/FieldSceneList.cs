namespace Briletro
{
	/// <summary>
	/// The players of the field's own scripts and tutorials (FieldMain.sceneList).
	/// </summary>
	public class FieldSceneList
	{
	}
}
