/*
 * Decodes the result of a box gacha reset: Read keeps parameter 0 as a byte-sized
 * BoxGachaResetResult and skips any other parameter.
 */
namespace Briletro
{
	/// <summary>
	/// ボックスガチャのリセット結果.
	/// </summary>
	public class BoxGachaResetEvent : EventPacketBase
	{
		public BoxGachaResetResult Result;

		public override EventCode GetEventCode()
		{
			return EventCode.BoxGachaReset;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0:
					// If parameter 0 is missing, Result stays at Success, the zero default.
					Result = (BoxGachaResetResult)reader.ReadByte();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}
	}
}
