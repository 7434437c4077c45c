using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// ガチャ一覧 (WebShopMenu.gachaDataList): the gachas of the last GachaListEvent, in its order.
	/// </summary>
	public class GachaDataList
	{
		public List<GachaData> records = new List<GachaData>();

		public void Set(GachaParam[] list)
		{
			records.Clear();
			foreach (GachaParam param in list)
			{
				records.Add(new GachaData(param));
			}
		}

		//! 同じグループの (ステップアップなら次の段の) ガチャ; 無ければ null.
		public GachaData GetByGroupGachaId(int groupGachaId)
		{
			return records.Find(data => data.groupGachaId == groupGachaId);
		}
	}
}
