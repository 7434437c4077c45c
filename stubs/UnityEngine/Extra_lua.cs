// Engine members that the lua branch needs before the engine stand-in has them.
namespace UnityEngine.Events
{
	public partial class UnityEvent
	{
	}
}
