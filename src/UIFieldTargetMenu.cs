/*
 * Keeps a short list of nearby field targets (characters and several kinds of map action points)
 * around the party leader and shows a one-button target menu that starts the matching interaction.
 * Each call to checkAddAndRemoveCharacter drops entries that vanished or moved past the remove
 * radius, then scans the managers for new targets inside the smaller add radius. Each updateNormal
 * frame builds or hides the menu, keeps its single button labelled with the nearest weighted
 * target, and runs startCharacterEvent for a menu press or a touch that OnPointerClick recorded.
 * The list is a fixed array packed at the front, with managedCharacterCount counting the used
 * slots.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class UIFieldTargetMenu : UIBase
	{
		/// <summary>
		/// Wraps one target of any kind. Only the selected field that matches characterType is set;
		/// each other selected field stays null, and every accessor switches on characterType to
		/// reach the live object.
		/// </summary>
		class UIManagedCharacter
		{
			/// <summary>
			/// The target kinds. Every switch below has one case per kind, so adding a kind means
			/// adding a case to each of them.
			/// </summary>
			public enum TARGET_TYPE
			{
				CHARACTER,
				HARVEST,
				TREASURE,
				TREASUREHUNT,
				DROPCHEST,
				ACTION_EVENT,
				FISHING,
				MINING,
				ACTION_GIMMICK,
			}

			public Character selectedCharacter;

			public MapActionPoint selectedHarvest;

			public MapActionPoint selectedTreasure;

			public MapActionPoint selectedTreasureHunt;

			public MapActionPoint selectedDropChest;

			public MapActionPoint selectedActionEvent;

			public MapActionPoint selectedFishing;

			public MapActionPoint selectedMining;

			public MapActionPoint selectedActionGimmick;

			/// <summary>
			/// Decides which selected field the accessors read; its default is CHARACTER until a
			/// setter runs.
			/// </summary>
			public TARGET_TYPE characterType;
			/// <summary>
			/// Position copied when a setter runs. The distance checks call getPosition() instead,
			/// so they follow a target that moves.
			/// </summary>
			public Vector3 worldPosition;

			public UIManagedCharacter()
			{
			}

			/// <summary>
			/// Every setter assigns the target before the type, and the position last, because
			/// getPosition() reads the field that characterType selects.
			/// </summary>
			public void setCharacter(Character character, TARGET_TYPE type)
			{
				selectedCharacter = character;
				characterType = type;
				worldPosition = getPosition();
			}

			public void setHarvest(MapActionPoint harvest, TARGET_TYPE type)
			{
				selectedHarvest = harvest;
				characterType = type;
				worldPosition = getPosition();
			}

			public void setTreasure(MapActionPoint treasure, TARGET_TYPE type)
			{
				selectedTreasure = treasure;
				characterType = type;
				worldPosition = getPosition();
			}

			public void setTreasureHunt(MapActionPoint treasureHunt, TARGET_TYPE type)
			{
				selectedTreasureHunt = treasureHunt;
				characterType = type;
				worldPosition = getPosition();
			}

			public void setDropChest(MapActionPoint dropChest, TARGET_TYPE type)
			{
				selectedDropChest = dropChest;
				characterType = type;
				worldPosition = getPosition();
			}

			public void setActionEvent(MapActionPoint actionEvent, TARGET_TYPE type)
			{
				selectedActionEvent = actionEvent;
				characterType = type;
				worldPosition = getPosition();
			}

			public void setFishing(MapActionPoint fishing, TARGET_TYPE type)
			{
				selectedFishing = fishing;
				characterType = type;
				worldPosition = getPosition();
			}

			public void SetMining(MapActionPoint mining, TARGET_TYPE type)
			{
				selectedMining = mining;
				characterType = type;
				worldPosition = getPosition();
			}

			public void SetActionGimmick(MapActionPoint actionGimmick, TARGET_TYPE type)
			{
				selectedActionGimmick = actionGimmick;
				characterType = type;
				worldPosition = getPosition();
			}

			/// <summary>
			/// Returns an empty string only if characterType holds a value that is not one of the
			/// listed kinds.
			/// </summary>
			public string getDisplayName()
			{
				switch (characterType)
				{
					case TARGET_TYPE.CHARACTER: return selectedCharacter.GetDisplayName();
					case TARGET_TYPE.HARVEST: return selectedHarvest.GetDisplayName();
					case TARGET_TYPE.TREASURE: return selectedTreasure.GetDisplayName();
					case TARGET_TYPE.TREASUREHUNT: return selectedTreasureHunt.GetDisplayName();
					case TARGET_TYPE.DROPCHEST: return selectedDropChest.GetDisplayName();
					case TARGET_TYPE.ACTION_EVENT: return selectedActionEvent.GetDisplayName();
					case TARGET_TYPE.FISHING: return selectedFishing.GetDisplayName();
					case TARGET_TYPE.MINING: return selectedMining.GetDisplayName();
					case TARGET_TYPE.ACTION_GIMMICK: return selectedActionGimmick.GetDisplayName();
				}
				return string.Empty;
			}

			public Vector3 getPosition()
			{
				switch (characterType)
				{
					case TARGET_TYPE.CHARACTER: return selectedCharacter.GetPosition();
					case TARGET_TYPE.HARVEST: return selectedHarvest.GetPosition();
					case TARGET_TYPE.TREASURE: return selectedTreasure.GetPosition();
					case TARGET_TYPE.TREASUREHUNT: return selectedTreasureHunt.GetPosition();
					case TARGET_TYPE.DROPCHEST: return selectedDropChest.GetPosition();
					case TARGET_TYPE.ACTION_EVENT: return selectedActionEvent.GetPosition();
					case TARGET_TYPE.FISHING: return selectedFishing.GetPosition();
					case TARGET_TYPE.MINING: return selectedMining.GetPosition();
					case TARGET_TYPE.ACTION_GIMMICK: return selectedActionGimmick.GetPosition();
				}
				return Vector3.zero;
			}

			/// <summary>
			/// Touch tests aim at a character's hips once its model is ready, and at its base
			/// position before that. Action points always use their base position.
			/// </summary>
			public Vector3 getTouchPosition()
			{
				switch (characterType)
				{
					case TARGET_TYPE.CHARACTER:
						if (selectedCharacter.IsModelReady()) {
							return selectedCharacter.modelObject.GetHipsPosition();
						} else {
							return selectedCharacter.GetPosition();
						}
					case TARGET_TYPE.HARVEST: return selectedHarvest.GetPosition();
					case TARGET_TYPE.TREASURE: return selectedTreasure.GetPosition();
					case TARGET_TYPE.TREASUREHUNT: return selectedTreasureHunt.GetPosition();
					case TARGET_TYPE.DROPCHEST: return selectedDropChest.GetPosition();
					case TARGET_TYPE.ACTION_EVENT: return selectedActionEvent.GetPosition();
					case TARGET_TYPE.FISHING: return selectedFishing.GetPosition();
					case TARGET_TYPE.MINING: return selectedMining.GetPosition();
					case TARGET_TYPE.ACTION_GIMMICK: return selectedActionGimmick.GetPosition();
				}
				return Vector3.zero;
			}

			/// <summary>
			/// False once the selected object is null or destroyed. checkAddAndRemoveCharacter
			/// drops such entries, and the other paths skip them.
			/// </summary>
			public bool hasTarget()
			{
				switch (characterType)
				{
					case TARGET_TYPE.CHARACTER: return !Character.IsNullOrDestroy (selectedCharacter);
					case TARGET_TYPE.HARVEST: return !MapActionPoint.IsNullOrDestroy (selectedHarvest);
					case TARGET_TYPE.TREASURE: return !MapActionPoint.IsNullOrDestroy (selectedTreasure);
					case TARGET_TYPE.TREASUREHUNT: return !MapActionPoint.IsNullOrDestroy (selectedTreasureHunt);
					case TARGET_TYPE.DROPCHEST: return !MapActionPoint.IsNullOrDestroy (selectedDropChest);
					case TARGET_TYPE.ACTION_EVENT: return !MapActionPoint.IsNullOrDestroy (selectedActionEvent);
					case TARGET_TYPE.FISHING: return !MapActionPoint.IsNullOrDestroy (selectedFishing);
					case TARGET_TYPE.MINING: return !MapActionPoint.IsNullOrDestroy (selectedMining);
					case TARGET_TYPE.ACTION_GIMMICK: return !MapActionPoint.IsNullOrDestroy (selectedActionGimmick);
				}
				return false;
			}

			/// <summary>
			/// Tells whether the target can be offered right now: characters need talking enabled
			/// and action points need CanActivate(). An entry can stay in the list while this is
			/// false, but it is neither shown, chosen as nearest nor touchable.
			/// </summary>
			public bool visibleTargetName()
			{
				switch (characterType)
				{
					case TARGET_TYPE.CHARACTER: return selectedCharacter.talkEnabled;
					case TARGET_TYPE.HARVEST: return selectedHarvest.CanActivate ();
					case TARGET_TYPE.TREASURE: return selectedTreasure.CanActivate ();
					case TARGET_TYPE.TREASUREHUNT: return selectedTreasureHunt.CanActivate ();
					case TARGET_TYPE.DROPCHEST: return selectedDropChest.CanActivate ();
					case TARGET_TYPE.ACTION_EVENT: return selectedActionEvent.CanActivate ();
					case TARGET_TYPE.FISHING: return selectedFishing.CanActivate ();
					case TARGET_TYPE.MINING: return selectedMining.CanActivate ();
					case TARGET_TYPE.ACTION_GIMMICK: return selectedActionGimmick.CanActivate ();
				}
				return false;
			}
		}

		////////数値系

		const int MANAGED_CHARACTER_MAX = 100;
		/// <summary>
		/// Distances are compared as squares against these radii. An entry joins under the add
		/// radius and is dropped only beyond the larger remove radius, so a target near the edge
		/// does not flicker. For example, an NPC at 2.2 units is kept if it is already listed but
		/// is not added if it is new. Enemies use 8 and 8.5.
		/// </summary>
		const float ADDDISTANCE = 2f;
		const float REMOVEDISTANCE = 2.5f;
		const float ADDDISTANCE_BY_ENEMY = 8f;
		const float REMOVEDISTANCE_BY_ENEMY = 8.5f;
		/// <summary>
		/// Distance used by getPlayerPos to move the measuring point ahead of the leader, so
		/// targets in front count as closer than those behind.
		/// </summary>
		const float CENTER_OFFSET_FOWARD = 1f;

		/// <summary>
		/// The menu has a single step, and afterInstantiateOrResume sets it.
		/// </summary>
		enum TARGETMENU_STEP
		{
			BEFORE_SHOW_TARGETLIST,
		};

		////////ローカル

		private UIFieldTargetMenu.UIManagedCharacter[] managedCharacterList = new UIFieldTargetMenu.UIManagedCharacter[MANAGED_CHARACTER_MAX];
		/// <summary>
		/// Nine-patch frame behind the "target" label. It, the label and the menu are shown and
		/// hidden together.
		/// </summary>
		private UIWrapImage uiImageTarget;
		private UIWrapText uiTextTarget;
		private UISelectMenu2 uiMenu;
		private TARGETMENU_STEP targetMenuStep;
		/// <summary>
		/// Count of used slots. Slots from 0 to count-1 are non-null, and the remove routine shifts
		/// later entries down so no gaps remain.
		/// </summary>
		private int managedCharacterCount;
		private MapActionPointManager actionPointManager;
		private QuestManager questManager;
		private CharacterManager characterManager;
		private FieldMain field;
		/// <summary>
		/// Index of the list entry touched in OnPointerClick, or -1. updateNormal reads and clears
		/// it each frame, so a touch is acted on once.
		/// </summary>
		private int clickEventStartNpc = -1;
		/// <summary>
		/// Corners of the screen-facing touch quad that OnPointerClick rebuilds for each target.
		/// </summary>
		private Vector3[] touchAreas = new Vector3[4];
		/// <summary>
		/// While this is set, the menu button gets a tutorial guide attached, and a non-enemy
		/// character touch goes to the OPC menu transition.
		/// </summary>
		private FieldTutorialContext tutorialContext;

		public UIFieldTargetMenu(UICanvas _uiCanvas, MapActionPointManager actionPointManager, QuestManager questManager, CharacterManager characterManager, FieldMain field, Message message) : base (_uiCanvas)
		{
			// UIベースクラス一般的初期化
			this.actionPointManager = actionPointManager;
			this.questManager = questManager;
			this.characterManager = characterManager;
			this.field = field;
			// The three child widgets are built here but hidden at once with
			// setSuspendImmediately. Their independent resume flag lets updateNormal show them
			// only when there is a target, rather than whenever this UI resumes.
			setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);

			// 個別UI系初期化
			uiImageTarget = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			// Cuts an 80x48 pixel area at (432, 904) from the common texture, gives it 24 and 48
			// pixel nine-patch borders on two sides, and stretches it to 144x48.
			uiImageTarget.setImage(UIResource.getResource(UIPreset.GetCommonTexture()));
			uiImageTarget.setUVPixel(432, 904, 80, 48);
			uiImageTarget.setNinePatchBorder(24, 0, 48, 0);
			uiImageTarget.setSize(144, 48);
			uiImageTarget.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);
			uiImageTarget.setIndependentResumeFlag(true);
			uiImageTarget.setSuspendImmediately();

			uiTextTarget = new UIWrapText(uiCanvas);
			uiTextTarget.setText(message.GetMessage((int)Message.Index.TARGET));
			uiTextTarget.setColor(new Color(UIGlobal.NORMAL_TEXT_COLOR_WHITE.r, UIGlobal.NORMAL_TEXT_COLOR_WHITE.g, UIGlobal.NORMAL_TEXT_COLOR_WHITE.b, UIGlobal.NORMAL_TEXT_COLOR_WHITE.a));
			uiTextTarget.setFontSize(22);
			uiTextTarget.setAnchor(UIAnchor.POSX.LEFT, UIAnchor.POSY.CENTER);
			uiTextTarget.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);
			uiTextTarget.setIndependentResumeFlag(true);
			uiTextTarget.setSuspendImmediately();

			uiMenu = new UISelectMenu2(uiCanvas);
			uiMenu.setIndependentResumeFlag(true);
			uiMenu.setSuspendImmediately();
			// Shows up to three rows, although updateNormal adds at most one command.
			uiMenu.setVisibleRow(3);
		}

		public void setTutorial(FieldTutorialContext tutorialContext){
			this.tutorialContext = tutorialContext;
		}

		/// <summary>
		/// Assumes the caller has checked isFull(); there is no bounds check here. It always
		/// returns true, so the callers' !addManagedCharacter(...) returns false after a successful
		/// add and the scan in checkAddCharacter goes on.
		/// </summary>
		private bool addManagedCharacter(UIFieldTargetMenu.UIManagedCharacter managedCharacter)
		{
			managedCharacterList[managedCharacterCount++] = managedCharacter;
			return true;
		}

		/// <summary>
		/// Shifts every later entry down one slot and clears the last slot. For example, removing
		/// index 1 from [A,B,C] gives [A,C,null] and a count of 2.
		/// </summary>
		private void removeManagedCharacterByIndex(int index)
		{
			for (int i = index; i < managedCharacterCount - 1; ++i) {
				managedCharacterList[i] = managedCharacterList[i + 1];
			}

			managedCharacterList[managedCharacterCount - 1] = null;
			managedCharacterCount--;
		}

		/// <summary>
		/// Picks the entry that can be interacted with and has the smallest weighted squared
		/// distance from the point ahead of the leader, writes its name and style into menu button
		/// 0, and returns its index or -1. Returns -1 without touching the button when there is no
		/// leader.
		/// </summary>
		private int checkMostNearChara()
		{
			Vector3 playerPos = Vector3.zero;
			if (getPlayerPos(ref playerPos) == false) {
				return -1;
			}

			float minimumDistance = float.MaxValue;
			int minimumCharacterIndex = -1;
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];
				if (mc.hasTarget() && mc.visibleTargetName()) {
					float distance = (playerPos - mc.getPosition()).sqrMagnitude;
					switch (mc.characterType) {
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.CHARACTER:
						// Users, following characters, enemies and pets keep the full squared
						// distance. Every other target is scaled by 0.1, so it wins against them
						// unless it is more than about 3.16 times as far away. For example, an
						// enemy at 1.5 units scores 2.25 while an NPC at 2 units scores 0.4, so
						// the NPC is chosen.
						if (mc.selectedCharacter.IsUser || mc.selectedCharacter.IsFollowingCharacter || mc.selectedCharacter.IsEnemy || mc.selectedCharacter.IsPet) {
						} else {
							distance = distance * 0.1f;
						}
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.HARVEST:
						distance = distance * 0.1f;
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASURE:
						distance = distance * 0.1f;
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASUREHUNT:
						distance = distance * 0.1f;
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.DROPCHEST:
						distance = distance * 0.1f;
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_EVENT:
						distance = distance * 0.1f;
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.FISHING:
						distance = distance * 0.1f;
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.MINING:
						distance = distance * 0.1f;
						break;
					case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_GIMMICK:
						distance = distance * 0.1f;
						break;
					}
					
					if (distance < minimumDistance) {
						minimumDistance = distance;
						minimumCharacterIndex = i;
					}
				}
			}

			// The button is restyled every time this runs. updateNormal calls it each frame, so
			// the one button always names the current nearest target even if another target's name
			// was added first.
			if (minimumCharacterIndex != -1 && uiMenu.getButton(0) != null) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[minimumCharacterIndex];
				UIMenuButton targetButton = uiMenu.getButton(0);
				targetButton.setText(mc.getDisplayName());
				// The Type2 preset gets a slimmer, partly transparent button; other presets get a
				// 56 pixel tall button.
				if (UIPreset.GetPresetType() == UIPreset.PresetType.Type2) {
					targetButton.setSize(296, 48);
					targetButton.setAlphaColor(0.75f);
				}
				else {
					targetButton.setSize(296, 56);
				}

				UIMenuButton.BUTTON_BG_TYPE buttonBgType = UIMenuButton.BUTTON_BG_TYPE.NORMAL;
				switch (mc.characterType) {
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.CHARACTER:
					// The isNpcPc test comes first, so it wins even when the same character is
					// also following, a user or an enemy.
					if (mc.selectedCharacter.isNpcPc) {
						buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_SNPC;
					} else if (mc.selectedCharacter.IsFollowingCharacter || mc.selectedCharacter.IsUser) {
						buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_PC;
					} else if (mc.selectedCharacter.IsEnemy) {
						buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ENEMY;
					} else {
						buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_NPC;
					}
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.HARVEST:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ITEM;
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASURE:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ITEM;
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASUREHUNT:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ITEM;
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.DROPCHEST:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ITEM;
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_EVENT:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ITEM;
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.FISHING:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ITEM;
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.MINING:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_ITEM;
					break;
				case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_GIMMICK:
					buttonBgType = UIMenuButton.BUTTON_BG_TYPE.TARGET_NPC;
					break;
				}

				targetButton.setBGType(buttonBgType);
				targetButton.setTextColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);
			}

			return minimumCharacterIndex;
		}

		/// <summary>
		/// Adds in-range targets that are not yet listed, scanning characters first and then each
		/// kind of action point in a fixed order. A check method returning true stops the whole
		/// scan. That happens only when the list is full for characters, harvests, fishing, mining
		/// and gimmicks; a successful add returns false, so several targets can join in one call.
		/// </summary>
		private void checkAddCharacter(ref Vector3 playerPos)
		{
			if (isFull()) {
				return;
			}
			
			int characterCount = characterManager.GetCharacterCount();
			for (int i = 0; i < characterCount; ++i) {
				Character chara = characterManager.GetCharacterByIndex(i);

				// The leader, following characters and characters with a non-zero
				// parentCharacterId are never listed.
				if (!chara.IsLeader && !chara.IsFollowingCharacter && chara.parentCharacterId == 0 &&
					checkAddCharacterForCharacter(chara, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.CHARACTER, ref playerPos)) {
					return;
				}
			}

			int harvestPointCount = actionPointManager.harvests.GetCount ();
			for (int i = 0; i < harvestPointCount; ++i) {
				MapActionPoint harvestPoint = actionPointManager.harvests.GetByIndex (i);
				if (checkAddCharacterForHarvest (harvestPoint, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.HARVEST, ref playerPos)) {
					return;
				}
			}

			int treasurePointCount = actionPointManager.treasures.GetCount ();
			for (int i = 0; i < treasurePointCount; ++i) {
				MapActionPoint treasurePoint = actionPointManager.treasures.GetByIndex (i);
				if (checkAddCharacterForTreasure (treasurePoint, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASURE, ref playerPos)) {
					return;
				}
			}

			int treasureHuntPointCount = actionPointManager.treasureHunts.GetCount ();
			for (int i = 0; i < treasureHuntPointCount; ++i) {
				MapActionPoint treasureHuntLevel = actionPointManager.treasureHunts.GetByIndex (i);
				if (checkAddCharacterForTreasureHunt (treasureHuntLevel, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASUREHUNT, ref playerPos)) {
					return;
				}
			}

			int dropChestPointCount = actionPointManager.dropChests.GetCount ();
			for (int i = 0; i < dropChestPointCount; ++i) {
				MapActionPoint dropChest = actionPointManager.dropChests.GetByIndex (i);
				if (checkAddCharacterForDropChest (dropChest, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.DROPCHEST, ref playerPos)) {
					return;
				}
			}

			int actionEventPointCount = actionPointManager.actionEvents.GetCount ();
			for (int i = 0; i < actionEventPointCount; ++i) {
				MapActionPoint actionEvent = actionPointManager.actionEvents.GetByIndex (i);
				if (checkAddCharacterForActionEvent (actionEvent, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_EVENT, ref playerPos)) {
					return;
				}
			}

			int fishingCount = actionPointManager.fishings.GetCount ();
			for (int i = 0; i < fishingCount; ++i) {
				MapActionPoint fishing = actionPointManager.fishings.GetByIndex (i);
				if (checkAddCharacterForFishing (fishing, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.FISHING, ref playerPos)) {
					return;
				}
			}
			
			int miningCount = actionPointManager.miningEvents.GetCount ();
			for (int i = 0; i < miningCount; ++i) {
				MapActionPoint mining = actionPointManager.miningEvents.GetByIndex (i);
				if (checkAddCharacterForMining (mining, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.MINING, ref playerPos)) {
					return;
				}
			}

			int actionGimmickCount = actionPointManager.actionGimmicks.GetCount ();
			for (int i = 0; i < actionGimmickCount; ++i) {
				MapActionPoint actionGimmick = actionPointManager.actionGimmicks.GetByIndex (i);
				if (checkAddCharacterForActionGimmick (actionGimmick, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_GIMMICK, ref playerPos)) {
					return;
				}
			}
		}

		/// <summary>
		/// Returns false when the target is already listed. Each entry is compared on this kind's
		/// selected field only, and entries of other kinds hold null there.
		/// </summary>
		private bool checkAddCharacterForCharacter(Character target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];

				// すでに管理済み
				if (mc.selectedCharacter == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			float addDistance;
			if (target.IsEnemy) {
				addDistance = ADDDISTANCE_BY_ENEMY;
			} else {
				addDistance = ADDDISTANCE;
			}
			// The enemy radius applies here. For example, an enemy 5 units away is added (25 <
			// 64), while a non-enemy at that distance is not (25 >= 4).
			if (distance < (addDistance * addDistance))
			{
				if (isFull()){
					return true;
				}

				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.setCharacter(target, targetType);
				
				// Non-player characters get an approach event when they join the list. Later
				// passes find them as already listed, so this happens once per join.
				if (mc.selectedCharacter.IsNonPlayer) {
					field.sceneList.actorScriptPlayer.ApproachEvent(mc.selectedCharacter.NetworkId, mc.selectedCharacter.scriptId);
				}

				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForHarvest(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];

				// すでに管理済み
				if (mc.selectedHarvest == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				if (isFull()){
					return true;
				}
				
				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.setHarvest(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForTreasure(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];

				// すでに管理済み
				if (mc.selectedTreasure == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				// Unlike the character check, this returns false when the list is full, so
				// checkAddCharacter keeps scanning; every later add attempt then meets the same
				// full list. The treasure hunt, drop chest and action event checks behave the same
				// way.
				if (isFull()){
					return false;
				}
				
				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.setTreasure(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForTreasureHunt(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];

				// すでに管理済み
				if (mc.selectedTreasureHunt == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				if (isFull()){
					return false;
				}
				
				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.setTreasureHunt(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForDropChest(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];

				// すでに管理済み
				if (mc.selectedDropChest == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				if (isFull()){
					return false;
				}
				
				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.setDropChest(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForActionEvent(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];

				// すでに管理済み
				if (mc.selectedActionEvent == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				if (isFull()){
					return false;
				}

				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				// The current leader and partner are set on the action event point before it is
				// listed.
				target.SetLeaderCharacter(characterManager.GetLeaderCharacter());
				target.SetPartnerCharacter(characterManager.GetPartner());
				mc.setActionEvent(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForFishing(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];
				
				// すでに管理済み
				if (mc.selectedFishing == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				// Returns true when the list is full, which ends the scan in checkAddCharacter, as
				// the character, harvest, mining and gimmick checks also do.
				if (isFull()){
					return true;
				}
				
				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.setFishing(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForMining(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];
				
				// すでに管理済み
				if (mc.selectedMining == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				if (isFull()){
					return true;
				}
				
				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.SetMining(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		private bool checkAddCharacterForActionGimmick(MapActionPoint target, UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE targetType, ref Vector3 playerPos)
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];
				
				// すでに管理済み
				if (mc.selectedActionGimmick == target) {
					return false;
				}
			}
			float distance = (target.GetPosition() - playerPos).sqrMagnitude;
			if (distance < (ADDDISTANCE * ADDDISTANCE))
			{
				if (isFull()){
					return true;
				}
				
				UIFieldTargetMenu.UIManagedCharacter mc = new UIFieldTargetMenu.UIManagedCharacter();
				mc.SetActionGimmick(target, targetType);
				return !addManagedCharacter(mc);
			}
			return false;
		}

		/// <summary>
		/// Compares against the array length (100 slots) rather than the constant directly.
		/// </summary>
		private bool isFull()
		{
			return managedCharacterList.Length <= managedCharacterCount;
		}

		/// <summary>
		/// Writes the measuring point and returns true only when there is a leader. For example, a
		/// leader at the origin facing +z gives (0, 0, 1).
		/// </summary>
		private bool getPlayerPos(ref Vector3 ret)
		{
			Character character = field.GetLeaderCharacter ();
			if (character == null) {
				return false;
			}
			
			ret = character.Position;
			ret = ret + (character.GetTransformForward() * CENTER_OFFSET_FOWARD);
			return true;
		}

		/// <summary>
		/// Empties the list, forgets any pending touch and hides the widgets at once, deleting the
		/// menu commands so updateNormal rebuilds them on the next frame.
		/// </summary>
		public void refresh()
		{
			for (int i = 0; i < managedCharacterCount; ++i) {
				managedCharacterList[i] = null;
			}

			managedCharacterCount = 0;
			clickEventStartNpc = -1;

			uiImageTarget.setSuspendImmediately();
			uiTextTarget.setSuspendImmediately();
			uiMenu.deleteAllCommand();
			uiMenu.setSuspendImmediately();
		}

		/// <summary>
		/// Does nothing while this UI is suspended or not in normal mode, or when there is no
		/// leader. The removal pass runs before the add pass, so a freed slot can be refilled in
		/// the same call.
		/// </summary>
		public void checkAddAndRemoveCharacter()
		{
			if (getSuspendFlag()) {
				return;
			}

			if (mode != MODE.NORMAL) {
				return;
			}

			Vector3 playerPos = Vector3.zero;
			if (getPlayerPos(ref playerPos))
			{
				for (int i = 0; i < managedCharacterCount; ++i)
				{
					UIFieldTargetMenu.UIManagedCharacter mc = managedCharacterList[i];
					bool tardetExist = mc.hasTarget();

					if (tardetExist)
					{
						float distance = (mc.getPosition() - playerPos).sqrMagnitude;
						float removeDistance = REMOVEDISTANCE;
						// Enemy characters use the 8.5 remove radius; every action point and other
						// character uses 2.5.
						if (mc.characterType == UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.CHARACTER && mc.selectedCharacter.IsEnemy) {
							removeDistance = REMOVEDISTANCE_BY_ENEMY;
						}
						if (distance < (removeDistance * removeDistance))
						{
							tardetExist = true;
						}
						else
						{
							tardetExist = false;
						}
					}
					
					if (!tardetExist)
					{
						// A pending touch on the entry being removed is cancelled so it does not
						// point at whatever shifts into that slot.
						if (clickEventStartNpc == i) {
							clickEventStartNpc = -1;
						}

						removeManagedCharacterByIndex(i);
						// Steps back because removal moved the next entry into slot i, and it must
						// still be checked.
						i--;
					}
				}

				// 多すぎたら何もしない
				checkAddCharacter(ref playerPos);
			}
		}

		protected override void createObjects()
		{
			addOptionalUIAndInstantiate (uiImageTarget);
			addOptionalUIAndInstantiate (uiTextTarget);
			addOptionalUIAndInstantiate (uiMenu);
			locateObjects ();
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
		}

		public override void CalledChangedScreenSize () {
			locateObjects ();
		}

		/// <summary>
		/// Anchors the frame to the screen's left edge at an offset of 516 from its bottom Y. The
		/// label and menu are placed relative to the same point, and CalledChangedScreenSize runs
		/// this again when the screen size changes.
		/// </summary>
		private void locateObjects()
		{
			int x = UIGlobal.uiScreen.getLeftX ();
			int y = UIGlobal.uiScreen.getBottomY () - 516;

			uiImageTarget.setPosition (x + uiImageTarget.getWidth () / 2, y);
			uiTextTarget.setPosition (x + 26, y - 10);
			uiMenu.setPosition (x + 24 + uiMenu.getWidth () / 2, y + 23);
		}

		/// <summary>
		/// Each time this UI is built or resumed, it starts with an empty list and hidden widgets.
		/// </summary>
		protected override void afterInstantiateOrResume(bool instantiate)
		{
			base.afterInstantiateOrResume (instantiate);

			refresh();

			targetMenuStep = TARGETMENU_STEP.BEFORE_SHOW_TARGETLIST;
		}

		protected override void updateNormal()
		{
			// Takes the pending touch and clears it, so the touch is handled only once; a menu
			// press below can replace it for this frame.
			int startNpc = clickEventStartNpc;
			clickEventStartNpc = -1;

			switch (targetMenuStep) {
			case TARGETMENU_STEP.BEFORE_SHOW_TARGETLIST:
				if (uiMenu.getSuspendFlag()) {
					// Runs only while the menu is hidden and has no commands. It shows the widgets
					// and adds one command, for the first listed target that can be interacted
					// with, and then stops. If there is none, the menu stays hidden.
					if (uiMenu.getCommandMax() == 0) {
						if (managedCharacterCount > 0) {
							for (int i = 0; i < managedCharacterCount; ++i) {
								UIManagedCharacter mc = managedCharacterList[i];
								if (mc.hasTarget() == true && mc.visibleTargetName()) {
									uiMenu.resume();
									uiImageTarget.resume();
									uiTextTarget.resume();
									uiMenu.addCommand(mc.getDisplayName());
                                    if (tutorialContext != null)
                                    {
                                        tutorialContext.AttachGuide(uiMenu.getLastAddedButton());
                                    }
                                    break;
								}
							}
						}
					}
				} else {
					// An empty list hides everything and removes the tutorial guide; the next
					// frame can then rebuild the menu through the branch above.
					if (managedCharacterCount < 1)
					{
						uiImageTarget.setSuspend();
						uiTextTarget.setSuspend();
						uiMenu.deleteAllCommand();
						uiMenu.setSuspend();
                        if (tutorialContext != null)
                        {
                            tutorialContext.DetachGuide();
                        }
                    }
					else
					{
                        if (tutorialContext != null)
                        {
                            tutorialContext.AttachGuide(uiMenu.getLastAddedButton());
                        }

                        // A pressed button acts on the nearest target rather than on a stored
                        // index, which matches the label checkMostNearChara keeps on button 0.
                        if (uiMenu.getResult () != -1) {
							int index = checkMostNearChara ();
							if (index != -1) {
								startNpc = index;
							}
						}
					}
				}
				break;
			}

			// キャラにタッチした
			if (startNpc != -1) {
				SoundManager.PlaySE (SoundDefinition.SE.SELECT_OK);
				startCharacterEventByIndex (startNpc);
			}
			// リストタッチ直後にDeleteを呼ぶと例外になる
			if (checkMostNearChara () == -1 && uiMenu.getSuspendFlag() == false) {
				uiImageTarget.setSuspend ();
				uiTextTarget.setSuspend ();
				uiMenu.deleteAllCommand ();
				uiMenu.setSuspend ();
			}
		}

		/// <summary>
		/// Checks the entry again because the target may have been destroyed or disabled since the
		/// touch or press.
		/// </summary>
		private void startCharacterEventByIndex(int index) {
			UIManagedCharacter mc = managedCharacterList[index];
			if (mc != null && mc.hasTarget() && mc.visibleTargetName()) {
				startCharacterEvent (mc);
			}
		}

		/// <summary>
		/// Ignored while field UI control is disabled. The leader's busy state only blocks action
		/// events, fishing and mining.
		/// </summary>
		private void startCharacterEvent(UIManagedCharacter managedCharacter) {
			if (!field.IsUIFieldControlEnabled()) {
				return;
			}

			Character character = field.GetLeaderCharacter ();
			bool leaderBussy = character.IsBusy ();
			switch (managedCharacter.characterType) {
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.CHARACTER:
				Character clickedCharacter = managedCharacter.selectedCharacter;
				if (clickedCharacter.IsEnemy)
				{
					Character partner = field.fieldContext.characterManager.GetPartner();
					if (partner != null)
					{
						// Passes the enemy's level minus the leader's base level to the partner
						// action. For example, a level 12 enemy against a base level 10 leader
						// passes 2. Nothing happens if there is no partner.
						int userLevel = GlobalData.saveData.GetCharacterStatus(GlobalData.saveData.GetLeader().id).growth.baseLevel;
						field.partnerAction.Action(PartnerActionTrigger.TargetEnemy, false, clickedCharacter.level - userLevel, 0, 0, false);
                    }
                }
                else if(clickedCharacter.IsFollowingCharacter || clickedCharacter.IsUser || tutorialContext != null)
                {
					field.sceneDirector.TransitionTargetOPCMenuMode (clickedCharacter.NetworkId, clickedCharacter.GetDisplayName (), clickedCharacter.level);
				} else if (clickedCharacter.IsNonPlayer || clickedCharacter.IsGimmick) {
					// A character with a message waits until the message is ready. Actor mode
					// starts only when the quest manager does not take the talk event and the
					// character can activate; a handled quest talk therefore blocks actor mode.
					bool msgReady;
					if (clickedCharacter.HasMessage()) {
						msgReady = clickedCharacter.IsMessageReady();
					} else {
						msgReady = true;
					}
					if (msgReady == true && !questManager.CallTalkEvent (clickedCharacter.NetworkId) && clickedCharacter.CanActivate ()) {
						field.TransitionActorMode (clickedCharacter);
					}
				} else if (clickedCharacter.CanActivate()) {
					field.TransitionActorMode (clickedCharacter);
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.HARVEST:
				MapActionPoint harvestPoint = managedCharacter.selectedHarvest;
				if (harvestPoint.CanActivate ()) {
					harvestPoint.OnActivate ();
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASURE:
				MapActionPoint treasurePoint = managedCharacter.selectedTreasure;
				if (treasurePoint.CanActivate ()) {
					treasurePoint.OnActivate ();
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.TREASUREHUNT:
				MapActionPoint treasureHuntPoint = managedCharacter.selectedTreasureHunt;
				if (treasureHuntPoint.CanActivate ()) {
					treasureHuntPoint.OnActivate ();
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.DROPCHEST:
				MapActionPoint chestPoint = managedCharacter.selectedDropChest;
				if (chestPoint.CanActivate ()) {
					chestPoint.OnActivate ();
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_EVENT:
				// 仮で一人でしかイベントを行なないように
				if (leaderBussy) {
					break;
				}
				MapActionPoint actionEventPoint = managedCharacter.selectedActionEvent;
				if (actionEventPoint.CanActivate ()) {
					actionEventPoint.OnActivate ();
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.FISHING:
				if (leaderBussy) {
					break;
				}
				MapActionPoint fishing = managedCharacter.selectedFishing;
				if (fishing.CanActivate ()) {
					fishing.OnActivate ();
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.MINING:
				if (leaderBussy) {
					break;
				}
				MapActionPoint mining = managedCharacter.selectedMining;
				if (mining.CanActivate ()) {
					mining.OnActivate ();
				}
				break;
			case UIFieldTargetMenu.UIManagedCharacter.TARGET_TYPE.ACTION_GIMMICK:
				MapActionPoint actionGimmickPoint = managedCharacter.selectedActionGimmick;
				if (actionGimmickPoint.CanActivate ()) {
					actionGimmickPoint.OnActivate ();
				}
				break;
			}
		}

		/// <summary>
		/// Shows the three widgets when the menu has commands and hides them when it has none.
		/// </summary>
		private void checkTargetCountAndResumeOrSuspend()
		{
			if (uiMenu.getCommandMax() == 0)
			{
				uiImageTarget.setSuspend();
				uiTextTarget.setSuspend();
				uiMenu.setSuspend();
			}
			else
			{
				uiImageTarget.resume();
				uiTextTarget.resume();
				uiMenu.resume();
			}
		}

		/// <summary>
		/// Tests the screen point against a quad around each listed target that can be interacted
		/// with. It records the first hit in list order, not the closest to the camera, and returns
		/// true so the caller knows the touch was used. The event itself starts in the next
		/// updateNormal.
		/// </summary>
		public bool OnPointerClick(Vector2 position, Camera pressEventCamera)
		{
			if (managedCharacterCount > 0)
			{
				Vector3 cameraPosition = CameraManager.CameraPos;
				Ray r = CameraManager.Camera.ScreenPointToRay (position);
				Vector3 p = r.origin;
				Vector3 rayDirection = r.direction;

				for (int i = 0; i < managedCharacterCount; ++i)
				{
					UIManagedCharacter mc = managedCharacterList[i];
					if (mc.hasTarget() == true && mc.visibleTargetName()) {
						Vector3 targetPosition = mc.getTouchPosition ();

						for (int j = 0; j < CharacterTouchArea.characterTouchAreaOffset.Length; j++) {
							// Rotates each corner offset so the quad faces along the direction
							// from the camera to the target, then moves it onto the touch
							// position, so the touch area looks the same from any viewing angle.
							touchAreas [j] = Quaternion.LookRotation (targetPosition - cameraPosition) * CharacterTouchArea.characterTouchAreaOffset[j] + targetPosition;
						}

						float t, u, v;
						// The quad is tested as two triangles, corners 0-1-2 and 2-3-0; only the
						// hit result is used, and the out values are ignored.
						if (CollisionHelper.IntersectRayTriangle(ref p, ref rayDirection, ref touchAreas[0], ref touchAreas[1], ref touchAreas[2], out t, out u, out v) ||
							CollisionHelper.IntersectRayTriangle(ref p, ref rayDirection, ref touchAreas[2], ref touchAreas[3], ref touchAreas[0], out t, out u, out v)) {
							clickEventStartNpc = i;
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
