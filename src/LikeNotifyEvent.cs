namespace Briletro
{
	/// <summary>
	/// LikeNotifyコールでのイベントの結果。
	/// </summary>
	public class LikeNotifyEvent : EventPacketBase
	{
		/// <summary> 送信したプレイヤーのChara_id </summary>
		public int SenderObjectId;

		/// <summary> その日のいいね合計数 </summary>
		public int CountInDay;

		/// <summary> 今回増減したいいねの数 </summary>
		public int Increment;

		/// <summary> 今までに送られたいいねの合計値 </summary>
		public int TotalPoint;

		/// <summary> 送信者の名前 </summary>
		public string SenderName;

		/// <summary>
		/// LikeNotifyEventのコンストラクタ
		/// </summary>
		public LikeNotifyEvent()
		{
		}

		/// <summary>
		/// イベントコードの取得
		/// </summary>
		/// <returns>イベントコード</returns>
		public override EventCode GetEventCode()
		{
			// This must match the code the dispatcher uses to choose this class for Like
			// notifications.
			return EventCode.LikeNotify;
		}

		/// <summary>
		/// 読み込み
		/// </summary>
		/// <param name="reader">読み込み用</param>
		public override void Read( NetworkReader reader )
		{
			// The event code is consumed so that the stream is positioned at the parameter count.
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for ( int i = 0; i < parameterCount; ++i )
			{
				var parameterCode = reader.ReadParameterCode();
				switch ( parameterCode )
				{
					case ParameterCode.SenderObjectId: SenderObjectId = reader.ReadPackInt32(); break;
					case ParameterCode.CountInDay: CountInDay = reader.ReadPackInt32(); break;
					// The IncrementValue tag fills Increment. The field is a signed int because
					// its comment allows a decrease as well as an increase.
					case ParameterCode.IncrementValue: Increment = reader.ReadPackInt32(); break;
					case ParameterCode.TotalPoint: TotalPoint = reader.ReadPackInt32(); break;
					// SenderName stays null when the tag is absent.
					case ParameterCode.SenderName: SenderName = reader.ReadString(); break;
					// Unknown tags are skipped so that later known tags are read at the right
					// offsets.
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
