namespace Briletro
{
	/// <summary>
	/// What moves a character each frame: the player's input (SettingManagerInLoadingInput) or
	/// the trace of another character (CharacterTraceDecision). Update returns false when the
	/// decision has ended and the owner should drop it.
	/// </summary>
	public interface MoveDecisionBase
	{
		void Initialization();

		void Finalization();

		bool Update();
	}
}
