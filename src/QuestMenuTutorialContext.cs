namespace Briletro
{
	/// <summary>
	/// The quest menu's walkthrough that QuestMenuTutorialMain runs: its pages, texts of a message
	/// table, shown one at a time in a popup window with one OK button; each OK turns to the next
	/// page, and the walkthrough is finished after the last. Load reads the pages (IsReady once
	/// read), Apply goes to the first page, Start opens its window.
	/// </summary>
	public class QuestMenuTutorialContext
	{
		private Message _message;
		private int _titleId;
		private int[] _pageIds;
		private string _ok;

		private string[] _pages;
		private int _page;
		private UIPopupWindow _window;
		private bool _finished;

		public QuestMenuTutorialContext(Message message, int titleId, int[] pageIds, string ok)
		{
			_message = message;
			_titleId = titleId;
			_pageIds = pageIds;
			_ok = ok;
		}

		public void Load()
		{
			string[] pages = new string[_pageIds.Length];
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i] = _message.GetMessage(_pageIds[i]);
			}
			_pages = pages;
		}

		public bool IsReady()
		{
			return _pages != null;
		}

		public void Apply()
		{
			_page = 0;
			_finished = (_pages.Length == 0);
		}

		public void Start()
		{
			if (!_finished)
			{
				OpenPage();
			}
		}

		//! The OK of the page shown turns to the next page, or ends the walkthrough after the last.
		public void Update()
		{
			if (_window == null || _window.getResult() == -1)
			{
				return;
			}
			CloseWindow();
			_page++;
			if (_page < _pages.Length)
			{
				OpenPage();
			}
			else
			{
				_finished = true;
			}
		}

		public bool IsFinished()
		{
			return _finished;
		}

		//! The page's number (from 0) shown now.
		public int GetPage()
		{
			return _page;
		}

		public void Destroy()
		{
			CloseWindow();
		}

		private void OpenPage()
		{
			_window = UIPopupWindow.createNewPopupWindowWithOK(_message.GetMessage(_titleId), _pages[_page], _ok);
			UIGlobal.uiManager.instantiateAndAdd(_window);
			_window.setDefaultPosition();
		}

		private void CloseWindow()
		{
			if (_window != null)
			{
				_window.setDestroyImmediately();
				_window = null;
			}
		}
	}
}
