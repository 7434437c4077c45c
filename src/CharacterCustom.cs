using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Shared values of the character customisers (HumanCustom, MonsterCustom, dye data): so far the
	/// colour a dye slot holds when nothing is set (white, which leaves the texture as it is).
	/// </summary>
	public static class CharacterCustom
	{
		public static readonly Color ColorsDefaultColor = Color.white;
	}
}
