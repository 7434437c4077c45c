using UnityEngine;

namespace Briletro
{
	/// <summary>
<<<<<<< HEAD
	/// キャラクターのカスタマイズ: for now only the default dyeing color that items start with.
	/// </summary>
	public partial class CharacterCustom
	{
		//! 染色なしの色 (白 = 元の色のまま)
		public static readonly Color32 ColorsDefaultColor = new Color32(255, 255, 255, 255);
=======
	/// Shared values of the character customisers (HumanCustom, MonsterCustom, dye data): so far the
	/// colour a dye slot holds when nothing is set (white, which leaves the texture as it is).
	/// </summary>
	public static class CharacterCustom
	{
		public static readonly Color ColorsDefaultColor = Color.white;
>>>>>>> util
	}
}
