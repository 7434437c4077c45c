/*
 * Holds one LegacyUISortFilterPopup for the NPC shop sort list and passes each public call
 * straight through to it. The popup exists from construction until Destroy, which releases it and
 * drops the message resource. CreateNpcShopSortText adds four sort entries once. After that, Open,
 * Update and the selection methods work on that list.
 */
namespace Briletro
{
	public class LegacyUISortFilterNpcShop
	{
		enum SortFilterType
		{
			None,
			NpcShopSort,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		public LegacyUISortFilterNpcShop(
			SortFilterTypeCategory type,
			UICanvas uiCanvas,
			FieldMessageResource message,
			LegacyUICreator uiCreator)
		{
			_message = message;

            _popup = new LegacyUISortFilterPopup(type, uiCanvas, message, uiCreator);
		}

		public void Destroy()
		{
			if (_popup != null)
			{
				_popup.Destroy();
				_popup = null;
			}
			_message = null;
		}

		public void Update()
		{
			_popup.Update();
		}

		public LegacyUIPopupWindow.PushedButtonType GetPushedButtonType()
		{
			return _popup.GetPushedButtonType();
		}

		public void Open()
		{
			_popup.UpdateItemList();
			_popup.StartOpenAnimation();
		}

		public void Close()
		{
			_popup.StartCloseAnimation();
		}

		public bool IsActive()
		{
			return _popup.IsActive();
		}

		public void SetEnableControl(bool b)
		{
			_popup.SetEnabled(b);
		}

		public void RestoreSelectedIndex()
		{
			_popup.RestoreSelectedIndex();
		}

		public int GetSelectedType()
		{
			return _popup.GetSelectedType();
		}

		public void SetSelectedIndexByTag(int tag)
		{
			_popup.SetSelectedIndexByTag(tag);
		}

		public void CreateNpcShopSortText()
		{
			if (_sortFilterType == SortFilterType.NpcShopSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.NpcShopSort;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			// Entries come from fieldMessage, the same source as the title. Tags stay 0 to 3 while
			// the message ids skip 5803 and 5804, so tag 2 maps to 5805.
			Message msg = _message.fieldMessage;
			_popup.AddSortFilter(0, msg.GetMessage(5801));
			_popup.AddSortFilter(1, msg.GetMessage(5802));
			_popup.AddSortFilter(2, msg.GetMessage(5805));
			_popup.AddSortFilter(3, msg.GetMessage(5806));
		}
	}
}
