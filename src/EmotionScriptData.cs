using System.Globalization;

namespace Briletro
{
	/// <summary>
	/// エモーションスクリプトの1件: the lines run when an emotion (or an action event) starts.
	/// FromStack reads a line's argument by index; a missing or unreadable one reads as 0 (or an
	/// empty name).
	/// </summary>
	public class EmotionScriptData : IdData
	{
		public EmotionScriptExecuteData[] executeDatas = new EmotionScriptExecuteData[0];

		private static string Get(EmotionScriptExecuteData data, int index)
		{
			return index >= 0 && index < data.stack.Length ? data.stack[index] : null;
		}

		public static void FromStack(EmotionScriptExecuteData data, out int value, int index)
		{
			if (!int.TryParse(Get(data, index), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				value = 0;
			}
		}

		public static void FromStack(EmotionScriptExecuteData data, out float value, int index)
		{
			if (!float.TryParse(Get(data, index), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				value = 0f;
			}
		}

		public static void FromStack(EmotionScriptExecuteData data, out string value, int index)
		{
			value = Get(data, index) ?? string.Empty;
		}
	}
}
