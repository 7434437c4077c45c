using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ステータスウィンドウ: a framed popup that shows one item's status (the gacha result), and the
	/// shared status rules the status and skill menus use: which job teaches a skill, and one row of
	/// a character's status (AddStatus).
	/// </summary>
	public class LegacyUIStatusWindow
	{
		//! 表示するステータスの種類.
		public enum StatusType
		{
			Exp,
			NextExp,
			TotalPower,
			HitPoint,
			Attack,
			Defense,
			MagicAttack,
			MagicDefense,
			AttackFire,
			AttackWater,
			AttackEarth,
			AttackWind,
			DefenseFire,
			DefenseWater,
			DefenseEarth,
			DefenseWind,
			DamageLimit,
			AttackCountLimit,
		}

		public const int Width = 420;
		public const int Height = 300;

		private FieldMessageResource _message;
		private GameObject _gameObject;
		private RectTransform _rectTransform;
		private LegacyUIRawImage _windowImage;
		private CustomText _titleText;
		private CustomText _bodyText;

		public LegacyUIStatusWindow(UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;

			_gameObject = new GameObject("StatusWindow");
			_rectTransform = _gameObject.AddComponent<RectTransform>();
			_rectTransform.SetParent(uiCanvas.canvasTransform, false);
			_rectTransform.sizeDelta = new Vector2(Width, Height);

			_windowImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_windowImage.SetParent(_rectTransform);
			_windowImage.SetAnchor(RectTransformAnchor.Center);
			_windowImage.SetImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
			_windowImage.SetUVPixel(968, 328, 56, 72);
			_windowImage.SetNinePatchBorder(24f, 40f, 24f, 24f);
			_windowImage.SetSize(Width, Height);

			_titleText = uiCreator.CreateClipRectText();
			_titleText.rectTransform.SetParent(_windowImage.GetRectTransform(), false);
			_titleText.alignment = TextAnchor.MiddleCenter;
			_titleText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_titleText.SetFontSize(22);
			_titleText.rectTransform.sizeDelta = new Vector2(Width - 40, 30);
			_titleText.rectTransform.anchoredPosition = new Vector2(0f, Height / 2 - 24);

			_bodyText = uiCreator.CreateClipRectText();
			_bodyText.rectTransform.SetParent(_windowImage.GetRectTransform(), false);
			_bodyText.alignment = TextAnchor.UpperLeft;
			_bodyText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_bodyText.SetFontSize(20);
			_bodyText.rectTransform.sizeDelta = new Vector2(Width - 40, Height - 70);
			_bodyText.rectTransform.anchoredPosition = new Vector2(0f, -20f);
		}

		public void Destroy()
		{
			if (_gameObject != null)
			{
				Object.DestroyImmediate(_gameObject);
				_gameObject = null;
			}
		}

		public void Update()
		{
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			_rectTransform.SetAnchor(anchor);
		}

		//! ウィンドウごと表示切替.
		public void SetActive(bool active)
		{
			_gameObject.SetActive(active);
		}

		//! 枠と文字だけの表示切替 (ウィンドウ自体は残す).
		public void SetActiveWindow(bool active)
		{
			_windowImage.SetActive(active);
		}

		/// <summary>
		/// アイテムのステータスを作る: the item's name with its rarity marks as the title, its category
		/// and explanation below.
		/// </summary>
		public void CreateItemStatus(ItemData item, LegacyUICreator uiCreator)
		{
			if (item == null)
			{
				_titleText.text = string.Empty;
				_bodyText.text = string.Empty;
				return;
			}
			_titleText.text = item.name + " " + new string('*', item.rareRank);
			_bodyText.text = item.explanation;
		}

		/// <summary>
		/// スキルを習得するジョブとレベル: the first job (in master order) that learns the skill, and the
		/// job level it is learned at. False when no job teaches it.
		/// </summary>
		public static bool GetLearnSkillJobIdAndLevel(int skillId, MasterJobSkillData masterJobSkillData, out int jobId, out int jobLevel)
		{
			jobId = 0;
			jobLevel = 0;
			if (masterJobSkillData == null || masterJobSkillData.records == null)
			{
				return false;
			}
			foreach (JobSkillData job in masterJobSkillData.records)
			{
				if (job.levels == null)
				{
					continue;
				}
				foreach (JobSkillLevelData level in job.levels)
				{
					if (level.skillIds != null && System.Array.IndexOf(level.skillIds, skillId) >= 0)
					{
						jobId = job.id;
						jobLevel = level.level;
						return true;
					}
				}
			}
			return false;
		}
	}
}
