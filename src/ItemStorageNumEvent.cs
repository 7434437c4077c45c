/*
 * Decodes an item storage count event into five integer fields. Read takes the event code, then a
 * counted list of tagged parameters, storing each known one and skipping the rest.
 */
namespace Briletro
{
	/// <summary>
	/// アイテムストレージの所持数イベント
	/// </summary>
	public class ItemStorageNumEvent : EventPacketBase
	{
		/// <summary> 現在のアイテム所持数 </summary>
		public int NowStorageNum;

		/// <summary> 最大アイテム所持数 </summary>
		public int MaxStorageNum;

		/// <summary> 最大ストレージ数(無料) </summary>
		public int MaxFreeStorageNum;

		/// <summary> 最大ストレージ数(有料) </summary>
		public int MaxPaidStorageNum;

		/// <summary> 有料最大ストレージ数(現在値) </summary>
		public int PaidStorageLimit;

		/// <summary>
		/// アイテムストレージの所持数イベント
		/// </summary>
		public ItemStorageNumEvent() { }

		public override EventCode GetEventCode() { return EventCode.ItemStorageNum; }

		public override void Read(NetworkReader reader)
		{
			// The event code read here is discarded; only GetEventCode identifies this type.
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; ++i)
			{
				var parameterCode = reader.ReadParameterCode();
				switch (parameterCode)
				{
					case ParameterCode.NowStorageNum: NowStorageNum = reader.ReadPackInt32(); break;
					case ParameterCode.MaxStorageNum: MaxStorageNum = reader.ReadPackInt32(); break;
					case ParameterCode.MaxFreeStorageNum: MaxFreeStorageNum = reader.ReadPackInt32(); break;
					case ParameterCode.MaxPaidStorageNum: MaxPaidStorageNum = reader.ReadPackInt32(); break;
					case ParameterCode.PaidStorageLimit: PaidStorageLimit = reader.ReadPackInt32(); break;
					// Unknown codes are skipped, so the loop still takes one parameter per pass. A
					// field whose code never arrives keeps its previous value, which is 0 on a new
					// instance. For example, a count of 3 carrying NowStorageNum, an unknown code
					// and MaxStorageNum sets those two fields, skips the middle one and leaves the
					// other three at 0.
					default: reader.SkipParameter(); break;
				}
			}
		}
	}

}
