/*
 * Shows a seven-row stat panel for the item being upgraded: level, limit level, hit points,
 * attack, magic attack, defense and magic defense. The rows sit on a nine-patch window under a
 * title. Callers set base values, then after values. DispBuildStatus or DispLimitBreakStatus
 * chooses which rows show their enhanced part, and ClearAfterStatus zeroes the after values. In
 * blacksmith mode the window image and title are hidden.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class LegacyUIBuildEquipStatus
	{
		/// <summary>
		/// The order matches the _statusItem indices, and Max equals the row count of 7.
		/// </summary>
		public enum StatusType
		{
			Level,
			LimitLevel,
			HitPoint,
			Attack,
			MagicAttack,
			Defense,
			MagicDefense,
			Max
		}

		public const int Width = 290;

		public const int Height = 260;

		private GameObject _gameObject;

		public RectTransform _rectTransform;

		private UIBuildStatusData[] _statusItem;

		private LegacyUIRawImage _windowImage;

		private CustomText _windowTitleText;

		private bool _isBlackSmith;

		private FieldMessageResource _message;

		public LegacyUIBuildEquipStatus(UICanvas uiCanvas, FieldMessageResource message, bool isBlackSmith)
		{
			this._message = message;
			this._isBlackSmith = isBlackSmith;
			this.CreateObjects(uiCanvas);
		}

		/// <summary>
		/// The rows and title are parented to the window image, so their positions are relative to
		/// the image, which is offset by (-18, -55) from the panel's centre.
		/// </summary>
		private void CreateObjects(UICanvas uiCanvas)
		{
			this._gameObject = new GameObject("StatusWindow");
			this._rectTransform = this._gameObject.AddComponent<RectTransform>();
			this._gameObject.transform.SetParent(uiCanvas.canvasTransform, false);
			this._rectTransform.SetAnchor(RectTransformAnchor.BottomRight);
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			this._rectTransform.sizeDelta = new Vector2(290f, 260f);
			this._windowImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch);
			this._windowImage.SetParent(this._rectTransform);
			this._windowImage.SetAnchor(RectTransformAnchor.Center);
			this._windowImage.GetRectTransform().anchoredPosition = new Vector2(-18f, -55f);
			this._windowImage.SetImage(resource);
			this._windowImage.SetUVPixel(968, 328, 56, 72);
			this._windowImage.SetNinePatchBorder(24f, 40f, 24f, 24f);
			this._windowImage.SetSize(290f, 260f);
			this._windowImage.SetVisible(!this._isBlackSmith);
			this._windowTitleText = GlobalData.CreateClipRectText();
			this._windowTitleText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			this._windowTitleText.SetFontSize(22);
			this._windowTitleText.alignment = TextAnchor.MiddleCenter;
			this._windowTitleText.SetOutlineColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);
			this._windowTitleText.SetOutlineEnabled(true);
			this._windowTitleText.rectTransform.SetParent(this._windowImage.GetRectTransform(), false);
			this._windowTitleText.rectTransform.anchoredPosition = new Vector2(0f, 110f);
			this._windowTitleText.SetActive(!this._isBlackSmith);
			this.InitStatusItems();
		}

		public void InitStatusItems()
		{
			// Each row takes the StatusType equal to its index. LocateObjects runs before
			// DispBuildStatus, so build mode is the initial view.
			this._statusItem = new UIBuildStatusData[7];
			for (int i = 0; i < this._statusItem.Length; i++)
			{
				this._statusItem[i] = new UIBuildStatusData(this._message);
				this._statusItem[i].Init(this._windowImage.GetRectTransform());
				this._statusItem[i].SetType((LegacyUIBuildEquipStatus.StatusType)i);
			}
			this.LocateObjects();
			this.DispBuildStatus();
		}

		public void Destroy()
		{
			UnityEngine.Object.DestroyImmediate(this._gameObject);
		}

		public void Update()
		{
		}

		public Vector2 GetSize()
		{
			return this._rectTransform.sizeDelta;
		}

		public void SetPosition(float x, float y)
		{
			this._rectTransform.anchoredPosition = new Vector2(x, y);
		}

		private void LocateObjects()
		{
			for (int i = 0; i < this._statusItem.Length; i++)
			{
				// Rows are 30 apart going down from y = 30: row 0 at 30 and row 6 at -150.
				this._statusItem[i].SetPos(0, i * -30 + 30);
			}
		}

		public void SetActive(bool b)
		{
			this._gameObject.SetActive(b);
		}

		public bool IsActive()
		{
			return this._gameObject.activeSelf;
		}

		public void SetEnabled(bool b)
		{
		}

		public void SetBaseStatusWeapon(int Level, int LimitLevel, CharacterStatusEquipParameter status, string itemName)
		{
			this.SetBaseStatus(Level, status, LimitLevel, true, itemName);
		}

		/// <summary>
		/// With isWeapon false both level rows are cleared. The five stats and the title are always
		/// set, and SetBaseStatusWeapon passes true.
		/// </summary>
		public void SetBaseStatus(int Level, CharacterStatusEquipParameter status, int LimitLevel, bool isWeapon, string itemName)
		{
			if (isWeapon)
			{
				this._statusItem[0].SetBaseStatus(Level);
				this._statusItem[1].SetBaseStatus(LimitLevel);
			}
			else
			{
				this._statusItem[0].SetBaseStatusForNothing();
				this._statusItem[1].SetBaseStatusForNothing();
			}
			this._statusItem[2].SetBaseStatus(status.maxHitPoint);
			this._statusItem[3].SetBaseStatus(status.attack);
			this._statusItem[4].SetBaseStatus(status.magicAttack);
			this._statusItem[5].SetBaseStatus(status.defense);
			this._statusItem[6].SetBaseStatus(status.magicDefense);
			this._windowTitleText.text = itemName;
		}

		/// <summary>
		/// Leaves row 1 (limit level) untouched; SetAfterUpperLevel sets that row.
		/// </summary>
		public void SetAfterStatus(int Level, CharacterStatusEquipParameter status)
		{
			this._statusItem[0].SetAfterStatus(Level);
			this._statusItem[2].SetAfterStatus(status.maxHitPoint);
			this._statusItem[3].SetAfterStatus(status.attack);
			this._statusItem[4].SetAfterStatus(status.magicAttack);
			this._statusItem[5].SetAfterStatus(status.defense);
			this._statusItem[6].SetAfterStatus(status.magicDefense);
		}

		public void SetBaseUpperLevel(int level)
		{
			this._statusItem[1].SetBaseStatus(level);
		}

		public void AddBaseUpperLevel(int level)
		{
			this._statusItem[1].AddBaseStatus(level);
		}

		public void SetAfterUpperLevel(int level)
		{
			this._statusItem[1].SetAfterStatus(level);
		}

		/// <summary>
		/// Build view: every row except limit level shows its enhanced value.
		/// </summary>
		public void DispBuildStatus()
		{
			for (int i = 0; i < this._statusItem.Length; i++)
			{
				this._statusItem[i].SetActive(true);
			}
			this._statusItem[0].ViewEnhancedParam(true);
			this._statusItem[1].ViewEnhancedParam(false);
			this._statusItem[2].ViewEnhancedParam(true);
			this._statusItem[3].ViewEnhancedParam(true);
			this._statusItem[4].ViewEnhancedParam(true);
			this._statusItem[5].ViewEnhancedParam(true);
			this._statusItem[6].ViewEnhancedParam(true);
		}

		/// <summary>
		/// Limit break view: only the limit level row shows its enhanced value.
		/// </summary>
		public void DispLimitBreakStatus()
		{
			for (int i = 0; i < this._statusItem.Length; i++)
			{
				this._statusItem[i].SetActive(true);
			}
			this._statusItem[0].ViewEnhancedParam(false);
			this._statusItem[1].ViewEnhancedParam(true);
			this._statusItem[2].ViewEnhancedParam(false);
			this._statusItem[3].ViewEnhancedParam(false);
			this._statusItem[4].ViewEnhancedParam(false);
			this._statusItem[5].ViewEnhancedParam(false);
			this._statusItem[6].ViewEnhancedParam(false);
		}

		/// <summary>
		/// Sets the after value of all seven rows, limit level included, to 0.
		/// </summary>
		public void ClearAfterStatus()
		{
			for (int i = 0; i < this._statusItem.Length; i++)
			{
				this._statusItem[i].SetAfterStatus(0);
			}
		}
	}
}
