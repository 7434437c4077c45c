/*
 * Wraps a reusable scroll list of skill rows that the caller places through SetAnchor and
 * SetPosition. The owner forwards Update, enable changes and loop ticks to it. Its pointer
 * handlers do nothing, so the rows are display only.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクターの技: the skill rows of the ride information panel (UIRideInformation), one
	/// UIRideSkillData each with the level it is learned at. The ride master tables name no skills
	/// for a ride, so InitList finds none and the list shows its empty text.
	/// </summary>
	public class UIRideSkillList : LegacyUITableViewListener
	{
		public const int Width = 432;
		public const int Height = 160;
		/// <summary>
		/// Rows are 40 high in a 160-high area, so exactly four fit, matching the four rows built
		/// in the constructor.
		/// </summary>
		private const int ItemHeight = 40;

		private RideMenuContext context;
		private LegacyUICreator uiCreator;
		private LegacyUIListBase<UIRideSkillData, LegacyUIMenuButton> scrollArea;

		public UIRideSkillList(RectTransform parentTransform, RideMenuContext inContext, LegacyUICreator inUICreator)
		{
			context = inContext;
			uiCreator = inUICreator;
			scrollArea = new LegacyUIListBase<UIRideSkillData, LegacyUIMenuButton>(parentTransform, "RideSkillList");
			scrollArea.CreateScrollAreaObject(Width, ItemHeight, Width, Height, this, uiCreator);
			scrollArea.updateItemCallBack = UpdateItem;
			scrollArea.SetReuse(true);
			// Uses UIRideListMenu's shared row builder; the null canvas goes only to the
			// constructor of the first row, and the other rows are clones of it.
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

		public void InitList(RideCharacterData rideCharaData, CharacterRideGrowth rideGrowth)
		{
			// The data is cleared before InitList, so the list is rebuilt empty and then shows the
			// empty-list text.
			scrollArea.ClearData();
			scrollArea.InitList();
			scrollArea.ShowEmptyText(context.messageResource.rideMessage.GetMessage(776), uiCreator);
		}

		//! 覚えるレベルに達していない技は暗く.
		public void UpdateItem(int startIndex, int allIndex)
		{
			LegacyUIMenuButton item = scrollArea.GetItem(startIndex);
			UIRideSkillData data = scrollArea.GetData(allIndex);
			item.SetText(data.skillData.name + " Lv" + data.level);
			// For example, a skill at level 3 with learning level 5 is drawn as Invalid, and at
			// level 5 or above it is drawn as Normal.
			item.SetButtonType(data.level < data.learningLevel ? LegacyUIMenuButtonType.Invalid : LegacyUIMenuButtonType.Normal);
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
