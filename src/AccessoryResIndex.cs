namespace Briletro
{
	/// <summary>
	/// アクセサリーのリソースインデックス
	/// </summary>
	public enum AccessoryResIndex
	{
		Mesh = 0,		// メッシュ
		Tex,			// テクスチャ
		UtilTex,		// ユーティリティテクスチャ
		PhysicsBone,	// 物理挙動ボーン
		Motion,			// モーション
		/// <summary>
		/// Max equals the count of real entries (5), so it can size a per-resource array.
		/// </summary>
		Max,			// 最大
	}
}
