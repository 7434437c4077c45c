/*
 * Builds a centred confirm window that slides in from the right, with three text lines (content
 * name, seconds left, player count) and two buttons anchored to the bottom. SetContentData reads
 * the content from the master data and stores the end time. Update must be called each frame to
 * refresh the countdown, which is recomputed from the UTC clock rather than counted down. Opening
 * enables the buttons and closing disables them as the animation starts. Destroy releases the
 * animation object, whose transform is the parent of the window, the texts and the buttons.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// グループファインダーの参加確認: the content whose group has gathered, the time left to answer,
	/// the players gathered out of those needed, and the attend and cancel buttons that
	/// GroupAttendConfirmMain polls.
	/// </summary>
	public class UIContentAttendConfirmMenu
	{
		public const int Width = 560;
		public const int Height = 320;

		private LegacyUIAnimationObjectNew animObject;
		private LegacyUIRawImage uiWindow;
		private CustomText textContentName;
		private CustomText textRemainedTime;
		private CustomText textPlayerNum;
		private LegacyUIRawImageButton uiAttendButton;
		private LegacyUIRawImageButton uiCancelButton;

		private long endTimeTicks;
		private int maxPlayerNum;

		public UIContentAttendConfirmMenu(UICanvas uiCanvas, FieldMessageResource inMessageResource, LegacyUICreator uiCreator)
		{
			animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "ContentAttendConfirm");
			animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			animObject.SetAnchor(RectTransformAnchor.Center);
			// Stays hidden until StartOpenAnimation.
			animObject.SetActive(false);
			RectTransform animRoot = animObject.GetTransform();

			Object resourceCommon = UIResource.getResource(UIPreset.GetCommonTexture());

			//背景ウィンドウ
			uiWindow = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			uiWindow.SetParent(animRoot);
			uiWindow.SetImage(resourceCommon);
			// The window is an 88x88 pixel patch of the common texture with 40-pixel borders,
			// stretched to 560x320 at the end of the constructor.
			uiWindow.SetUVPixel(512, 512, 88, 88);
			uiWindow.SetNinePatchBorder(40, 40, 40, 40);

			//コンテンツ名
			textContentName = CreateText(animRoot, uiCreator, TextAnchor.MiddleCenter, RectTransformAnchor.Top, new Vector2(0, -40));
			//残り時間
			textRemainedTime = CreateText(animRoot, uiCreator, TextAnchor.MiddleCenter, RectTransformAnchor.Top, new Vector2(0, -110));
			//人数
			textPlayerNum = CreateText(animRoot, uiCreator, TextAnchor.MiddleCenter, RectTransformAnchor.Top, new Vector2(0, -150));

			//参加ボタン
			uiAttendButton = CreateButton(animRoot, uiCreator, resourceCommon, "参加", -120);
			//キャンセルボタン
			uiCancelButton = CreateButton(animRoot, uiCreator, resourceCommon, "キャンセル", 120);

			// The texts hang from the top edge at y -40, -110 and -150, and the buttons sit on the
			// bottom edge.
			animObject.SetSize(Width, Height);
			uiWindow.SetSize(Width, Height);
		}

		private static CustomText CreateText(RectTransform parent, LegacyUICreator uiCreator, TextAnchor alignment, RectTransformAnchor anchor, Vector2 position)
		{
			CustomText text = uiCreator.CreateText();
			text.transform.SetParent(parent, false);
			text.rectTransform.SetAnchor(anchor);
			text.alignment = alignment;
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			text.SetFontSize(22);
			text.rectTransform.anchoredPosition = position;
			return text;
		}

		private static LegacyUIRawImageButton CreateButton(RectTransform parent, LegacyUICreator uiCreator, Object resourceCommon, string label, float x)
		{
			LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
			button.SetParent(parent);
			button.SetAnchor(RectTransformAnchor.Bottom);
			button.baseImage.SetImage(resourceCommon);
			button.baseImage.SetUVPixel(512, 88, 56, 56);
			button.baseImage.SetNinePatchBorder(24, 24, 24, 24);
			button.SetSizeAndColliderSize(200, 72);
			// x is -120 or 120, so the two 200-wide buttons are centred, 40 units apart, 72 units
			// up from the bottom edge.
			button.SetPosition(x, 72);
			button.SetText(label);
			return button;
		}

		public void Destroy()
		{
			if (animObject != null)
			{
				animObject.Destroy();
				animObject = null;
			}
		}

		//! 残り時間を刻む.
		public void Update()
		{
			UpdateRemainedTime();
		}

		//! endTimeTicks: UTC ticks at which the time to answer ends.
		public void SetContentData(int contentId, long inEndTimeTicks, MasterDatas masterDatas)
		{
			GroupFinderData contentData = masterDatas.masterGroupFinderData.GetById(contentId);
			// An unknown content id leaves the name empty and sets maxPlayerNum to 0.
			textContentName.text = contentData != null ? contentData.contentName : string.Empty;
			maxPlayerNum = contentData != null ? contentData.minPlayerNum : 0;
			endTimeTicks = inEndTimeTicks;
			// The countdown text is set at once, so it is correct before the first Update.
			UpdateRemainedTime();
		}

		public void SetPlayerNum(int playerNum)
		{
			// <x0> and <x1> take the gathered count and maxPlayerNum; for example 3 and 4 gives
			// 参加人数：3/4人. maxPlayerNum comes from SetContentData, so that must be called first.
			textPlayerNum.text = TextUtil.Replace("参加人数：<x0>/<x1>人", playerNum.ToString(), maxPlayerNum.ToString());
		}

		private void UpdateRemainedTime()
		{
			// Whole seconds left, rounded up; time already past shows 0.
			long remain = endTimeTicks - System.DateTime.UtcNow.Ticks;
			// There are 10,000,000 ticks per second, and adding 9,999,999 before dividing rounds
			// up: 15,000,000 ticks (1.5 s) shows 2, exactly 10,000,000 shows 1, and -5,000,000
			// gives 0 before the clamp.
			int remainSec = (int)System.Math.Max((remain + 9999999L) / 10000000L, 0L);
			textRemainedTime.text = TextUtil.Replace("参加確認：あと<x0>秒", remainSec.ToString());
		}

		public bool GetPushedAttendButton()
		{
			return uiAttendButton.GetPushedFlag();
		}

		public bool GetPushedCancelButton()
		{
			return uiCancelButton.GetPushedFlag();
		}

		public void SetEnableControl(bool enable)
		{
			uiAttendButton.SetEnableControl(enable);
			uiCancelButton.SetEnableControl(enable);
		}

		public bool IsAnimation()
		{
			return animObject.IsAnimation();
		}

		public void StartOpenAnimation()
		{
			animObject.StartOpenAnimation();
			SetEnableControl(true);
		}

		public void StartCloseAnimation()
		{
			animObject.StartCloseAnimation();
			// The buttons are disabled as soon as the close starts, so no push is taken while the
			// window slides out.
			SetEnableControl(false);
		}
	}
}
