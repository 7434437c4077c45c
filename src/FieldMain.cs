namespace Briletro
{
	/// <summary>
	/// The field scene that runs after login. So far it holds what it shares with the screens it
	/// hosts (fieldContext) and answers for the player's leader character.
	/// </summary>
	public class FieldMain
	{
		public FieldContext fieldContext;

		public FieldMain(FieldContext fieldContext)
		{
			this.fieldContext = fieldContext;
		}

		/// <summary>
		/// The player's leader on the field, or null before it has entered.
		/// </summary>
		public Character GetLeaderCharacter()
		{
			return fieldContext.characterManager.GetLeaderCharacter();
		}

		/// <summary>
		/// The map change the field has been asked for, run on its next map load.
		/// </summary>
		public enum MapChangeRequest
		{
			None,
			GroupBattleEnter,
			HousingRoom,
		}
		public MapChangeRequest mapChangeRequest;
		public int mapChangeHousingCharacterId;
		public int mapChangeHousingRoomId;
		public int mapChangeHousingPortalId;

		public void MapChangeForGroupBattleEnter()
		{
			mapChangeRequest = MapChangeRequest.GroupBattleEnter;
		}

		public void MapChangeForHousingRoom(int characterId, int roomId, int portalId)
		{
			mapChangeRequest = MapChangeRequest.HousingRoom;
			mapChangeHousingCharacterId = characterId;
			mapChangeHousingRoomId = roomId;
			mapChangeHousingPortalId = portalId;
		}
	}
}
