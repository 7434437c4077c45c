namespace Briletro
{
	/// <summary>
	/// キャラクターの成長: the current job and the base level and experience.
	/// </summary>
	public class CharacterGrowth
	{
		public int jobId;
		public int baseLevel;
		public int baseExp;
	}
}
