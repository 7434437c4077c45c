namespace Briletro
{
	/// <summary>
	/// ガチャ一件 as the gacha menu shows it: the server's parameters (GachaListEvent's GachaParam)
	/// with what the banner reads from them: its kind, its limits and what is left of them, and
	/// whether it is sold out.
	/// </summary>
	public class GachaData
	{
		public GachaParam gachaParam;
		public GachaType gachaType;
		public int gacha_id;
		//! 旗 (バナー) の画像番号 (ui/009_bana_N); the server names none, so the gacha's own id.
		public int gacha_icon_id1;
		public int groupGachaId;
		public int siteGroupGachaId;
		//! ステップアップの段 (1から).
		public int step = 1;
		public bool limitOnce;
		public bool limitContinuous;
		//! 残り回数 (-1: 制限なし).
		public int remainOnce = -1;
		public int remainContinuous = -1;
		public bool limitedGachaFlag;
		public bool soldoutFlag;
		public bool tutorialFlag;

		public GachaData(GachaParam param)
		{
			gachaParam = param;
			gacha_id = param.GachaId;
			gacha_icon_id1 = param.GachaId;
			groupGachaId = param.groupGachaId;
			siteGroupGachaId = param.siteGroupGachaId;
			gachaType = param.freeFlag ? GachaType.Free : param.stepupFlag ? GachaType.Stepup : param.ticketId != 0 ? GachaType.Ticket : GachaType.Default;
			limitOnce = param.limitOnceFlag;
			limitContinuous = param.limitContinuousFlag;
			remainOnce = param.limitOnceRemain;
			remainContinuous = param.limitContinuousRemain;
			limitedGachaFlag = limitOnce || limitContinuous;
			// 回数制限のあるものは, どちらの引き方も残っていなければ売り切れ.
			soldoutFlag = param.GachaEnd || (limitOnce && remainOnce == 0 && (param.noContinuous || (limitContinuous && remainContinuous == 0)));
		}
	}
}
