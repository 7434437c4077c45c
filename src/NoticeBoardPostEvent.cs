namespace Briletro
{
	/// <summary>
	/// 掲示板を投稿するAPIの結果
	/// </summary>
	public class NoticeBoardPostEvent : EventPacketBase
	{
		/// <summary> 掲示板に文章を投稿する結果の種類 </summary>
		public enum ResultEnum
		{
			/// <summary> 投稿成功 </summary>
			Success = 0,

			/// <summary> 空テキストや、以前のバージョンによる操作 </summary>
			Failed = 1,

			/// <summary> NGワード判定 </summary>
			FailedNGWord = 2,

			/// <summary> 管理/監視対象になっているユーザー </summary>
			FailedBAN = 3,

			/// <summary> 一日の投稿覧を超えていたら</summary>
			FailedPosted = 4,
		}

		/// <summary> テキストの投稿結果 </summary>
		public ResultEnum Result;

		/// <summary> 掲示板テキスト </summary>
		public NoticeBoardTextParameter Text;

		/// <summary>
		/// NoticeBoardPostEventのコンストラクタ
		/// </summary>
		public NoticeBoardPostEvent()
		{
		}

		/// <summary>
		/// イベントコードの取得
		/// </summary>
		/// <returns>イベントコード</returns>
		public override EventCode GetEventCode()
		{
			// This must stay paired with the dispatcher's mapping for post results.
			return EventCode.NoticeBoardPost;
		}

		/// <summary>
		/// 読み込み
		/// </summary>
		/// <param name="reader">読み込み用</param>
		public override void Read( NetworkReader reader )
		{
			// The event code is consumed before the parameters.
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for ( int i = 0; i < parameterCount; ++i )
			{
				var parameterCode = reader.ReadParameterCode();
				switch ( parameterCode )
				{
					// The Result tag is a packed int cast to ResultEnum. If the tag is missing the
					// value is 0, which reads as Success.
					case ParameterCode.Result: Result = (ResultEnum)reader.ReadPackInt32(); break;
					// Text stays null when the posted text is not returned.
					case ParameterCode.NoticeBoardPostText: Text = reader.ReadParameterPacket<NoticeBoardTextParameter>(); break;
					// Unknown tags are skipped so that later tags stay aligned.
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
