/*
 * Builds a dimmed backdrop stretched over the canvas with a centered 512x512 minimap image button
 * on top, then passes enable state, press checks, map name, texture and touch-area size through to
 * that button. TreasureHuntMapMain creates it after the texture has loaded and polls GetPushedFlag
 * to close it.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 宝探しの地図
	/// </summary>
	public class UITreasureHuntMap
	{
		//UI部品
		private LegacyUIRawImage uiBackdrop;
		private LegacyUIRawImageButton uiMiniMap;

		public UITreasureHuntMap(UICanvas uiCanvas, LegacyUICreator uiCreator)
		{
			// si-Bg
			this.uiBackdrop = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			this.uiBackdrop.SetParent(uiCanvas.canvasTransform);
			this.uiBackdrop.SetAnchor(RectTransformAnchor.StretchAll);
			this.uiBackdrop.SetColor(UIGlobal.IMAGE_COLOR_BLACK_2);
			this.uiBackdrop.SetAlphaColor(0.5f);

			//---
			RectTransform backdropTF = this.uiBackdrop.GetRectTransform();

			// i-MiniMap
			this.uiMiniMap = new LegacyUIRawImageButton(LegacyUIRawImage.ImageType.Normal, uiCreator);
			this.uiMiniMap.SetParent(backdropTF);
			this.uiMiniMap.SetAnchor(RectTransformAnchor.Center);
			this.uiMiniMap.SetSize(512f, 512f);
			// The image stays hidden until SetTexture supplies the minimap and activates it.
			this.uiMiniMap.baseImage.SetActive(false);

			// マップ名
			this.uiMiniMap.SetTextAlignment(TextAnchor.LowerLeft);
			this.uiMiniMap.SetTextColor((Color)new Color32(0x7f, 0x7f, 0x7f, 0xff));
			this.uiMiniMap.SetTextOutlineColor(UIGlobal.NORMAL_TEXT_COLOR_WHITE);
			this.uiMiniMap.SetTextOutlineEnabled(true);
			this.uiMiniMap.SetFontSize(22);
			this.uiMiniMap.SetTextPosition(new Vector2(0f, 256f));
		}
		
		public void Destroy()
		{
			// Only the backdrop is destroyed here; the minimap was parented to the backdrop's
			// transform.
			if(this.uiBackdrop != null)
			{
				this.uiBackdrop.Destroy();
				this.uiBackdrop = null;
			}
		}
		
		public void SetEnableControl(bool b)
		{
			this.uiMiniMap.SetEnableControl(b);
		}
		
		public bool GetPushedFlag()
		{
			// Either a press on the minimap button or the back action counts as a close request.
			return (this.uiMiniMap.GetPushedFlag() || KeyConfig.ActionBackDown());
		}

		public void SetMapName(string mapName)
		{
			this.uiMiniMap.SetText(mapName);
		}
		
		public void SetTexture(Object prefab)
		{
			this.uiMiniMap.baseImage.SetImage(prefab);
			this.uiMiniMap.baseImage.SetActive(true);
		}
		
		public void SetSize(float w, float h)
		{
			// 画面サイズに合わせてタッチイベントエリアのサイズをかえる
			this.uiMiniMap.SetColliderSize(w, h);
		}
	}
}
