namespace Briletro
{
	/// <summary>
	/// パッシブ(アビリティ)一覧の表示. The job weapon screens use its text of an ability effect's
	/// value, shown after the ability's name.
	/// </summary>
	public class UIPassiveList
	{
		//! アビリティ効果の値の表示 (例: "+15").
		public static string GetAbillityEffectValue(AbilityEffectData abilityEffectData, FieldMessageResource messageResource)
		{
			return abilityEffectData.value >= 0 ? "+" + abilityEffectData.value : abilityEffectData.value.ToString();
		}
	}
}
