/*
 * Declares a push and a pop handler for an over-panel.
 */
namespace Briletro
{
	public interface IOverSidePanelListener
	{
		void PushOverPanel();
		void PopOverPanel();
	}
}
