namespace Briletro
{
	/// <summary>
	/// ゲーム共通の定数
	/// </summary>
	public static class GameConstant
	{
		/// <summary>
		/// 装備部位のボーン名, indexed by EquipmentBoneType.
		/// </summary>
		public static readonly string[] EquipmentAreaBoneNames = System.Enum.GetNames(typeof(EquipmentBoneType));
	}
}
