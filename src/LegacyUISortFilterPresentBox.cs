/*
 * Wraps a LegacyUISortFilterPopup for the present box sort list and forwards update, animation,
 * enable and selection calls to it. The popup is created with the wrapper and released in Destroy,
 * after which no other method may be called. CreatePresentBoxSortText fills the list once with
 * four entries under title message 601.
 */
namespace Briletro
{
	public class LegacyUISortFilterPresentBox
	{
		enum SortFilterType
		{
			None,
			PresentBoxSort,
		}

		FieldMessageResource _message;
        LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		public LegacyUISortFilterPresentBox(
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

		public void CreatePresentBoxSortText()
		{
			if (_sortFilterType == SortFilterType.PresentBoxSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.PresentBoxSort;

			// The local alias only shortens the calls below; it refers to the same popup as
			// _popup.
			LegacyUISortFilterPopup popup = _popup;
			popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			Message msg = _message.fieldMessage;
			// Tags run 0 to 3 in list order, but the message ids are 5803, 5804, 5801, 5802. So
			// tag 0 shows the text of 5803 and tag 2 shows the text of 5801.
			popup.AddSortFilter(0, msg.GetMessage(5803));
			popup.AddSortFilter(1, msg.GetMessage(5804));
			popup.AddSortFilter(2, msg.GetMessage(5801));
			popup.AddSortFilter(3, msg.GetMessage(5802));
		}
	}
}
