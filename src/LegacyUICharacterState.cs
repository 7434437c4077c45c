/*
 * Character loading stages numbered 0–3, from None through two waits to Ready.
 */
namespace Briletro
{
	public enum LegacyUICharacterState
	{
		None = 0,
		WaitLoadCharacterRequest = 1,
		WaitLoadModelRequest = 2,
		Ready = 3
	}
}
