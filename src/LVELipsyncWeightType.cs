/*
 * Lip-sync weight slots A, I, U and Close at 0–3; Max, 4, counts them.
 */
namespace Briletro
{
	public enum LVELipsyncWeightType
	{
		A = 0,
		I = 1,
		U = 2,
		Close = 3,
		Max = 4
	}
}
