using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// Builds the rows of the look list for one held ride (SetRide): every look of the master
	/// table for that ride, in master order. The ride's first look (openLookId) and the looks it has
	/// opened are held; the one it wears is "now", other held ones "change", the rest "open".
	/// </summary>
	public class UIRideSkinDataList
	{
		public List<UIRideSkinListItemData> dataList = new List<UIRideSkinListItemData>();

		private int rideMasterId;

		public void SetRide(int inRideMasterId)
		{
			rideMasterId = inRideMasterId;
		}

		public void InitDataList(MasterDatas masterDatas, SaveData saveData, UserData userData)
		{
			dataList.Clear();

			CharacterRideStatus rideStatus;
			if (!userData.rideList.TryGetRideStatus(rideMasterId, out rideStatus)) {
				return;
			}
			RideCharacterData rideCharaData = masterDatas.masterRideCharacterData.GetById(rideMasterId);
			// A ride that wears no set look wears its first one.
			int nowLookId = rideStatus.nowLookId != 0 ? rideStatus.nowLookId : rideCharaData.openLookId;

			var records = masterDatas.masterRideOpenLookData.records;
			for (int i = 0; i < records.Length; ++i) {
				RideOpenLookData rideLookData = records[i];
				if (rideLookData.rideMasterId != rideMasterId) {
					continue;
				}
				bool hasRideSkin = rideLookData.id == rideCharaData.openLookId || rideStatus.IsOpenLook(rideLookData.id);

				UIRideSkinListItemData.ButtonType buttonType;
				if (!hasRideSkin) {
					buttonType = UIRideSkinListItemData.ButtonType.Open;
				} else if (rideLookData.id == nowLookId) {
					buttonType = UIRideSkinListItemData.ButtonType.Now;
				} else {
					buttonType = UIRideSkinListItemData.ButtonType.Change;
				}

				dataList.Add(new UIRideSkinListItemData
				{
					dataIndex = dataList.Count,
					buttonType = buttonType,
					rideLookData = rideLookData,
					avatarRideData = masterDatas.masterAvatarRideData.GetById(rideLookData.avatarLookId),
					hasRideSkin = hasRideSkin,
				});
			}
		}

		public bool TryGetItemData(int rideLookId, out UIRideSkinListItemData outItemData)
		{
			for (int i = 0; i < dataList.Count; ++i) {
				if (dataList[i].rideLookData.id == rideLookId) {
					outItemData = dataList[i];
					return true;
				}
			}
			outItemData = null;
			return false;
		}
	}
}
