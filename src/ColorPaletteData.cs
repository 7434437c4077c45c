using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 染色の色1件
	/// </summary>
	public class ColorPaletteData : IdData
	{
		public Color32 color;
	}
}
