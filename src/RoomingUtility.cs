using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// What the room book's panels share: their scroll views and the lookups of a room's settings.
	/// </summary>
	public static class RoomingUtility
	{
		/// <summary>
		/// A scroll view (LegacyUIHVScrollView) made as a child of parent.
		/// </summary>
		public static LegacyUIHVScrollView instantiateHVScrollView(LegacyUICreator uiCreator, GameObject parent)
		{
			GameObject obj = new GameObject("HVScrollView");
			RectTransform rectTransform = obj.AddComponent<RectTransform>();
			rectTransform.SetParent(parent.transform, false);
			return obj.AddComponent<LegacyUIHVScrollView>();
		}

		public static Vector2 Clamp01(Vector2 v)
		{
			return new Vector2(Mathf.Clamp01(v.x), Mathf.Clamp01(v.y));
		}

		/// <summary>
		/// The choice of a room BGM. The game ships no table of BGM choices (the room book's BGM row
		/// is off, LegacyUIRoomingEditSetting._disable_bgm_selection), so none is found.
		/// </summary>
		public static HousingNpcuiChoiceData BgmIdToChoiceData(int bgmId, MasterDatas masterDatas)
		{
			return null;
		}
	}
}
