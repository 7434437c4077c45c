/*
 * Builds and drives the side window that shows one group finder content's entry conditions and an
 * attend button. The constructor lays out every image and text under one hidden animation object
 * that slides in from the right. SetData fills the texts, colours unmet conditions red, and
 * enables the button only when every condition passes. Update reports a button push through
 * pointerUpAttendButton with the content id from the last SetData call. The open and close
 * animations switch control on and off.
 */
#pragma warning disable 0219

using UnityEngine;

namespace Briletro
{
	public class UIGroupFinderInfoMenu
	{
		/// <summary>
		/// Receives the content id held by the menu when the attend button is pushed.
		/// </summary>
		public delegate void OnPointerUpCallback(int contentId);
		
		public const int Width = 560;
		public const int Height = 560;

		private LegacyUIAnimationObjectNew animObject;
		private LegacyUIRawImage uiWindow;
		private LegacyUIRawImage uiWindowTile;
		private LegacyUIRawImage uiWindowTop;
		private LegacyUIRawImage uiWindowBottom;
		private CustomText textContentName;
		private LegacyUIRawImage uiLine;
		private CustomText textClearQuest;
		private CustomText textRemainedTerm;
		private CustomText textPlayerNum;
		private CustomText textNeedItem;
		private LegacyUIRawImageButton uiAttendButton;

		private int contentId = 0;
		/// <summary>
		/// Result of the last SetData check, reapplied by StartOpenAnimation; it stays true until
		/// SetData first runs.
		/// </summary>
		private bool entryAllowed = true;

		public OnPointerUpCallback pointerUpAttendButton;

		/// <summary>
		/// Every piece is parented to the animation object's transform, which starts inactive and
		/// anchored bottom-right. The SetSize call at the end sizes the frame pieces to the default
		/// 560 by 560.
		/// </summary>
		public UIGroupFinderInfoMenu(UICanvas uiCanvas, FieldMessageResource inMessageResource, LegacyUICreator uiCreator)
		{
			animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "GroupFinderInfo");
			animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			animObject.SetAnchor(RectTransformAnchor.BottomRight);
			animObject.SetActive(false);
			RectTransform animRoot = animObject.GetTransform();

			//ウィンドウ
			Object resourceCommon = UIResource.getResource(UIPreset.GetCommonTexture());

			//背景タイル
			uiWindowTile = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile, uiCreator);
			uiWindowTile.SetParent(animRoot);
			uiWindowTile.SetImage(resourceCommon);
			uiWindowTile.SetUVPixel(624, 152, 64, 64);

			//背景上端
			uiWindowTop = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			uiWindowTop.SetParent(animRoot);
			uiWindowTop.SetAnchor(RectTransformAnchor.Top);
			uiWindowTop.SetImage(resourceCommon);
			uiWindowTop.SetUVPixel(656, 592, 8, 48);
			uiWindowTop.SetPosition(0, -48);

			//背景下端
			uiWindowBottom = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			uiWindowBottom.SetParent(animRoot);
			uiWindowBottom.SetAnchor(RectTransformAnchor.Bottom);
			uiWindowBottom.SetImage(resourceCommon);
			uiWindowBottom.SetUVPixel(656, 640, 8, 48);
			uiWindowBottom.SetPosition(0, 48);

			//背景ウィンドウ
			uiWindow = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			uiWindow.SetParent(animRoot);
			uiWindow.SetImage(resourceCommon);
			uiWindow.SetUVPixel(512, 512, 88, 88);
			uiWindow.SetNinePatchBorder(40, 40, 40, 40);

			//区切り線
			uiLine = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			uiLine.SetParent(animRoot);
			uiLine.SetAnchor(RectTransformAnchor.Top);
			uiLine.SetImage(resourceCommon);
			uiLine.SetUVPixel(512, 496, 24, 8);
			uiLine.SetNinePatchBorder(8, 0, 8, 0);
			uiLine.SetPosition(0, -52);

			//ボタン
			uiAttendButton = new LegacyUIRawImageButton(uiCreator);
			uiAttendButton.SetParent(animRoot);
			uiAttendButton.SetAnchor(RectTransformAnchor.BottomRight);
			uiAttendButton.baseImage.SetImage(resourceCommon);
			uiAttendButton.baseImage.SetUVPixel(512, 88, 56, 56);
			uiAttendButton.baseImage.SetNinePatchBorder(24, 24, 24, 24);
			uiAttendButton.SetSizeAndColliderSize(160, 72);
			uiAttendButton.SetPosition(-140, 96);
			uiAttendButton.SetText("参加申請");
			
