namespace Briletro
{
	/// <summary>
	/// 装着石封印を行った結果
	/// </summary>
	public class OpenJewelAttachmentEvent : EventPacketBase
	{
		/// <summary>
		/// 装着石封印の結果
		/// </summary>
		public enum OpenJewelAttachmentResult : byte
		{
			/// <summary>
			/// As the first member without an explicit value, this is 0, so a result that is absent
			/// or zero reads as ToolRateFailure. Inserting members earlier would shift every byte
			/// value.
			/// </summary>
			ToolRateFailure,

			/// <summary> 成功 </summary>
			Success,

			/// <summary> 失敗 </summary>
			Failure,

			/// <summary> 装着している武器より制限レベルが足りていない</summary>
			ShortfallOfEquipLevel,

			/// <summary> 装着している武器より制限開放回数が足りていない</summary>
			ShortfallOfEquipLimitBreak,

			/// <summary> ゼールを持っていない </summary>
			HaveNotZell,

			/// <summary> サーバー側にアイテムがない </summary>
			NotFoundItem,
		}

		/// <summary> オープンしたか </summary>
		public OpenJewelAttachmentEvent.OpenJewelAttachmentResult Result;

		/// <summary>
		/// OpenJewelAttachmentEventのコンストラクタ
		/// </summary>
		public OpenJewelAttachmentEvent()
		{ }

		/// <summary>
		/// イベントコードの取得
		/// </summary>
		/// <returns>イベントコード</returns>
		public override EventCode GetEventCode() { return EventCode.OpenJewelAttachment; }

		/// <summary>
		/// 読み込み
		/// </summary>
		/// <param name="reader">読み込み用</param>
		public override void Read( NetworkReader reader )
		{
			// The event code is consumed before the count.
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for ( int i = 0; i < parameterCount; ++i )
			{
				var parameterCode = reader.ReadParameterCode();
				// The result is read as one byte under the generic Result tag.
				if ( parameterCode == ParameterCode.Result )
				{
					Result = (OpenJewelAttachmentEvent.OpenJewelAttachmentResult)reader.ReadByte();
					// The continue statement skips to the next tag once the value is read.
					continue;
				}
				else
				{
					// Other tags are skipped so the reader stays aligned.
					reader.SkipParameter();
				}
			}
		}
	}
}
