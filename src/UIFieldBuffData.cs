namespace Briletro
{
	/// <summary>
	/// One row of the field buff list (LegacyUIFieldBuffList): an active field buff and one of its
	/// ability effects (a buff with several effects gives several rows).
	/// </summary>
	public class UIFieldBuffData
	{
		public int allIndex;
		public ActiveFieldBuffData buff;
		public AbilityEffectData abilityEffect;
	}
}
