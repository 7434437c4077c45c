namespace Briletro
{
	/// <summary>
	/// アニメーションブレンドツリー種別
	/// </summary>
	/// <remarks>
	/// インスペクター設定でByte配列として登録可能なクラスに埋め込むため
	/// Enumの値は必ず連番になるよう記述する（本elemとして.1→2で登録したものを、再登録で.1→3にしたり、変更することも禁止）
	/// </remarks>
	public enum AnimationBlendTreeType
	{
		/// <summary>
		/// Starts at 1 and must stay sequential for byte-array inspector storage; append new types
		/// after Direct.
		/// </summary>
		Simple1D = 1,   // 1Dブレンド
		SimpleDirectional2D,
		FreeformDirectional2D,
		FreeformCartesian2D,
		Direct,
	}
}
