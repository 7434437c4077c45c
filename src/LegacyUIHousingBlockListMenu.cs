using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// The editor's list of the housing pieces the player holds, one tab per category. Open
	/// shows it; Select marks an entry of the shown tab; Decide or Cancel answer it
	/// (GetPushedDecision / GetPushedCancel until the next Update).
	/// </summary>
	public class LegacyUIHousingBlockListMenu
	{
		public List<HousingBlockListData> list = new List<HousingBlockListData>();
		public HousingObjectCategory tabType;
		public bool isOpen;

		HousingBlockListData _selected;
		bool _pushedDecision;
		bool _pushedCancel;
		bool _answered;

		/// <summary>
		/// One entry per held item that is a housing object (item id = object id).
		/// </summary>
		public void CreateListFromInventory(ItemMstIdWithStackParameter[] items)
		{
			list.Clear();
			if (items == null)
			{
				return;
			}
			foreach (ItemMstIdWithStackParameter item in items)
			{
				HousingObjectData objData = GlobalData.masterDatas.masterHousingObjectData.GetById(item.ItemMstId);
				if (objData == null || item.Stack < 1)
				{
					continue;
				}
				HousingBlockListData data = new HousingBlockListData();
				data.blockItemData = new HousingBlockItemData { itemId = item.ItemMstId, stack = item.Stack, objData = objData };
				list.Add(data);
			}
		}

		public void SetCurrentSelectData(HousingBlockListData data)
		{
			_selected = data;
		}

		public void SetTabType(HousingObjectCategory category)
		{
			tabType = category;
		}

		public void Open()
		{
			isOpen = true;
			_pushedDecision = false;
			_pushedCancel = false;
		}

		public void Close()
		{
			isOpen = false;
		}

		/// <summary>
		/// Entries of the shown tab.
		/// </summary>
		public List<HousingBlockListData> GetTabList()
		{
			return list.FindAll(d => d.blockItemData.objData.category == tabType);
		}

		public void Select(HousingBlockListData data)
		{
			_selected = data;
		}

		public void Decide()
		{
			_pushedDecision = isOpen && _selected != null;
		}

		public void Cancel()
		{
			_pushedCancel = isOpen;
		}

		public bool GetPushedDecision()
		{
			return _pushedDecision;
		}

		public bool GetPushedCancel()
		{
			return _pushedCancel;
		}

		public HousingBlockListData GetSelectedBlock()
		{
			return _selected;
		}

		/// <summary>
		/// An answer lasts the frame it was read in.
		/// </summary>
		public void Update()
		{
			if (_answered)
			{
				_pushedDecision = false;
				_pushedCancel = false;
			}
			_answered = _pushedDecision || _pushedCancel;
		}
	}
}
