using System.Text;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The field's trade confirmation: a title, what the player gets and what he gives (items,
	/// money), and a yes button (getButton(0)) and a no button (getButton(1)). getResult is NONE
	/// until a button is pressed and keeps the answer until the window is resumed or given new data.
	/// </summary>
	public class UIFieldTrade : UIControllable
	{
		/// <summary>
		/// OK and SELL are the yes button under the names the screens ask for it.
		/// </summary>
		public enum BUTTON_RESULT
		{
			NONE,
			YES,
			NO,
			OK = YES,
			SELL = YES,
		}

		private const int WINDOW_WIDTH = 560;
		private const int TITLE_HEIGHT = 64;
		private const int LINE_HEIGHT = 32;
		private const int BUTTON_WIDTH = 200;
		private const int BUTTON_HEIGHT = 64;
		private const int BUTTON_MARGIN = 24;

		private FieldMessageResource _message;
		private MasterDatas _masterDatas;
		private UIMenuBack _uiBack;
		private UIWrapText _uiTitle;
		private UIWrapText _uiText;
		private UIMenuButton[] _buttons;
		private string _title = string.Empty;
		private string _text = string.Empty;
		private bool _enableAlertBack;
		private bool _enableCancel = true;
		private BUTTON_RESULT _result = BUTTON_RESULT.NONE;

		public UIFieldTrade(UICanvas uiCanvas, FieldMessageResource message) : this(uiCanvas, message, GlobalData.masterDatas)
		{
		}

		public UIFieldTrade(UICanvas uiCanvas, FieldMessageResource message, MasterDatas masterDatas) : base(uiCanvas)
		{
			_message = message;
			_masterDatas = masterDatas;
			_uiBack = new UIMenuBack(uiCanvas);
			_uiTitle = new UIWrapText(uiCanvas);
			_uiText = new UIWrapText(uiCanvas);
			_buttons = new UIMenuButton[2];
			for (int i = 0; i < _buttons.Length; i++)
			{
				_buttons[i] = new UIMenuButton(uiCanvas);
			}
			_buttons[0].setText(message.commonMessage.GetMessage(102));
			_buttons[1].setText(message.commonMessage.GetMessage(103));
		}

		protected override void createObjects()
		{
			addOptionalUIAndInstantiate(_uiBack);
			addOptionalUIAndInstantiate(_uiTitle);
			_uiTitle.setFontSize(28);
			_uiTitle.setText(_title);
			addOptionalUIAndInstantiate(_uiText);
			_uiText.setFontSize(24);
			_uiText.setText(_text);
			for (int i = 0; i < _buttons.Length; i++)
			{
				addOptionalUIAndInstantiate(_buttons[i]);
			}
			if (!_enableCancel)
			{
				_buttons[1].setSuspendImmediately();
			}
			setPosition(UIGlobal.uiScreen.getCenterX(), UIGlobal.uiScreen.getCenterY());
		}

		public UIMenuButton getButton(int index)
		{
			return _buttons[index];
		}

		public BUTTON_RESULT getResult()
		{
			return _result;
		}

		public void setTitle(string title)
		{
			_title = title;
			_uiTitle.setText(title);
		}

		/// <summary>
		/// Darkens the screen behind the window. The field's windows are drawn over the field
		/// either way, so this only records the wish.
		/// </summary>
		public void setEnableAlertBack(bool enable)
		{
			_enableAlertBack = enable;
		}

		/// <summary>
		/// false leaves only the yes button: the trade is shown, not asked.
		/// </summary>
		public void SetEnableCancelButton(bool enable)
		{
			_enableCancel = enable;
			if (enable && !getSuspendFlag())
			{
				_buttons[1].resume();
			}
			else if (!enable)
			{
				_buttons[1].setSuspendImmediately();
			}
			locateObjects();
		}

		public void setTradeData(TradeData tradeData)
		{
			setTradeData(TradeType.None, tradeData, null);
		}

		public void setTradeData(TradeEvent tradeEvent)
		{
			TradeData get = new TradeData();
			get.FromPacket(tradeEvent.tradeGet);
			TradeData lose = new TradeData();
			lose.FromPacket(tradeEvent.tradeLose);
			setTradeData(tradeEvent.tradeType, get, lose);
		}

		/// <summary>
		/// Lists what the player gets (+) and what he gives (-); either may be null.
		/// </summary>
		public void setTradeData(TradeType tradeType, TradeData tradeGet, TradeData tradeLose)
		{
			StringBuilder builder = new StringBuilder();
			AppendLines(builder, "+", tradeGet);
			AppendLines(builder, "-", tradeLose);
			_text = builder.ToString().TrimEnd('\n');
			_uiText.setText(_text);
			_result = BUTTON_RESULT.NONE;
			locateObjects();
		}

		private void AppendLines(StringBuilder builder, string sign, TradeData tradeData)
		{
			if (tradeData == null)
			{
				return;
			}
			if (tradeData.items != null)
			{
				for (int i = 0; i < tradeData.items.Length; i++)
				{
					UniqueItemData item = tradeData.items[i];
					ItemData itemData = item.GetItemData(_masterDatas);
					string name = itemData != null ? itemData.name : item.itemId.ToString();
					builder.Append(sign).Append(' ').Append(name).Append(" x").Append(item.stack).Append('\n');
				}
			}
			if (tradeData.gold != 0)
			{
				builder.Append(sign).Append(' ').Append(tradeData.gold).Append(" G\n");
			}
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			locateObjects();
		}

		private void locateObjects()
		{
			int lines = _text.Length == 0 ? 1 : _text.Split('\n').Length;
			int textHeight = lines * LINE_HEIGHT;
			int windowHeight = TITLE_HEIGHT + textHeight + BUTTON_MARGIN * 2 + BUTTON_HEIGHT;
			int top = y - windowHeight / 2;
			_uiBack.setSize(WINDOW_WIDTH, windowHeight);
			_uiBack.setPosition(x, y);
			_uiTitle.setSize(WINDOW_WIDTH - BUTTON_MARGIN * 2, TITLE_HEIGHT);
			_uiTitle.setPosition(x, top + TITLE_HEIGHT / 2);
			_uiText.setSize(WINDOW_WIDTH - BUTTON_MARGIN * 2, textHeight);
			_uiText.setPosition(x, top + TITLE_HEIGHT + textHeight / 2);
			int buttonY = top + TITLE_HEIGHT + textHeight + BUTTON_MARGIN + BUTTON_HEIGHT / 2;
			int count = _enableCancel ? 2 : 1;
			int rowWidth = count * BUTTON_WIDTH + (count - 1) * BUTTON_MARGIN;
			for (int i = 0; i < count; i++)
			{
				// The no button stands left of the yes button.
				int column = count == 2 ? 1 - i : 0;
				_buttons[i].setSize(BUTTON_WIDTH, BUTTON_HEIGHT);
				_buttons[i].setPosition(x - rowWidth / 2 + column * (BUTTON_WIDTH + BUTTON_MARGIN) + BUTTON_WIDTH / 2, buttonY);
			}
		}

		protected override void updateNormal()
		{
			if (_result != BUTTON_RESULT.NONE || !getEnableControl())
			{
				return;
			}
			if (_buttons[0].getPushedFlag())
			{
				_result = BUTTON_RESULT.YES;
				SoundManager.PlaySE(1004);
			}
			else if (_enableCancel && _buttons[1].getPushedFlag())
			{
				_result = BUTTON_RESULT.NO;
				SoundManager.PlaySE(1001);
			}
		}

		protected override void afterInstantiateOrResume(bool instantiate)
		{
			_result = BUTTON_RESULT.NONE;
			base.afterInstantiateOrResume(instantiate);
			if (!_enableCancel)
			{
				_buttons[1].setSuspendImmediately();
			}
		}
	}
}
