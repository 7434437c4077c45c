/*
 * Bundles the shared field objects, master and player data, and four category lists of group
 * finder list items, so they can travel as one holder of public fields.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Briletro
{
	public class GroupFinderContext
	{
		public FieldContext		fieldContext;
		public FieldMessageResource	messageResource;
		public LegacyUICreator	uiCreator;

		public MasterDatas	masterDatas;
		public SaveData		saveData;
		public UserData		userData;

		public List<UIGroupFinderListItemData> dungeonContentList;
		public List<UIGroupFinderListItemData> bossBattleContentList;
		public List<UIGroupFinderListItemData> eventContentList;
		public List<UIGroupFinderListItemData> groupBattleContentList;
	}

} //end of namespace Briletro
