using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 装備画面のステータス: the name of the item being tried and the character's main values,
	/// each with its change from the values before the edit (SetPrevParameter).
	/// </summary>
	public class UIEquipStatusMenu : StatusMenuPanel
	{
		private static readonly LegacyUIStatusWindow.StatusType[] ShowStatusList =
		{
			LegacyUIStatusWindow.StatusType.TotalPower,
			LegacyUIStatusWindow.StatusType.HitPoint,
			LegacyUIStatusWindow.StatusType.Attack,
			LegacyUIStatusWindow.StatusType.Defense,
			LegacyUIStatusWindow.StatusType.MagicAttack,
			LegacyUIStatusWindow.StatusType.MagicDefense,
		};

		private StatusMenuContext _menuContext;
		private string _equipItemName = string.Empty;
		private CharacterStatusParameter _prevParameter;

		public UIEquipStatusMenu(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "EquipStatusMenu", menuContext.message.statusMenuMessage.GetMessage(1), 420f, 260f, uiCreator)
		{
			_menuContext = menuContext;
		}

		public void SetEquipItemName(string name)
		{
			_equipItemName = name;
		}

		public void SetPrevParameter(CharacterStatusParameter parameter)
		{
			_prevParameter = parameter;
		}

		/// <summary>
		/// 表示の作り直し: "title value", and "(+n)" / "(-n)" where it differs from before the edit.
		/// </summary>
		public void CreateStatus(Character character, CharacterStatus status, LegacyUICreator uiCreator)
		{
			Clear();
			AddLine(_equipItemName);
			for (int i = 0; i < ShowStatusList.Length; i++)
			{
				UIStatusItemListData data = LegacyUIStatusWindow.AddStatus(status, _menuContext.message, ShowStatusList[i], 0);
				string line = data.title + " " + data.values[0];
				if (_prevParameter != null)
				{
					int diff = data.afterValue - LegacyUIStatusWindow.GetStatusValue(_prevParameter, ShowStatusList[i]);
					if (diff != 0)
					{
						line += diff > 0 ? " (+" + diff + ")" : " (" + diff + ")";
					}
				}
				AddLine(line);
			}
		}

		public void Update()
		{
		}
	}
}
