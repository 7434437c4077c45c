/*
 * Declares one sign-in result handler that takes a success bool.
 */
namespace Briletro
{
	public interface ISocialServiceListener
	{
		void OnSignIn(bool success);
	}
}
