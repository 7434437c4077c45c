/*
 * Shows a balloon at the top-left of the canvas with the content name, the waiting player count
 * and a cancel button. Content data and player count can be set in either order, because each
 * setter rewrites the whole text from the stored fields.
 */
#pragma warning disable 0219

using UnityEngine;

namespace Briletro
{
	public class UIGroupFinderInfoPopup
	{
		private const int Width = 300;
		private const int Height = 110;

		private UICanvas uiCanvas;
		private LegacyUIRawImage uiBalloon;
		private CustomText textInfo;
		private LegacyUIRawImageButton uiCancelButton;

		private string contentName;
		private int playerNum;
		/// <summary>
		/// Taken from the content's minPlayerNum and shown as the denominator of the count.
		/// </summary>
		private int maxPlayerNum;

		public UIGroupFinderInfoPopup(UICanvas inUICanvas, FieldMessageResource inMessageResource, LegacyUICreator uiCreator)
		{
			uiCanvas = inUICanvas;
			RectTransform canvasTransform = inUICanvas.canvasTransform;

			Object resourceCommon = UIResource.getResource(UIPreset.GetCommonTexture());
			Color normalColor = UIPreset.GetNormalTextColor();
			
			uiBalloon = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			uiBalloon.SetParent(canvasTransform);
			uiBalloon.SetAnchor(RectTransformAnchor.TopLeft);
			uiBalloon.SetImage(resourceCommon);
			uiBalloon.SetUVPixel(776, 872, 56, 40);
			uiBalloon.SetNinePatchBorder(24, 24, 24, 24);
			uiBalloon.SetSize(Width, Height);
			RectTransform parent = uiBalloon.GetRectTransform();

			//情報テキスト
			textInfo = uiCreator.CreateClipRectText();
			textInfo.transform.SetParent(parent, false);
			textInfo.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			textInfo.alignment = UnityEngine.TextAnchor.UpperLeft;
			textInfo.color = normalColor;
			textInfo.SetFontSize(22);
			textInfo.rectTransform.anchoredPosition = new Vector2(10, -10);

			//取り消しボタン
			uiCancelButton = new LegacyUIRawImageButton(uiCreator);
			uiCancelButton.SetParent(parent);
			uiCancelButton.SetAnchor(RectTransformAnchor.BottomLeft);
			uiCancelButton.baseImage.SetImage(resourceCommon);
			uiCancelButton.baseImage.SetUVPixel(144, 328, 40, 40);
			uiCancelButton.baseImage.SetNinePatchBorder(16, 16, 16, 16);
			uiCancelButton.SetSize(120, 40);
			uiCancelButton.SetColliderSize(120, 56);
			uiCancelButton.SetPosition(-70, 26);
			uiCancelButton.SetTextColor(UIGlobal.NORMAL_TEXT_COLOR_WHITE);
			uiCancelButton.SetText("取り消し");
		}

		/// <summary>
		/// Only the balloon is destroyed; the text and button sit under its transform, and their
		/// references are simply dropped.
		/// </summary>
		public void Destroy()
		{
			if (uiBalloon != null) {
				uiBalloon.Destroy ();
				uiBalloon = null;
			}
			textInfo = null;
			uiCancelButton = null;
		}

		/// <summary>
		/// Places the balloon's centre so its top-left corner meets the canvas's left and top
		/// edges, pushed down 15 in landscape or 65 otherwise. With the 300 by 110 balloon and a
		/// left edge at -400, x is -400 + 150 = -250.
		/// </summary>
		public void LocateObjects()
		{
			float left = uiCanvas.getCoords().getLeftX();
			float top = -uiCanvas.getCoords().getTopY();

			Vector2 ballonHalfSize = uiBalloon.GetSize() * 0.5f;
			if (Hardware.IsLandscape() == true) {
				uiBalloon.SetPosition (left + ballonHalfSize.x, top - ballonHalfSize.y - 15.0f);
			} else {
				uiBalloon.SetPosition (left + ballonHalfSize.x, top - ballonHalfSize.y - 65.0f);
			}
		}


		/// <summary>
		/// An unknown content id gives an empty name and a count of 0. playerNum keeps the value
		/// SetPlayerNum last set, which is 0 by default.
		/// </summary>
		public void SetContentData (int contentId, MasterDatas masterDatas)
		{
			GroupFinderData contentData = masterDatas.masterGroupFinderData.GetById(contentId);
			if (contentData != null)
			{
				contentName = contentData.contentName;
				maxPlayerNum = contentData.minPlayerNum;
			}
			else
			{
				contentName = string.Empty;
				maxPlayerNum = 0;
			}
			textInfo.text = TextUtil.Replace("<x0>\n参加者を待っています\n人数 <x1>/<x2>", contentName, playerNum.ToString(), maxPlayerNum.ToString());
		}

		public void SetPlayerNum(int newPlayerNum)
		{
			playerNum = newPlayerNum;
			textInfo.text = TextUtil.Replace("<x0>\n参加者を待っています\n人数 <x1>/<x2>", contentName, playerNum.ToString(), maxPlayerNum.ToString());
		}

		public void SetActive(bool b)
		{
			uiBalloon.SetActive(b);
		}
		
		/// <summary>
		/// A disabled button is drawn at half alpha.
		/// </summary>
		public void SetEnableControl(bool b)
		{
			uiCancelButton.SetEnableControl(b);
			uiCancelButton.SetAlphaColor(b ? 1.0f : 0.5f);
		}
		
		public bool GetPushedCancelButton()
		{
			return uiCancelButton.GetPushedFlag();
		}
	}
}
