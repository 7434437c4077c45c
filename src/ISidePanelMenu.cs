/*
 * Handlers for a menu button, which gets the panel and an int tag, and for the back button, which
 * gets a close flag.
 */
namespace Briletro
{
	public interface ISidePanelMenu
	{
		void OnPointerUpMenuButton(ImproveUISidePanel panel, int tag);
		void OnPointerUpMenuBackButton(bool close);
	}
}
