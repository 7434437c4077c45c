namespace Briletro
{
	/// <summary>
	/// アニメーションブレンドブレンドパラメータ種別
	/// </summary>
	/// <remarks>
	/// インスペクター設定でByte配列として登録可能なクラスに埋め込むため
	/// Enumの値は必ず連番になるよう記述する（本elemとして.1→2で登録したものを、再登録で.1→3にしたり、変更することも禁止）
	/// </remarks>
	public enum AnimationBlendParameterType
	{
		/// <summary>
		/// Starts at 1 for byte-array inspector storage; Max is one past the last real entry.
		/// </summary>
		MoveElapsedTime = 1,    // 移動した時間
		Max,

	}
}
