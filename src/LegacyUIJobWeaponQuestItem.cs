/*
 * Builds and fills one row of the job weapon quest list: a nine-patch background, a divider, an
 * accept button, a small badge at the top right, four text labels and a job icon. CreateObjects
 * builds a row from scratch, and Duplicate rewires a clone of such a row by finding each child at
 * its position, so both methods must keep the same child order. SetData fills a row from a quest
 * entry and master data. When the quest can't be taken, it greys the row out and hides the button.
 * It also starts the icon load that UpdateJobIcon finishes on later calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// Rows are reused by the list, so SetData can run many times on one instance; it resets the
	/// explanation colors, the button state and the badge on each call instead of relying on what
	/// the row showed before.
	/// </summary>
	public class LegacyUIJobWeaponQuestItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Row size in UI units; the list uses Height as the scroll item height, and CreateObjects
		/// ends by sizing the row to 512 x 136.
		/// </summary>
		public const int Width = 512;
		public const int Height = 136;

		/// <summary>
		/// Scale applied to the badge background; SetTopInfo divides the badge width by this so the
		/// scaled badge shows the intended width on screen.
		/// </summary>
		private const float TopItemInfoBaseScale = 0.45f;

		/// <summary>
		/// Quest entry last passed to SetData; the list hands it to its callback when this row's
		/// button is pressed.
		/// </summary>
		public UIJobWeaponQuestData data;
		
		//=============================================================
		//まずは背景
		//=============================================================
		private LegacyUIRawImage _baseImage;
		//=============================================================
		//仕切り線
		//=============================================================
		private LegacyUIRawImage _lineImage;
		//=============================================================
		//ボタン
		//=============================================================
		private LegacyUIRawImage _buttonImage;

		//=============================================================
		//右上情報
		//=============================================================
		private LegacyUIRawImage _topItemInfoBase;
		/// <summary>
		/// Badge label, hidden until SetTopInfo gets a non-empty string.
		/// </summary>
		private CustomText _topItemInfoText;

		//=============================================================
		//jobIcon
		//=============================================================
		private LegacyUIRawImage _jobIconImage;
		/// <summary>
		/// Pending icon load started by SetData; null before any load and again once the texture
		/// has been applied.
		/// </summary>
		private IResource _jobIconResource;
		
		//=============================================================
		//テキスト
		//=============================================================
		private CustomText _nameText;
		private CustomText _explanationText;
		private CustomText _explanation2Text;
		private CustomText _buttonText;
		
		/// <summary>
		/// Builds an empty row under parent, anchored top-left; its children come from a later
		/// CreateObjects call.
		/// </summary>
		public LegacyUIJobWeaponQuestItem(RectTransform parent, FieldMessageResource message) : base(parent)
		{
			//左上寄せ
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		}
		
		/// <summary>
		/// Used for cloned rows, which get their GameObject and parent from Duplicate instead.
		/// </summary>
		public LegacyUIJobWeaponQuestItem(FieldMessageResource message)
		{
		}

		public void CreateObjects(LegacyUICreator uiCreator)
		{
			// All nine-patch parts cut their pixels out of this one shared texture.
			UnityEngine.Object commonTexture = UIResource.getResource(UIPreset.GetCommonTexture());

			//=============================================================
			//まずは背景
			//=============================================================
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			// Children are added in a fixed order that Duplicate reads back by index: background,
			// divider, button, badge, name, explanation, second explanation, button label, badge
			// label, icon.
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			//
			_baseImage.SetImage(commonTexture);
			_baseImage.SetUVPixel(512, 88, 56, 56);
			// The height set next is replaced by the SetSize call at the end of this method, which
			// resizes this image to 512 x 136 through the override.
			_baseImage.SetNinePatchBorder(24f, 24f, 24f, 24f);
			//
			_baseImage.SetSize(Width, 136 + 4);
			
			
			//=============================================================
			//仕切り線
			//=============================================================
			_lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_lineImage.SetParent(rectTransform);
			_lineImage.SetAnchor(RectTransformAnchor.Center);
			//
			_lineImage.SetImage(commonTexture);
			_lineImage.SetUVPixel(536, 496, 24, 8);
			_lineImage.SetNinePatchBorder(8f, 0f, 8f, 0f);
			//
			_lineImage.SetSize(392f, 8f);
			_lineImage.SetPosition(48f, 17f);
			
			//=============================================================
			//ボタン
			//=============================================================
			_buttonImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_buttonImage.SetParent(rectTransform);
			// Anchored to the bottom-right corner, so the position counts left and up from there.
			_buttonImage.SetAnchor(RectTransformAnchor.BottomRight);
			//
			_buttonImage.SetImage(commonTexture);
			_buttonImage.SetUVPixel(584, 400, 56, 48);
			_buttonImage.SetNinePatchBorder(24f, 0, 24f, 0f);
			//
			_buttonImage.SetSize(104f, 48f);
			_buttonImage.SetPosition(-76f, 56f);

			//=============================================================
			//右上情報
			//=============================================================
			_topItemInfoBase = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_topItemInfoBase.SetParent(rectTransform);
			_topItemInfoBase.SetAnchor(RectTransformAnchor.TopRight);
			//
			_topItemInfoBase.SetImage(commonTexture);
			_topItemInfoBase.SetUVPixel(144, 328, 40, 40);
			_topItemInfoBase.SetNinePatchBorder(16f, 0, 16f, 0f);
			//
			_topItemInfoBase.SetSize(96f, 40f);
			_topItemInfoBase.SetScale(TopItemInfoBaseScale);
			// A right-edge pivot pins the badge at its right end, so when SetTopInfo widens it the
			// badge grows to the left.
			_topItemInfoBase.GetRectTransform().pivot = new Vector2(1f, 0.5f);
			_topItemInfoBase.SetPosition(-16f, -12f);
			// Hidden until SetTopInfo is given text.
			_topItemInfoBase.SetActive(false);
			
			//=============================================================
			//テキスト
			//=============================================================
			//名前
			_nameText = uiCreator.CreateClipRectText();
			_nameText.transform.SetParent(rectTransform, false);
			_nameText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_nameText.alignment = TextAnchor.UpperLeft;
			_nameText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_nameText.SetFontSize(22);

			var nameSize = new Vector2(264f, 22f);
			_nameText.rectTransform.sizeDelta = nameSize;
			// Adding half the size means that, with a centered pivot, the label's top-left corner
			// lands at (108, -25) from the row's top-left; the anchored position works out to
			// (240, -36).
			_nameText.rectTransform.anchoredPosition = new Vector2(
				108f + nameSize.x * 0.5f, -(25f + nameSize.y * 0.5f));

			//説明
			_explanationText = uiCreator.CreateClipRectText();
			_explanationText.transform.SetParent(rectTransform, false);
			_explanationText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_explanationText.alignment = TextAnchor.UpperLeft;
			_explanationText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_explanationText.SetFontSize(22);

			var explanationSize = new Vector2(286f, 22f);
			_explanationText.rectTransform.sizeDelta = explanationSize;
			// Same placement rule: top-left corner at (19, -55), anchored position (162, -66).
			_explanationText.rectTransform.anchoredPosition = new Vector2(
				19f + explanationSize.x * 0.5f, -(55f + explanationSize.y * 0.5f));

			//説明
			_explanation2Text = uiCreator.CreateClipRectText();
			_explanation2Text.transform.SetParent(rectTransform, false);
			_explanation2Text.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_explanation2Text.alignment = TextAnchor.UpperLeft;
			_explanation2Text.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_explanation2Text.SetFontSize(22);

			var explanation2Size = new Vector2(286f, 22f);
			_explanation2Text.rectTransform.sizeDelta = explanation2Size;
			// One 22-unit line below the first explanation: anchored position (162, -88).
			_explanation2Text.rectTransform.anchoredPosition = new Vector2(
				19f + explanation2Size.x * 0.5f, -(77f + explanation2Size.y * 0.5f));

			//ボタン
			_buttonText = uiCreator.CreateClipRectText();
			_buttonText.transform.SetParent(rectTransform, false);
			_buttonText.rectTransform.SetAnchor(RectTransformAnchor.BottomRight);
			_buttonText.alignment = TextAnchor.MiddleCenter;
			_buttonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_buttonText.SetOutlineEnabled(true);
			_buttonText.SetFontSize(22);

			var buttonSize = new Vector2(66f, 22f);
			_buttonText.rectTransform.sizeDelta = buttonSize;
			// Mirrored for the bottom-right anchor: (-(44 + 33), 47 + 11) = (-77, 58), close to
			// the button image's offset of (-76, 56).
			_buttonText.rectTransform.anchoredPosition = new Vector2(
				-(44f + buttonSize.x * 0.5f), (47f + buttonSize.y * 0.5f));

			//情報名
			_topItemInfoText = uiCreator.CreateClipRectText();
			_topItemInfoText.transform.SetParent(rectTransform, false);
			_topItemInfoText.rectTransform.SetAnchor(RectTransformAnchor.TopRight);
			_topItemInfoText.alignment = TextAnchor.MiddleRight;
			_topItemInfoText.color = new Color32(255, 255, 255, 255);
			_topItemInfoText.SetOutlineColor(new Color32(96, 96, 96, 255));
			_topItemInfoText.SetOutlineEnabled(true);
			_topItemInfoText.SetFontSize(16);
			_topItemInfoText.rectTransform.sizeDelta = new Vector2(16f, 16f);
			_topItemInfoText.rectTransform.anchoredPosition = new Vector2(-38f, -9f);
			_topItemInfoText.SetActive(false);
			
			//=============================================================
			//jobIcon
			//=============================================================
			_jobIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_jobIconImage.SetParent(rectTransform);
			_jobIconImage.SetAnchor(RectTransformAnchor.TopLeft);
			// Stays empty until UpdateJobIcon assigns the loaded texture.
			_jobIconImage.SetSize(50f, 50f);
			_jobIconImage.SetPosition(70f, -35f);
			_jobIconImage.SetActive(true);

			// Sizing last also resizes _baseImage through the override, so the row and its
			// background end up the same size.
			SetSize(Width, 136);
		}

		//コピーコンストラクタ
		public void Duplicate(RectTransform parent, GameObject res)
		{
			// res must be a clone of a row built by CreateObjects, because each field is taken
			// from the child at the index CreateObjects gave it; changing the child order in one
			// method without the other breaks the wiring.
			_parent = parent;

			// The clone's object and transform take the place of the ones the base constructor
			// would set up; worldPositionStays false keeps its local layout under the new parent.
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);

			int index = 0;
			var resTransform = res.transform;
			//=============================================================
			//まずは背景
			//=============================================================
			_baseImage = new LegacyUIRawImage(resTransform.GetChild(index++).GetComponent<RawImage>());
			//=============================================================
			//仕切り線
			//=============================================================
			_lineImage = new LegacyUIRawImage(resTransform.GetChild(index++).GetComponent<RawImage>());
			//=============================================================
			//ボタン
			//=============================================================
			_buttonImage = new LegacyUIRawImage(resTransform.GetChild(index++).GetComponent<RawImage>());
			//=============================================================
			//右上情報
			//=============================================================
			_topItemInfoBase = new LegacyUIRawImage(resTransform.GetChild(index++).GetComponent<RawImage>());
			//=============================================================
			//テキスト
			//=============================================================
			_nameText = resTransform.GetChild(index++).GetComponent<CustomText>();
			_explanationText = resTransform.GetChild(index++).GetComponent<CustomText>();
			_explanation2Text = resTransform.GetChild(index++).GetComponent<CustomText>();
			_buttonText = resTransform.GetChild(index++).GetComponent<CustomText>();
			_topItemInfoText = resTransform.GetChild(index++).GetComponent<CustomText>();

			//=============================================================
			//jobIcon
			//=============================================================
			_jobIconImage = new LegacyUIRawImage(resTransform.GetChild(index++).GetComponent<RawImage>());
		}
		
		/// <summary>
		/// Keeps the background in step with the row size; _baseImage must already exist, so this
		/// can run only after CreateObjects or Duplicate.
		/// </summary>
		public override void SetSize(float _width, float _height)
		{
			base.SetSize(_width, _height);
			
			_baseImage.SetSize(_width, _height);
		}

		/// <summary>
		/// Called each time the scroll list binds this row to a data entry. The row is enabled only
		/// when the job is the current one, is at the level cap and has the weapon. Otherwise the
		/// button is hidden, the row greyed, and each unmet level or weapon condition shown in red.
		/// </summary>
		public void SetData(UIJobWeaponQuestData inData, JobWeaponMenuContext context, UIResourceManager uiResourceManager)
		{
			data = inData;
			
			{
				// Starts the icon load and tries to apply it at once; if it isn't ready yet, the
				// list's Update keeps calling UpdateJobIcon.
				var jobIconFilename = TextUtil.GetJobIconFilename(data.questData.id);
				_jobIconResource = uiResourceManager.startLoading(jobIconFilename);
				UpdateJobIcon();
			}
			
			// The quest's id is used as a job id, both for the icon file name and for the master
			// job lookup.
			var jobName = context.masterDatas.masterJobData.GetById(data.questData.id).jobName;
			
			//name
			switch (data.questData.questType)
			{
				case JobWeaponQuestData.QuestType.Buildup:
					_nameText.text = TextUtil.Replace("TODO:<x0>武器進化クエスト", jobName);
					break;
				
				case JobWeaponQuestData.QuestType.Awake:
					_nameText.text = TextUtil.Replace("TODO:<x0>武器覚醒クエスト", jobName);
					break;
			}
			
			//説明
			_explanationText.text = TextUtil.Replace("TODO:<x0> Lv70", jobName);
			
			//説明2
			string weaponName = string.Empty;
			// Takes the first weapon item equipped by this job at level 1; if none matches,
			// weaponName stays empty and the template gets an empty name.
			for (int i = 0; i < context.masterDatas.masterJobWeaponItemData.records.Length; i++)
			{
				var rec = context.masterDatas.masterJobWeaponItemData.records[i];
				if (rec.equippedJobId == data.questData.id && rec.level == 1)
				{
					weaponName = context.masterDatas.masterItemData.GetById(rec.id).name;
					break;
				}
			}
			_explanation2Text.text = TextUtil.Replace("TODO:★1<x0>所持", weaponName);
			
			// Example: current job at the level cap but without the weapon gives a disabled row
			// with a black first explanation and a red second explanation.
			if ( !data.isCurrrentJob || !data.isJobLevelMax || !data.isWeaponHave){
				if (!data.isJobLevelMax)
				{
					_explanationText.color = new Color32(255, 58, 58, 255);
				}
				else
				{
					_explanationText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
				}

				if (!data.isWeaponHave)
				{
					_explanation2Text.color = new Color32(255, 58, 58, 255);
				}
				else
				{
					_explanation2Text.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
				}
				
				// SetColor, called from SetEnable, doesn't touch the explanation labels, so the
				// red or black set above stays after greying.
				SetEnable(false);
				SetTopInfo(string.Empty);
			}
			else
			{
				SetEnable(true);
				_explanationText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
				_explanation2Text.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
				// An offered quest shows the offered label on both the button and the badge;
				// otherwise the badge is hidden.
				if (data.isOffer)
				{
					_buttonText.text = "TODO:受注中";
					SetTopInfo("TODO: 受注中");
				}
				else
				{
					_buttonText.text = "TODO:受注";
					SetTopInfo(string.Empty);
				}
			}
		}

		/// <summary>
		/// Shows or hides the button and its label, then tints the row white, which leaves colors
		/// unchanged, or with the grey-out color.
		/// </summary>
		public void SetEnable(bool b)
		{
			_buttonText.SetActive(b);
			_buttonImage.SetActive(b);
			
			if (b)
			{
				SetColor(Color.white);
			}
			else
			{

				SetColor(UIGlobal.GRAYOUT_COLOR);
			}
		}

		/// <summary>
		/// Null or empty text hides the badge and its label; any other text shows both and sizes
		/// the badge to the text.
		/// </summary>
		public void SetTopInfo(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				_topItemInfoBase.SetActive(false);
				_topItemInfoText.SetActive(false);
			}
			else
			{
				_topItemInfoBase.SetActive(true);
				_topItemInfoText.SetActive(true);
				
				int len = CharCode.GetStringLengthByte(text);
				// Width in displayed units is 8 per byte plus 32 of padding, computed in integers
				// before conversion; 8 bytes gives 8 * 16 / 2 + 32 = 96.
				float width = (len * 16 / 2 + 32);
				
				// The base is drawn at scale 0.45, so its size is divided by that: 96 / 0.45 ≈
				// 213.3 shows as 96 units wide.
				_topItemInfoBase.SetSize(width / TopItemInfoBaseScale, 40);
				_topItemInfoText.text = text;
			}
		}

		/// <summary>
		/// Multiplies the tint into each part. Text colors are rebuilt from their base colors
		/// rather than from the current ones, so repeated greying doesn't darken them further. The
		/// explanation labels and the badge keep their own colors.
		/// </summary>
		public void SetColor(Color color)
		{
			_baseImage.SetColor(color);
			_lineImage.SetColor(color);
			_buttonImage.SetColor(color);
			
			_jobIconImage.SetColor(color);
			
			var nameColor = UIPreset.GetNormalTextColor();
			_nameText.color = nameColor * color;
			
			_buttonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE * color;
		}

		/// <summary>
		/// True only when the button is showing and the pointer's screen position lies inside its
		/// rect, tested with the press event's camera.
		/// </summary>
		public bool GetPushedFlag(PointerEventData e)
		{
			var result = false;
    		
			if (_buttonImage.IsActive() && RectTransformExtension.RectangleContainsScreenPoint(_buttonImage.GetRectTransform(), e.position, e.pressEventCamera))
			{
				result = true;
			}
			return result;
		}
		
		/// <summary>
		/// Polls the pending icon load. Once it is ready, it applies the texture and clears the
		/// handle so later calls return at once. While the load isn't ready, or the icon image is
		/// missing, the handle is kept for the next call.
		/// </summary>
		public void UpdateJobIcon()
		{
			if (_jobIconResource == null)
				return;
			
			if (_jobIconResource.IsReady())
			{
				if (_jobIconImage != null)
				{
					_jobIconImage.SetImage(_jobIconResource.GetResource());
					_jobIconImage.SetActive(true);
					
					_jobIconResource = null;
				}
			}
		}
	}
}
