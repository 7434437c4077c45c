/*
 * UIAnchor has no members of its own beyond its two nested enums.
 */
namespace Briletro
{
	/// <summary>
	/// UIWrap系の部品の基準点(どの端を座標に合わせるか).
	/// </summary>
	public class UIAnchor
	{
		public enum POSX
		{
			LEFT,
			CENTER,
			RIGHT,
		}

		public enum POSY
		{
			TOP,
			CENTER,
			BOTTOM,
		}
	}
}