			//コンテンツ名
			textContentName = uiCreator.CreateText();
			textContentName.transform.SetParent(animRoot, false);
			textContentName.rectTransform.SetAnchor(RectTransformAnchor.Top);
			textContentName.alignment = UnityEngine.TextAnchor.MiddleCenter;
			textContentName.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textContentName.SetFontSize(22);
			textContentName.rectTransform.anchoredPosition = new Vector2(0, -35);

			//クリア条件
			textClearQuest = uiCreator.CreateText();
			textClearQuest.transform.SetParent(animRoot, false);
			textClearQuest.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			textClearQuest.alignment = UnityEngine.TextAnchor.MiddleLeft;
			textClearQuest.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textClearQuest.SetFontSize(22);
			textClearQuest.rectTransform.anchoredPosition = new Vector2(40, -300);
			
			//残り時間
			textRemainedTerm = uiCreator.CreateText();
			textRemainedTerm.transform.SetParent(animRoot, false);
			textRemainedTerm.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			textRemainedTerm.alignment = UnityEngine.TextAnchor.MiddleLeft;
			textRemainedTerm.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textRemainedTerm.SetFontSize(22);
			textRemainedTerm.rectTransform.anchoredPosition = new Vector2(40, -330);

			//人数テキスト
			textPlayerNum = uiCreator.CreateText();
			textPlayerNum.transform.SetParent(animRoot, false);
			textPlayerNum.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			textPlayerNum.alignment = UnityEngine.TextAnchor.MiddleLeft;
			textPlayerNum.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textPlayerNum.SetFontSize(22);
			textPlayerNum.rectTransform.anchoredPosition = new Vector2(40, -360);

			//必要アイテム
			textNeedItem = uiCreator.CreateText();
			textNeedItem.transform.SetParent(animRoot, false);
			textNeedItem.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			textNeedItem.alignment = UnityEngine.TextAnchor.MiddleLeft;
			textNeedItem.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textNeedItem.SetFontSize(22);
			textNeedItem.rectTransform.anchoredPosition = new Vector2(40, -390);
			
