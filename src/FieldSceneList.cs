namespace Briletro
{
	/// <summary>
	/// The players of the field's own scripts and tutorials (FieldMain.sceneList). A tutorial runs
	/// while its context is set.
	/// </summary>
	public class FieldSceneList
	{
		public FieldTutorialContext gachaTutorial;
		public FieldTutorialContext avatarTutorial;

		public bool IsGachaTutorialRun()
		{
			return gachaTutorial != null;
		}

		public bool IsAvatarTutorialRun()
		{
			return avatarTutorial != null;
		}

			// ---- script players (world helper) ----
		// ---- script players (world helper) ----

		//! NPCの会話スクリプト
		public ActorScriptPlayer actorScriptPlayer = new ActorScriptPlayer(new ScriptEventPlayer(null));

		//! ハウジングのギミックスクリプト
		public HousingScriptPlayer housingScriptPlayer = new HousingScriptPlayer(new ScriptEventPlayer(null));

		public void Update()
		{
			actorScriptPlayer.Update();
			housingScriptPlayer.Update();
		}
	}
}
