/*
 * Shows one item's name, rarity and explanation in a framed window under the canvas, and holds
 * static helpers for the status and skill menus. The constructor builds the frame and two texts
 * once, and CreateItemStatus only rewrites the texts. SetActive hides the whole object, while
 * SetActiveWindow hides just the frame with its texts. AddStatus turns a StatusType into a list
 * row through the title table and GetStatusValue, and GetLearnSkillJobIdAndLevel scans the job
 * skill master for a skill id.
 */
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
			/// <summary>
			/// The order matters: StatusTitleMessageIds is indexed by (int)StatusType, so a new
			/// kind needs a title id at the same position.
			/// </summary>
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
			// Height / 2 - 24 is integer math: 150 - 24 puts the title's centre 126 above the
			// window centre.
			_titleText.rectTransform.anchoredPosition = new Vector2(0f, Height / 2 - 24);

			_bodyText = uiCreator.CreateClipRectText();
			_bodyText.rectTransform.SetParent(_windowImage.GetRectTransform(), false);
			_bodyText.alignment = TextAnchor.UpperLeft;
			_bodyText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_bodyText.SetFontSize(20);
			// The body is 40 narrower than the window (380) and 70 shorter (230), and its centre
			// sits 20 below the window's centre, which leaves room for the title above.
			_bodyText.rectTransform.sizeDelta = new Vector2(Width - 40, Height - 70);
			_bodyText.rectTransform.anchoredPosition = new Vector2(0f, -20f);
		}

		public void Destroy()
		{
			if (_gameObject != null)
			{
				// DestroyImmediate removes the object and its children, the frame and both texts,
				// at once. Clearing the field makes a second Destroy do nothing.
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
			// Both texts hang under the frame's transform, so this one call covers them while the
			// root object stays as it is.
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
				// The window is kept, but both texts are cleared so no earlier item's text
				// remains.
				_titleText.text = string.Empty;
				_bodyText.text = string.Empty;
				return;
			}
			// The name gets one star per rareRank, so rank 3 gives the name followed by " ***".
			// new string throws on a negative count, so rareRank must be at least 0.
			_titleText.text = item.name + " " + new string('*', item.rareRank);
			_bodyText.text = item.explanation;
		}

		//! 項目ごとの見出し (status_menu の文言番号), StatusType の順.
		private static readonly int[] StatusTitleMessageIds =
		{
			3101, 3102, 3103, 3104, 3105, 3106, 3107, 3108,
			3109, 3110, 3112, 3111,
			3113, 3114, 3116, 3115,
			3117, 3118,
		};

		/// <summary>
		/// ステータス一覧の1行: the title of the kind and the character's value of it, placed in
		/// column posIndexX of the two-column list.
		/// </summary>
		public static UIStatusItemListData AddStatus(CharacterStatus status, FieldMessageResource message, StatusType type, int posIndexX)
		{
			UIStatusItemListData data = new UIStatusItemListData();
			data.statusType = type;
			// The title id is read from StatusTitleMessageIds at (int)type, so Attack (index 4)
			// reads message 3105.
			data.title = message.statusMenuMessage.GetMessage(StatusTitleMessageIds[(int)type]);
			data.afterValue = GetStatusValue(status.parameter, type);
			// Before and after get the same value, and values holds only that number as text, so
			// the row carries one value and no difference between before and after.
			data.beforeValue = data.afterValue;
			data.values = new string[] { data.afterValue.ToString() };
			data.posIndexX = posIndexX;
			return data;
		}

		//! 種類ごとの値.
		public static int GetStatusValue(CharacterStatusParameter parameter, StatusType type)
		{
			// Equipment-based kinds are read from equipParam and the others from parameter itself;
			// a kind with no case returns 0.
			CharacterStatusEquipParameter equipParam = parameter.equipParam;
			switch (type)
			{
			case StatusType.Exp: return parameter.exp;
			case StatusType.NextExp: return parameter.nextExp;
			case StatusType.TotalPower: return parameter.GetTotalPower();
			case StatusType.HitPoint: return equipParam.maxHitPoint;
			case StatusType.Attack: return equipParam.attack;
			case StatusType.Defense: return equipParam.defense;
			case StatusType.MagicAttack: return equipParam.magicAttack;
			case StatusType.MagicDefense: return equipParam.magicDefense;
			case StatusType.AttackFire: return equipParam.attackElemental.fire;
			case StatusType.AttackWater: return equipParam.attackElemental.water;
			case StatusType.AttackEarth: return equipParam.attackElemental.earth;
			case StatusType.AttackWind: return equipParam.attackElemental.wind;
			case StatusType.DefenseFire: return equipParam.defenseElemental.fire;
			case StatusType.DefenseWater: return equipParam.defenseElemental.water;
			case StatusType.DefenseEarth: return equipParam.defenseElemental.earth;
			case StatusType.DefenseWind: return equipParam.defenseElemental.wind;
			case StatusType.DamageLimit: return parameter.damageLimit;
			case StatusType.AttackCountLimit: return parameter.attackCountLimit;
			}
			return 0;
		}

		/// <summary>
		/// スキルを習得するジョブとレベル: the first job (in master order) that learns the skill, and the
		/// job level it is learned at. False when no job teaches it.
		/// </summary>
		public static bool GetLearnSkillJobIdAndLevel(int skillId, MasterJobSkillData masterJobSkillData, out int jobId, out int jobLevel)
		{
			// Both outs are zeroed first, so they are defined when false is returned.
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
					// Jobs and levels are scanned in stored order and the first hit returns, so a
					// skill taught by two jobs reports only the earlier record. Null records,
					// level lists or skill id arrays are skipped.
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
