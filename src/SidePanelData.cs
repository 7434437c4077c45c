using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// What one panel of the side panel shows: its buttons (tag, icon, text) and the menu that
	/// receives their presses. ImproveUISidePanelController.PushPanel builds the panel from it.
	/// </summary>
	public class SidePanelData
	{
		public class ButtonData
		{
			public int tag;
			public SideMenuIcon icon;
			public string text;
		}

		public ISidePanelMenu menu;
		//! Told when another panel is pushed over this one and when it is popped off again.
		public IOverSidePanelListener overListener;
		//! Shows the player's status (name, level) above the buttons; the main menu sets it.
		public bool isShowStatus;
		//! The root panel has no back button; a screen's own panel (not root) has one.
		public bool isRoot = true;
		public List<ButtonData> buttons = new List<ButtonData>();

		public SidePanelData(ISidePanelMenu menu)
		{
			this.menu = menu;
		}

		public void SetOverListener(IOverSidePanelListener listener)
		{
			overListener = listener;
		}

		public void SetIsShowStatus(bool show)
		{
			isShowStatus = show;
		}

		public void SetIsRoot(bool root)
		{
			isRoot = root;
		}

		public void PushButtonData(int tag, SideMenuIcon icon, string text)
		{
			ButtonData data = new ButtonData();
			data.tag = tag;
			data.icon = icon;
			data.text = text;
			buttons.Add(data);
		}
	}
}
