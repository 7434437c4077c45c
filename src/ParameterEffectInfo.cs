namespace Briletro
{
	/// <summary>
	/// One status effect given by a skill: its kind, amount, the two groups it belongs to (by
	/// which it can be removed), how long it lasts in milliseconds, or how many uses.
	/// </summary>
	public class ParameterEffectInfo
	{
		public ParameterEffectType type;
		public int value;
		public int groupId1;
		public int groupId2;
		public int time;
		public int count;
	}
}
