// Engine members that the util branch needs before the engine stand-in has them.
namespace UnityEngine
{
	/// <summary>A physics ray hit (DebugTool.DrawHitTriangle takes one).</summary>
	public partial struct RaycastHit
	{
	}
}

namespace UnityEngine.Events
{
	/// <summary>Holds the UnityEngine.Events namespace that Cryptor.cs, Xxtea.cs and AsyncServiceES3.cs import.</summary>
	public partial class UnityEvent
	{
	}
}
