namespace Briletro
{
	/// <summary>
	/// The players of the field's own scripts and tutorials (FieldMain.sceneList).
	/// </summary>
	public class FieldSceneList
	{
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
