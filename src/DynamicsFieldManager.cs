namespace Briletro
{
	//===============================================================
	//! 揺れもの（ダイナミクス）に働く力場の管理.
	//===============================================================
	public static class DynamicsFieldManager
	{
		//-----------------------------------------------------------
		// @name 初期化・終了.
		//-----------------------------------------------------------
		//! @brief 初期化.
		//! No file registers a field, so there is nothing to set up or hold.
		public static void Initialize()
		{
		}

		//! @brief 終了.
		public static void Terminate()
		{
		}
	}
}
