namespace Briletro
{
	//===============================================================
	//! アセット管理.
	//! Hardware starts it before ResourceManager and stops it after. The game's resources ship as
	//! plain files that ResourceManager reads, so there are no downloaded bundles to hold here.
	//===============================================================
	public static class AssetManager
	{
		//! @brief 初期化.
		public static void Initialize()
		{
		}

		//! @brief 終了.
		public static void Terminate()
		{
		}
	}
}
