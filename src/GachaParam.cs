/*
 * Decodes a gacha's id, continuation, start and end times, lots, cost item, end flag and rotation
 * pattern from the parameter stream. Read fills only these eight fields; the price, coin type,
 * limit and flag fields are not assigned here. Write emits a header and a count of 5 with no
 * parameters.
 */
namespace Briletro
{
	public class GachaParam : ParameterPacketBase
	{
		public bool freeFlag;

		public int ticketId;

		public bool gameServerGachaFlag;

		public bool stepupFlag;

		public string GachaName;

		/// <summary>
		/// Both remaining-limit fields start at -1 instead of 0, and Read assigns neither of them.
		/// </summary>
		public int limitOnceRemain = -1;

		public int limitContinuousRemain = -1;

		public bool limitOnceFlag;

		public bool limitContinuousFlag;

		public int groupGachaId;

		public int siteGroupGachaId;

		public int GachaSetId_Once;

		public int GachaSetId_Continuation;

		public bool noSingle;

		public bool noContinuous;

		public WebCoinType coinType_Once;

		public WebCoinType coinType_Continuation;

		public int OncePrice;

		public int ContinuationPrice;

		public int GachaId;

		public int Continuation;

		public DateTimePacket StartTime;

		public DateTimePacket EndTime;

		public GachaLotParam[] LotParams;

		public int CostItemMstId;

		public bool GachaEnd;

		public GachaRotationPatternParameter[] rotationPattern;

		public GachaParam()
		{
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 1:
					GachaId = reader.ReadPackInt32();
					break;
				case 10:
					Continuation = reader.ReadPackInt32();
					break;
				case 13:
					StartTime = reader.ReadParameterPacket<DateTimePacket>();
					break;
				case 14:
					EndTime = reader.ReadParameterPacket<DateTimePacket>();
					break;
				case 15:
					// LotParams nests GachaLotParam, which nests GachaOneRarityParam, which nests
					// GachaItemParam, and each level is decoded by its own Read.
					LotParams = reader.ReadParameterPacketArray<GachaLotParam>();
					break;
				case 2:
					CostItemMstId = reader.ReadPackInt32();
					break;
				case 3:
					GachaEnd = reader.ReadBool();
					break;
				case 4:
					rotationPattern = reader.ReadParameterPacketArray<GachaRotationPatternParameter>();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(5);
		}
	}
}
