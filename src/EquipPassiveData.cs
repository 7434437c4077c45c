namespace Briletro
{
	/// <summary>
	/// 装備パッシブの名前
	/// </summary>
	public class EquipPassiveData : IdData
	{
		//! 効果ごとの名前
		public string[] names;
	}
}
