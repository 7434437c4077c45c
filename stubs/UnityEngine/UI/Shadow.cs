// Stand-in of the Unity engine, written from the callers in src/: the text and image effects Shadow and
// Outline. They hold their colour and distance; nothing renders.
namespace UnityEngine.UI
{
	public partial class Shadow : EventSystems.UIBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
	}

	public partial class Outline : Shadow
	{
	}
}
