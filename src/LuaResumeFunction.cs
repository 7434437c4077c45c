/*
 * A poll that CoroutineScheduler runs each frame; returning true keeps the coroutine waiting.
 */
namespace Briletro
{
	public delegate bool LuaResumeFunction( );
}
