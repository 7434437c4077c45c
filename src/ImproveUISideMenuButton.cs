using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One button of a side panel: its text and tag. A release on it is handed to the panel, which
	/// tells the panel's menu (ISidePanelMenu.OnPointerUpMenuButton).
	/// </summary>
	public class ImproveUISideMenuButton
	{
		public const float Width = 200f;
		public const float Height = 72f;

		//! The text colour of the selected button.
		private static readonly Color SelectedTextColor = new Color(1f, 0.86f, 0.31f, 1f);

		public int tag;
		public SideMenuIcon icon;
		private LegacyUIRawImageButton _button;
		private bool _selected;

		public ImproveUISideMenuButton(Transform parent, SidePanelData.ButtonData data, LegacyUICreator uiCreator)
		{
			tag = data.tag;
			icon = data.icon;
			_button = new LegacyUIRawImageButton(uiCreator);
			_button.gameObject.name = "SideMenuButton" + data.tag;
			_button.SetParent(parent);
			_button.SetSizeAndColliderSize(Width, Height);
			_button.SetText(data.text);
		}

		public RectTransform GetTransform()
		{
			return _button.GetTransform();
		}

		public void SetPosition(float x, float y)
		{
			_button.SetPosition(x, y);
		}

		/// <summary>
		/// Whether the button takes presses; the panel's own state is applied on top of it.
		/// </summary>
		public void SetEanbleControl(bool enable)
		{
			_button.SetEnableControlReserve(enable);
		}

		public void SetTotalizedEnableControl(bool enable)
		{
			_button.SetEnableControl(enable);
		}

		public bool GetEnableControl()
		{
			return _button.GetEnableControl();
		}

		public void SetSelected(bool selected)
		{
			_selected = selected;
			_button.SetTextColor(selected ? SelectedTextColor : UIGlobal.NORMAL_TEXT_COLOR_WHITE);
		}

		public bool IsSelected()
		{
			return _selected;
		}

		/// <summary>
		/// True for the frame after a release on the button.
		/// </summary>
		public bool GetPushedFlag()
		{
			return _button.GetPushedFlag();
		}

		public void Destroy()
		{
			_button.Destroy();
		}
	}
}