			//初期サイズ
			SetSize(Width, Height);
			LocateObjects();
		}

		/// <summary>
		/// Only the animation object is destroyed directly; the images and texts were parented
		/// under its transform.
		/// </summary>
		public void Destroy()
		{
			if (animObject != null)
			{
				animObject.Destroy();
				animObject = null;
			}
		}

		/// <summary>
		/// The callback fires only when one is assigned and the button reports a push; the id
		/// passed is 0 until SetData has run.
		/// </summary>
		public void Update()
		{
			//コールバック
			if (pointerUpAttendButton != null)
			{
				if (uiAttendButton.GetPushedFlag())
				{
					pointerUpAttendButton(contentId);
				}
			}
		}
		
		/// <summary>
		/// Each failed check clears canEntry, and the button state is decided once at the end, so a
		/// single failed condition is enough to gray it out.
		/// </summary>
		public void SetData (GroupFinderData contentData, GroupFinderConditionElemData conditionData, GroupFinderIntervalData intervalData, MasterDatas masterDatas, SaveData saveData, UserData userData)
		{
			bool canEntry = true;

			Color normalColor = new Color32(255, 255, 255, 255);
			Color errorColor = new Color32(255, 0, 0, 255);

			contentId = contentData.id;
			textContentName.text = contentData.contentName;

			//クリア条件
			QuestData questData = masterDatas.masterQuestData.GetById(conditionData.clearQuestId);
			// A clear quest id with no master entry disables entry and leaves the quest line as it
			// was.
			if (questData != null)
			{
				if (saveData.IsQuestComplete(questData.id))
				{
					textClearQuest.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				}
				else
				{
					textClearQuest.color = errorColor;
					canEntry = false;
				}
				textClearQuest.text = TextUtil.Replace("参加条件：<x0>をクリア！", questData.questTitleName);
				textClearQuest.SetActive(true);
			}
			else
			{
				canEntry = false;	
			}

			//ジョブレベル
			int nowLv = saveData.GetPlayer().status.growth.baseLevel;
			// The level must lie in the inclusive range from minLevel to maxLevel; otherwise entry
			// is disabled with no text change.
			if (conditionData.minLevel <= nowLv && nowLv <= conditionData.maxLevel)
			{
			}
			else
			{
				canEntry = false;
			}

			//残り時間
			long remain = intervalData.GetEndTimeTicks() - System.DateTime.Now.Ticks;
			// DateTime ticks are 100 nanoseconds, so dividing by 10,000,000 gives whole seconds
			// left before the interval ends.
			int remainTimeSec = (int)(remain / 10000000L);
			// A day or more is shown in whole days rounded down; for example, 90,000 seconds shows
			// 1 day.
			if (86400 <= remainTimeSec)
			{
				int remainDay = remainTimeSec / 86400;
				textRemainedTerm.text = TextUtil.Replace("期間：あと<x0>日", remainDay.ToString());
				textRemainedTerm.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			}
			else
			{
				// Under a day, hours are rounded up and clamped at zero. For example, 3,601
				// seconds gives (3601+3599)/3600 = 2 and 1 second gives 1. Zero or any past end
				// time gives 0, which turns the line red and disables entry.
				int remainTimeHour = Mathf.Max((remainTimeSec + 3599) / 3600, 0);
				if (0 < remainTimeHour)
				{
					textRemainedTerm.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				}
				else
				{
					textRemainedTerm.color = errorColor;
					canEntry = false;
				}
				textRemainedTerm.text = TextUtil.Replace("期間：あと<x0>時間", remainTimeHour.ToString());
			}

			//人数
			textPlayerNum.text = TextUtil.Replace("参加人数：<x0>人", contentData.minPlayerNum.ToString());

			//必要アイテム
			if (contentData.needItemId != 0)
			{
				// An item id of 0 hides this line. Otherwise a missing item entry disables entry,
				// and the bag must hold at least needItemCount of the item.
				ItemData itemData = masterDatas.masterItemData.GetById(contentData.needItemId);
				if (itemData != null)
				{
					int haveNum = userData.inventory.bag.CheckExistCountByMstId(itemData.id);
					if (contentData.needItemCount <= haveNum)
					{
						textNeedItem.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
					}
					else
					{
						textNeedItem.color = errorColor;
						canEntry = false;
					}
					textNeedItem.text = TextUtil.Replace("必要アイテム：<x0> x<x1>", itemData.name, contentData.needItemCount.ToString());				
					textNeedItem.SetActive(true);
				}
				else
				{
					canEntry = false;	
				}
			}
			else
			{
				textNeedItem.SetActive(false);
			}
			
			//申請ボタン
			entryAllowed = canEntry;
			// A disabled button is also tinted with the gray-out colour.
			if (canEntry)
			{
				uiAttendButton.SetEnableControl(true);
				uiAttendButton.baseImage.SetColor(normalColor);
			}
			else
			{
				uiAttendButton.SetEnableControl(false);
				uiAttendButton.baseImage.SetColor(UIGlobal.GRAYOUT_COLOR);
			}
		}

		public void SetSize(float width, float height)
		{
			animObject.SetSize(width, height);

			//ウィンドウ
			int tileWidthHorzNum = (int)width / 64;
			int tileWidthVertNum = (int)height / 64;
			uiWindowTile.SetSize(64 * tileWidthHorzNum, 64 * tileWidthVertNum);

			uiWindow.SetSize(width, height);
			uiWindowTop.SetSize(width-48, 48);
			uiWindowBottom.SetSize(width-48, 48);
			uiLine.SetSize(width-122, 8);
		}

		public Vector2 GetSize()
		{
			return animObject.GetSize();
		}
		
		public void SetPosition(float x, float y)
		{
			animObject.SetPosition(x, y);
			LocateObjects();
		}

		public bool IsActive()
		{
			return animObject.IsActive();
		}
		
		public bool IsAnimation()
		{
			return animObject.IsAnimation();
		}

		private void LocateObjects()
		{
		}

		/// <summary>
		/// The open and close animations also call this, so a direct call holds only until the next
		/// animation starts.
		/// </summary>
		public void SetEnableControl(bool enable)
		{
			uiAttendButton.SetEnableControl(enable);
		}

		public void StartOpenAnimation()
		{
			animObject.StartOpenAnimation();
			// Controls are turned on when opening if the entry conditions are met, and off when
			// closing, so the button cannot be pressed during the slide out.
			SetEnableControl(entryAllowed);
		}

		public void StartCloseAnimation()
		{
			animObject.StartCloseAnimation();
			SetEnableControl(false);
		}
	}

}
