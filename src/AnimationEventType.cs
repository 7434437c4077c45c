namespace Briletro
{
    /// <summary>
    /// アニメーションイベント種別
    /// </summary>
    /// <remarks>
    /// インスペクター設定でByte配列として登録可能なクラスに埋め込むため
    /// Enumの値は必ず連番になるよう記述する（本elemとして.1→2で登録したものを、再登録で.1→3にしたり、変更することも禁止）
    /// </remarks>
    public enum AnimationEventType : int
	{
		/// <summary>
		/// Starts at 1 with implicit sequential values, so insert nothing in the middle; append
		/// after IgnoreLookAt.
		/// </summary>
		IgnoreMove = 1,
		FootPrint,
		Loop,
		Effect,
		SE,
        IgnoreLookAt,
	}
}
