// Stand-in for the Unity engine: a plain replacement with the members that src/ calls. Nothing renders.
namespace UnityEngine
{
	public class Object
	{
		public string name;
	}
	public class Component : Object {}
	public class Behaviour : Component {}
	public class MonoBehaviour : Behaviour {}
}
