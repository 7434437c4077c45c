/*
 * Where a RectTransform attaches in its parent: nine fixed points plus two stretches, numbered 0
 * to 10 in declared order.
 */
namespace Briletro
{
	/// <summary>
	/// RectTransformを親のどこに付けるか. ファイルによって綴りの違うものは同じ値の別名にしてある.
	/// </summary>
	public enum RectTransformAnchor
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
		//! 親いっぱいに広げる.
		StretchAll,
		//! 下辺に沿って横に広げる.
		BottomStrech,

		/// <summary>
		/// Each alias shares its target's value, so they compare equal and turning one into text
		/// may give either name.
		/// </summary>
		TOP_LEFT = TopLeft,
		Top_Left = TopLeft,
		UpperCenter = Top,
		CenterLeft = Left,
		LeftCenter = Left,
		MiddleLeft = Left,
		MIDDLE_LEFT = Left,
		MiddleCenter = Center,
		center = Center,
		CenterRight = Right,
		MiddleRight = Right,
		RightMiddle = Right,
		BOTTOM_LEFT = BottomLeft,
		LowerCenter = Bottom,
		RightBottom = BottomRight,
		Full = StretchAll,
		AllStrech = StretchAll,
		STRETCH_STRETCH = StretchAll,
	}
}
