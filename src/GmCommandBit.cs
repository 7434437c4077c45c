/*
 * Bit flag values for GM commands; transparency uses bit 0x01.
 */
namespace Briletro
{
	public enum GmCommandBit {
		None = 0,
		// 透明MOB
		Transparency = 0x01,
	}
}
