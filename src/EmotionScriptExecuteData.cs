namespace Briletro
{
	/// <summary>
	/// One line of an emotion script: its kind and its arguments, kept as the texts of the master
	/// (EmotionScriptData.FromStack reads them as numbers or names by index).
	/// </summary>
	public class EmotionScriptExecuteData
	{
		public EmotionScriptExecuteType executeType;
		public string[] stack = new string[0];
	}
}
