/*
 * Plain data record for one emotion, with no behaviour of its own; other code reads its fields.
 */
namespace Briletro
{
	/// <summary>
	/// エモーションの1件
	/// </summary>
	public class EmotionData : IdData
	{
		public string fileName;
		public string iconFileName;
		public int animGroupId;
		public int emotionScriptId;
		public bool lockFlag;
		public int bitNum;
		//! チャットで打つコマンド("/"で始まる)
		public string command;
	}
}
