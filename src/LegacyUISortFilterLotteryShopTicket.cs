/*
 * Wraps a LegacyUISortFilterPopup for the lottery shop ticket sort list and passes lifecycle,
 * animation, enable and selection calls straight to it. The popup is built in the constructor and
 * released in Destroy. Every other method dereferences _popup, so none may run after Destroy.
 * CreateLotteryShopTicketSortText fills the popup once, and Open then refreshes the item list
 * before starting the open animation.
 */
namespace Briletro
{
	public class LegacyUISortFilterLotteryShopTicket
	{
		enum SortFilterType
		{
			None,
			LotteryShopTicketSort,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		/// <summary>
		/// Starts as None, the enum default, so the first Create call always builds the list.
		/// </summary>
		SortFilterType _sortFilterType;

		public LegacyUISortFilterLotteryShopTicket(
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

		public void CreateLotteryShopTicketSortText()
		{
			// Repeat calls return here, so the four entries are added only once per instance.
			if (_sortFilterType == SortFilterType.LotteryShopTicketSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.LotteryShopTicketSort;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			Message msg = _message.lotteryShopMenuMessage;
			_popup.AddSortFilter(0, msg.GetMessage(701));
			_popup.AddSortFilter(1, msg.GetMessage(702));
			_popup.AddSortFilter(2, msg.GetMessage(703));
			_popup.AddSortFilter(3, msg.GetMessage(704));
		}
	}
}
