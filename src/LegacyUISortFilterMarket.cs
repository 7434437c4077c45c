/*
 * Forwards sort popup calls for the market screen to a LegacyUISortFilterPopup that it creates in
 * its constructor and frees in Destroy. CreateMarketSortText fills the popup with six sort entries
 * tagged 0 to 5, using marketMenuMessage ids 2003 to 2008 under title message 601. Unlike the
 * other sort wrappers here, it also exposes DeselectAll.
 */
namespace Briletro
{
	public class LegacyUISortFilterMarket
	{
		enum SortFilterType
		{
			None,
			MarketSort,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		public LegacyUISortFilterMarket(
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
				// Clearing the reference makes a second Destroy skip the popup. Every other method
				// dereferences _popup, so none may run afterwards.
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

		public void DeselectAll()
		{
			_popup.DeselectAll();
		}

		public int GetSelectedType()
		{
			return _popup.GetSelectedType();
		}

		public void SetSelectedIndexByTag(int tag)
		{
			_popup.SetSelectedIndexByTag(tag);
		}

		public void CreateMarketSortText()
		{
			// Once the list is built, later calls return here and leave it unchanged.
			if (_sortFilterType == SortFilterType.MarketSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.MarketSort;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			Message msg = _message.marketMenuMessage;
			_popup.AddSortFilter(0, msg.GetMessage(2003));
			_popup.AddSortFilter(1, msg.GetMessage(2004));
			_popup.AddSortFilter(2, msg.GetMessage(2005));
			_popup.AddSortFilter(3, msg.GetMessage(2006));
			_popup.AddSortFilter(4, msg.GetMessage(2007));
			_popup.AddSortFilter(5, msg.GetMessage(2008));
		}
	}
}
