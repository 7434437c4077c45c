using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// A column of command buttons (UIMenuButton), one per addCommand. Up to the visible row count
	/// show at once; the rest follow below. getResult is the index of the pressed button, -1 until
	/// one is pressed; a press holds for its frame, and is cleared when the commands change or the menu is resumed.
	/// </summary>
	public class UISelectMenu2 : UIControllable
	{
		private const int BUTTON_WIDTH = 320;
		private const int BUTTON_HEIGHT = 64;
		private const int BUTTON_MARGIN = 8;

		private List<UIMenuButton> _buttons = new List<UIMenuButton>();
		private int _visibleRow = 1;
		private int _result = -1;
		private bool _objectsCreated;

		public UISelectMenu2(UICanvas uiCanvas) : base(uiCanvas)
		{
			width = BUTTON_WIDTH;
			height = BUTTON_HEIGHT;
		}

		protected override void createObjects()
		{
			_objectsCreated = true;
			for (int i = 0; i < _buttons.Count; i++)
			{
				addOptionalUIAndInstantiate(_buttons[i]);
			}
			locateObjects();
		}

		public void setVisibleRow(int row)
		{
			_visibleRow = row;
			locateObjects();
		}

		public void addCommand(string text)
		{
			UIMenuButton button = new UIMenuButton(uiCanvas);
			button.setText(text);
			_buttons.Add(button);
			if (_objectsCreated)
			{
				addOptionalUIAndInstantiate(button);
			}
			_result = -1;
			locateObjects();
		}

		public void deleteAllCommand()
		{
			for (int i = 0; i < _buttons.Count; i++)
			{
				optionalUI.Remove(_buttons[i]);
				_buttons[i].setDestroyImmediately();
			}
			_buttons.Clear();
			_result = -1;
			locateObjects();
		}

		public int getCommandMax()
		{
			return _buttons.Count;
		}

		public UIMenuButton getButton(int index)
		{
			return index < _buttons.Count ? _buttons[index] : null;
		}

		public UIMenuButton getLastAddedButton()
		{
			return _buttons.Count > 0 ? _buttons[_buttons.Count - 1] : null;
		}

		public int getResult()
		{
			return _result;
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			locateObjects();
		}

		private void locateObjects()
		{
			int rows = System.Math.Max(1, System.Math.Min(_visibleRow, _buttons.Count));
			height = rows * BUTTON_HEIGHT + (rows - 1) * BUTTON_MARGIN;
			for (int i = 0; i < _buttons.Count; i++)
			{
				_buttons[i].setSize(BUTTON_WIDTH, BUTTON_HEIGHT);
				_buttons[i].setPosition(x, y + i * (BUTTON_HEIGHT + BUTTON_MARGIN));
			}
		}

		protected override void updateNormal()
		{
			// A press is the result of its own frame only: the caller acts on it once.
			_result = -1;
			if (!getEnableControl())
			{
				return;
			}
			for (int i = 0; i < _buttons.Count; i++)
			{
				if (_buttons[i].getPushedFlag())
				{
					_result = i;
					break;
				}
			}
		}

		protected override void afterInstantiateOrResume(bool instantiate)
		{
			_result = -1;
			base.afterInstantiateOrResume(instantiate);
		}
	}
}
