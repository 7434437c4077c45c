using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// キャラクターのカスタマイズ: for now only the default dyeing color that items start with.
	/// </summary>
	public partial class CharacterCustom
	{
		//! 染色なしの色 (白 = 元の色のまま)
		public static readonly Color32 ColorsDefaultColor = new Color32(255, 255, 255, 255);
	}
}
