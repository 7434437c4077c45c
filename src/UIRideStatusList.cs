/*
 * Shows a ride's growth as text rows in a pooled scroll list built in the constructor. InitList
 * stores the growth and whether the ride is held, then SetRows rebuilds every row. SetDiffStatus
 * rebuilds them from the same stored growth, with a second growth whose rank and maxLevel become
 * "(+n)" suffixes. The list draws rows through UpdateItem, which copies each row's stored string
 * into a pooled button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクターの成長: the rows of the ride information panel (UIRideInformation) that show
	/// a ride's rank, level, experience and limit breaks (CharacterRideGrowth). SetDiffStatus adds
	/// what a limit break would change to each row that changes. A ride not held shows its rank
	/// and the level cap only.
	/// </summary>
	public class UIRideStatusList : LegacyUITableViewListener
	{
		public const int Width = 342;
		/// <summary>
		/// Height is four times ItemHeight, and four is the most rows SetRows adds.
		/// </summary>
		public const int Height = 160;
		private const int ItemHeight = 40;

		private RideMenuContext context;
		private LegacyUIListBase<string, LegacyUIMenuButton> scrollArea;
		private CharacterRideGrowth growth;
		private bool hasRide;

		public UIRideStatusList(RectTransform parentTransform, RideMenuContext inContext, LegacyUICreator uiCreator)
		{
			context = inContext;
			scrollArea = new LegacyUIListBase<string, LegacyUIMenuButton>(parentTransform, "RideStatusList");
			scrollArea.CreateScrollAreaObject(Width, ItemHeight, Width, Height, this, uiCreator);
			scrollArea.updateItemCallBack = UpdateItem;
			UIRideListMenu.CreateRows(scrollArea, null, uiCreator, 4, Width, ItemHeight);
		}

		public void Destroy()
		{
			if (scrollArea != null) {
				scrollArea.Destroy();
				scrollArea = null;
			}
		}

		public void Update()
		{
			scrollArea.Update();
		}

		public void InitList(CharacterRideGrowth rideGrowth, bool inHasRide)
		{
			growth = rideGrowth;
			hasRide = inHasRide;
			// Passing null means no row gets a suffix.
			SetRows(null);
		}

		//! 上がる分を添える (差の無い行はそのまま).
		public void SetDiffStatus(CharacterRideGrowth diffGrowth)
		{
			SetRows(diffGrowth);
		}

		/// <summary>
		/// Reads growth and hasRide, which InitList sets, so InitList must come first. Rows are
		/// cleared and re-added on each call, then the scroll area's InitList redraws them.
		/// </summary>
		private void SetRows(CharacterRideGrowth diff)
		{
			Message message = context.messageResource.rideMessage;
			scrollArea.ClearData();
			scrollArea.AddData(Row(message.GetMessage(771), growth.rank + "/" + growth.maxRank, diff == null ? 0 : diff.rank));
			if (hasRide) {
				scrollArea.AddData(Row(message.GetMessage(772), growth.level + "/" + growth.maxLevel, diff == null ? 0 : diff.maxLevel));
				scrollArea.AddData(Row(message.GetMessage(773), growth.exp + "/" + growth.nextExp, 0));
				scrollArea.AddData(Row(message.GetMessage(774), growth.limitBreakCount.ToString(), 0));
			} else {
				scrollArea.AddData(Row(message.GetMessage(775), growth.maxLevel.ToString(), diff == null ? 0 : diff.maxLevel));
			}
			scrollArea.InitList();
		}

		/// <summary>
		/// Only a positive diff adds a suffix, so a zero or a drop shows the plain value. For
		/// example, label "L", value "3/5" and diff 2 give "L 3/5 (+2)".
		/// </summary>
		private static string Row(string label, string value, int diff)
		{
			return diff > 0 ? label + " " + value + " (+" + diff + ")" : label + " " + value;
		}

		public void UpdateItem(int startIndex, int allIndex)
		{
			// startIndex picks the pooled button and allIndex picks the row's string.
			scrollArea.GetItem(startIndex).SetText(scrollArea.GetData(allIndex));
		}

		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			scrollArea.SetAnchor(anchor);
		}

		public void SetPosition(float x, float y)
		{
			scrollArea.SetPosition(x, y);
		}

		public void SetActive(bool b)
		{
			scrollArea.SetActive(b);
		}

		public bool IsActive()
		{
			return scrollArea.IsActive();
		}

		public void TotalizedEnableStatedChanged(bool b)
		{
			scrollArea.SetEnableControl(b);
		}

		public void UpdateLoopAnimation(float t)
		{
			scrollArea.UpdateLoopAnimation(t);
		}
	}
}
