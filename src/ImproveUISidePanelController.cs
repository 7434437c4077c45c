using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The field's side panel: a stack of panels, of which only the top one shows. A screen pushes
	/// its own panel (PushPanel) over the main menu's and pops it when it closes; the panel below is
	/// told through its data's over listener. The field calls Update each frame.
	/// </summary>
	public class ImproveUISidePanelController
	{
		private GameObject _gameObject;
		private LegacyUICreator _uiCreator;
		private List<ImproveUISidePanel> _panels = new List<ImproveUISidePanel>();
		private bool _totalizedEnable = true;

		public ImproveUISidePanelController(UICanvas uiCanvas, LegacyUICreator uiCreator)
		{
			_uiCreator = uiCreator;
			_gameObject = new GameObject("ImproveSidePanel");
			RectTransform rectTransform = _gameObject.AddComponent<RectTransform>();
			rectTransform.SetParent(uiCanvas.canvasTransform, false);
			rectTransform.SetAnchor(RectTransformAnchor.StretchAll);
		}

		public void Update()
		{
			ImproveUISidePanel current = GetCurrentSidePanel();
			if (current != null && _gameObject.activeSelf)
			{
				current.Update();
			}
		}

		public ImproveUISidePanel PushPanel(SidePanelData data)
		{
			ImproveUISidePanel current = GetCurrentSidePanel();
			if (current != null)
			{
				current.SetActive(false);
				if (current.GetData().overListener != null)
				{
					current.GetData().overListener.PushOverPanel();
				}
			}
			// A panel pushed over another is a screen's own panel: it has the back button that leaves it.
			data.isRoot = data.isRoot && current == null;
			ImproveUISidePanel panel = new ImproveUISidePanel(_gameObject.transform, data, _uiCreator);
			panel.SetPosition(-ImproveUISideMenuButton.Width / 2f, 0f);
			panel.TotalizedEnableStatedChanged(_totalizedEnable);
			_panels.Add(panel);
			return panel;
		}

		/// <summary>
		/// Removes the top panel and shows the one below it again.
		/// </summary>
		public void PopPanel()
		{
			if (_panels.Count == 0)
			{
				return;
			}
			ImproveUISidePanel top = _panels[_panels.Count - 1];
			_panels.RemoveAt(_panels.Count - 1);
			top.Destroy();
			ImproveUISidePanel current = GetCurrentSidePanel();
			if (current != null)
			{
				current.SetActive(true);
				if (current.GetData().overListener != null)
				{
					current.GetData().overListener.PopOverPanel();
				}
			}
		}

		public ImproveUISidePanel GetCurrentSidePanel()
		{
			return _panels.Count > 0 ? _panels[_panels.Count - 1] : null;
		}

		public bool IsCurrentPanel(SidePanelData data)
		{
			ImproveUISidePanel current = GetCurrentSidePanel();
			return current != null && current.GetData() == data;
		}

		public int GetPanelCount()
		{
			return _panels.Count;
		}

		public void SetEnableControl(bool enable)
		{
			ImproveUISidePanel current = GetCurrentSidePanel();
			if (current != null)
			{
				current.SetEnableControl(enable);
			}
		}

		/// <summary>
		/// Whether the field lets the side panel be operated; applies to every panel, also those
		/// pushed later.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable)
		{
			_totalizedEnable = enable;
			for (int i = 0; i < _panels.Count; i++)
			{
				_panels[i].TotalizedEnableStatedChanged(enable);
			}
		}

		/// <summary>
		/// The panels change at once (no slide), so no animation is ever running.
		/// </summary>
		public bool IsAnimation()
		{
			return false;
		}

		public void SetActive(bool active)
		{
			_gameObject.SetActive(active);
		}

		public void Destroy()
		{
			for (int i = 0; i < _panels.Count; i++)
			{
				_panels[i].Destroy();
			}
			_panels.Clear();
			Object.Destroy(_gameObject);
		}
	}
}
