/*
 * Builds the box gacha information window once. SetBoxGachaData then fills its texts from master
 * data and the inventory, and labels the draw buttons from the box's sets. Button presses are
 * polled through GetExchangePushedFlag. Control has two layers: SetEnableControl records the
 * window's own choice and applies it, while TotalizedEnableStatedChanged lets an outer state turn
 * the buttons off, but turns them back on only if the recorded choice allows it.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ボックスガチャの情報窓: the box's name, what one draw costs, what is left in it, and one
	/// exchange button per way to draw (single, ten draws), slid in from the right.
	/// </summary>
	public class LegacyUIBoxGachaInformation
	{
		const int Width = 560;
		const int Height = 400;
		const int ButtonMax = 2;

		LegacyUIAnimationObjectNew _animObject;
		LegacyUIMenuWindow _window;
		CustomText _nameText;
		CustomText _costText;
		CustomText _remainText;
		/// <summary>
		/// Fixed at two buttons: index 0 sits on the left and index 1 on the right.
		/// </summary>
		LegacyUIRawImageButton[] _exchangeButtons = new LegacyUIRawImageButton[ButtonMax];
		bool _enableControl = true;

		public LegacyUIBoxGachaInformation(UICanvas uiCanvas, LegacyUICreator uiCreator)
		{
			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "BoxGachaInformation");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			_animObject.SetAnchor(RectTransformAnchor.Right);
			_animObject.SetActive(false);

			RectTransform parent = _animObject.GetTransform();
			_window = new LegacyUIMenuWindow(parent, uiCreator);
			_window.SetSize(Width, Height);

			_nameText = CreateText(parent, uiCreator, 120f);
			_costText = CreateText(parent, uiCreator, 60f);
			_remainText = CreateText(parent, uiCreator, 0f);

			Object texture = UIResource.getResource(UIPreset.GetCommonTexture());
			for (int i = 0; i < ButtonMax; i++)
			{
				LegacyUIRawImageButton b = new LegacyUIRawImageButton(uiCreator);
				b.SetParent(parent);
				b.SetAnchor(RectTransformAnchor.Center);
				b.baseImage.SetImage(texture);
				b.baseImage.SetUVPixel(512, 88, 56, 56);
				b.baseImage.SetNinePatchBorder(24, 24, 24, 24);
				b.SetSize(200, 80);
				b.SetColliderSize(200, 80);
				b.SetFontSize(26);
				b.SetTextColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);
				// Two 200-wide buttons at x = -120 and 120 leave a 40-unit gap at the center, 110
				// units below it.
				b.SetPosition(i == 0 ? -120f : 120f, -110f);
				_exchangeButtons[i] = b;
			}
			// Sizing the root this way makes the default slide distance the 560 width.
			_animObject.SetSize(Width, Height);
		}

		CustomText CreateText(RectTransform parent, LegacyUICreator uiCreator, float y)
		{
			CustomText text = uiCreator.CreateText();
			text.transform.SetParent(parent, false);
			text.alignment = TextAnchor.MiddleCenter;
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			text.SetFontSize(22);
			text.rectTransform.sizeDelta = new Vector2(Width - 48, 28);
			text.SetPosition(0f, y);
			return text;
		}

		public void Destroy()
		{
			if (_animObject != null)
			{
				// Only the root is destroyed here; the window, texts and buttons are all parented
				// under its transform.
				_animObject.Destroy();
				_animObject = null;
			}
		}

		public void Update()
		{
		}

		//! 押された引き方 (index into the box's sets); false while none was pushed.
		public bool GetExchangePushedFlag(out int index)
		{
			// The first pushed button in index order wins; index is -1 when none was pushed.
			for (int i = 0; i < _exchangeButtons.Length; i++)
			{
				if (_exchangeButtons[i].GetPushedFlag())
				{
					index = i;
					return true;
				}
			}
			index = -1;
			return false;
		}

		public void SetBoxGachaData(UIBoxGachaData data, MasterDatas masterDatas, SaveData saveData, Inventory inventory, FieldMessageResource message)
		{
			BoxGachaData box = data.boxGachaData;
			_nameText.text = box.name;
			string cost = string.Empty;
			if (box.costItemId != 0)
			{
				ItemData item = masterDatas.masterItemData.GetById(box.costItemId);
				// Example: a cost item named Ticket, 3 per draw, with 5 held, gives "Ticket x3
				// (5)"; an unknown item id leaves only " x3 (5)".
				cost = (item != null ? item.name : string.Empty) + " x" + box.costItemNum + " (" + inventory.bag.CheckExistCountByMstId(box.costItemId) + ")";
			}
			if (box.costZell > 0)
			{
				// A part gets the " / " prefix only when text already precedes it, so a gold-only
				// cost has no separator.
				cost += (cost.Length > 0 ? " / " : string.Empty) + TextUtil.GetNumberTextWithComma(box.costZell) + " G";
			}
			if (box.costKariGold > 0)
			{
				cost += (cost.Length > 0 ? " / " : string.Empty) + TextUtil.GetNumberTextWithComma(box.costKariGold) + " KG";
			}
			_costText.text = cost;
			_remainText.text = data.GetResetBuyLimitRemain().ToString();
			// Stops at the shorter of the button count and the set list, so buttons beyond the
			// sets keep their old label.
			for (int i = 0; i < _exchangeButtons.Length && i < data.boxGachaSets.Length; i++)
			{
				_exchangeButtons[i].SetText("x" + data.boxGachaSets[i].stack);
			}
		}

		public void SetExchangeButtonEnabled(int index, bool b)
		{
			_exchangeButtons[index].SetEnableControlReserve(b);
			_exchangeButtons[index].SetEnableControlColor(b);
		}

		public void SetPosition(float x, float y)
		{
			_animObject.SetPosition(x, y);
		}

		public Vector2 GetSize()
		{
			return _animObject.GetSize();
		}

		public void SetEnableControl(bool b)
		{
			_enableControl = b;
			for (int i = 0; i < _exchangeButtons.Length; i++)
			{
				_exchangeButtons[i].SetEnableControl(b);
			}
		}

		//! 全体の操作可否は無効にするだけ: enabling still needs the window's own state.
		public void TotalizedEnableStatedChanged(bool enable)
		{
			if (enable)
			{
				// Example: the window disabled itself and then the outer state turns on; enable
				// becomes false and the buttons stay off.
				enable = _enableControl;
			}
			for (int i = 0; i < _exchangeButtons.Length; i++)
			{
				_exchangeButtons[i].SetEnableControl(enable);
			}
		}

		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
			// Opening enables the buttons and closing disables them, overwriting the recorded
			// choice either way.
			SetEnableControl(true);
		}

		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
			SetEnableControl(false);
		}

		public bool IsAnimation()
		{
			return _animObject.IsAnimation();
		}
	}
}
