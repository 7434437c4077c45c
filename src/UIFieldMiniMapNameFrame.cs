namespace Briletro
{
	/// <summary>
	/// The frame by the field's mini map that names the place the player is in.
	/// </summary>
	public class UIFieldMiniMapNameFrame
	{
		//! 表示中の地名
		public string placeName = string.Empty;

		public void setPlaceName(string name)
		{
			placeName = name ?? string.Empty;
		}
	}
}
