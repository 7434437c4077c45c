namespace Briletro
{
	/// <summary>
	/// The VR menu's message table (FieldMessageResource.vrMenuMessage, Resources/message/vr_menu.txt):
	/// its named message ids.
	/// </summary>
	public class VRMenuMessageResource
	{
		public enum strIndex
		{
			BUTTON_TYPE = 1,
			BUTTON_TYPE_LEFT = 2,
			BUTTON_TYPE_DOWN = 3,
			BUTTON_TYPE_RIGHT = 4,
			BUTTON_TYPE_UP = 5,
		}
	}
}
