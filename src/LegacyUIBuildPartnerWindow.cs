namespace Briletro
{
	/// <summary>
	/// パートナー育成ウィンドウ. Only its status kinds are used by the partner state list data.
	/// </summary>
	public partial class LegacyUIBuildPartnerWindow
	{
		//! 育成するステータスの種類 (the partner build-up filters: Life, Power, MagicPower, Vitality, MagicVitality).
		public enum StatusType
		{
			Life,
			Power,
			MagicPower,
			Vitality,
			MagicVitality,
		}
	}
}
