using System;

namespace Briletro
{
	/// <summary>
	/// What the field scene shares with the screens it hosts: the outgoing requests (sendBuffer),
	/// the connecting icon, the message tables, the characters and the server's clock.
	/// </summary>
	public class FieldContext
	{
		public NetworkCommandBuffer sendBuffer;

		public LegacyUIConnectingIcon connectingIcon;

		public FieldMessageResource messageResource;

		public CharacterManager characterManager;

		/// <summary>
		/// The quests' requests and talks (made by FieldMain.Start on the field's sendBuffer).
		/// </summary>
		public QuestManager questManager;

		/// <summary>
		/// The chat and system log of the field; screens add their notices to it.
		/// </summary>
		public UILogWindowController uiLogWindowController = new UILogWindowController();

		public Sound3dListener soundListener;

		/// <summary>
		/// The server's present time, kept by the field from the server's clock.
		/// </summary>
		public DateTime serverDateTime;

		/// <summary>
		/// Set while a screen leaves the app (web view, purchase) so a lost connection is not
		/// taken as a network error; the screen clears it on return.
		/// </summary>
		public bool networkErrorCheckDisabled;

		/// <summary>
		/// The time of day on the field in hours, 0 to under 24: the integer part is the hour and
		/// the fraction the part of the hour, for example 13:30 gives 13.5.
		/// </summary>
		public float GetCurrentDayNightTime()
		{
			return (float)serverDateTime.TimeOfDay.TotalHours;
		}

		/// <summary>
		/// The field's triggers (world helper).
		/// </summary>
		public TriggerManager triggerManager = new TriggerManager();

		/// <summary>
		/// The field's own UI: side panel, shop banner, harvest icon (built by FieldMain.Start).
		/// </summary>
		public UIField uiField;

		/// <summary>
		/// Whether the player is in a group battle.
		/// </summary>
		public GroupBattleInfo groupBattleInfo = new GroupBattleInfo();
	

		//--- social: what the screenshot screen reads ---

		private LegacyUICanvasAutorotation _canvasOrientation;

		/// <summary>
		/// Tells the screens when the device turns; made on first use.
		/// </summary>
		public LegacyUICanvasAutorotation canvasOrientation
		{
			get
			{
				if (_canvasOrientation == null)
				{
					_canvasOrientation = new UnityEngine.GameObject("CanvasAutorotation").AddComponent<LegacyUICanvasAutorotation>();
				}
				return _canvasOrientation;
			}
		}

		/// <summary>
		/// The object tables of the present map (world helper).
		/// </summary>
		public MapObjectResource mapObjectResource = new MapObjectResource();
	

		/// <summary>
		/// The action points of the present map (harvest, treasure, chest, fishing, mining, events).
		/// </summary>
		public MapActionPointManager actionPointManager = new MapActionPointManager();

		/// <summary>
		/// The mission progress that the screens count.
		/// </summary>
		public MissionManager missionManager = new MissionManager();

		//--- status: what the status menu reads ---

		/// <summary>
		/// The model loader the menus' character previews share (LegacyUICharacterLoadAndGesture).
		/// </summary>
		public CharacterLoader characterLoader = new CharacterLoader();

		/// <summary>
		/// The sign-in of the logged-in player (the equipment requests carry its token); null until
		/// the title hands it over.
		/// </summary>
		public Authenticate authenticate;
	

		//--- social: treasure hunt ---

		/// <summary>
		/// The treasure hunt under way (its map), cleared when the treasure is taken.
		/// </summary>
		public TreasureHuntInfo treasureHuntInfo = new TreasureHuntInfo();

		/// <summary>
		/// The player house: visits and editing of rooms.
		/// </summary>
		public HousingManager housingManager = new HousingManager();
	}
}
