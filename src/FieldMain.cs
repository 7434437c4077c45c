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
	}
}
