/*
 * Declares two handlers: one when initialization completes, one with a sign-in success bool.
 */
namespace Briletro
{
	public interface IFacebookServiceListener
	{
		void OnFacebookInitComplete();
		void OnFacebookSignIn(bool success);
	}
}
