namespace Briletro
{

/// <summary>
/// マッチング共通パラメータ変更
/// </summary>
public class MatchingChangedEvent : EventPacketBase
{
	/// <summary>ルーム最大人数 </summary>
	public int maxPeople;

	/// <summary> ルーム現在人数 </summary>
	public int currentPeople;

	/// <summary> ルーム消滅残り時間 </summary>
	public int remainingTime;

	/// <summary> ルーム最小人数 </summary>
	public int minPeople;

	/// <summary> 協力プレイのオンオフ情報 </summary>
	public bool AssistOn;

	/// <summary> ホストのプレイヤーID </summary>
	public int HostCharacterId;

	/// <summary>
	/// MatchingChangedEventのコンストラクタ
	/// </summary>
	public MatchingChangedEvent()
	{
	}

	/// <summary>
	/// イベントコードの取得
	/// </summary>
	/// <returns>イベントコード</returns>
	public override EventCode GetEventCode()
	{
		// This must stay matched to the code the dispatcher maps to this class.
		return EventCode.MatchingChanged;
	}

	/// <summary>
	/// 読み込み
	/// </summary>
	/// <param name="reader">読み込み用</param>
	public override void Read( NetworkReader reader )
	{
		// The event code is consumed so that the parameter count follows.
		reader.ReadEventCode();
		var parameterCount = reader.ReadParameterCount();
		for ( int i = 0; i < parameterCount; ++i )
		{
			var parameterCode = reader.ReadParameterCode();
			switch ( parameterCode )
			{
				case ParameterCode.MaxPeople: maxPeople = reader.ReadPackInt32(); break;
				case ParameterCode.CurrentPeople: currentPeople = reader.ReadPackInt32(); break;
				case ParameterCode.RemainingTime: remainingTime = reader.ReadPackInt32(); break;
				case ParameterCode.MinPeople: minPeople = reader.ReadPackInt32(); break;
				// AssistOn is read as a bool and is false when the tag is absent.
				case ParameterCode.AssistOn: AssistOn = reader.ReadBool(); break;
				// The tag name is spelled HostCharacterid, and the same constant is used in
				// MatchingStartEvent.
				case ParameterCode.HostCharacterid: HostCharacterId = reader.ReadPackInt32(); break;
				// Skipping unknown tags keeps later tags at their correct offsets.
				default: reader.SkipParameter(); break;
			}
		}
	}
}

}
