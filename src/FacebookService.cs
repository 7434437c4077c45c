/*
 * Presents the Facebook service calls with no behaviour. Every method is empty and the listener
 * passed in is not stored; login always reads false and the user id is always null.
 */
namespace Briletro
{
    public class FacebookService
    {
        public FacebookService()
        {
        }

        public void Initialize()
        {
        }

        public void Terminate()
        {
        }

        public void OnApplicationPause(bool pauseStatus)
        {
        }

        public void SetFacebookServiceListener(IFacebookServiceListener listener)
        {
        }

        public void FacebookSignIn()
        {
        }

        public void FacebookSignOut()
        {
        }

        public bool IsFacebookLoggedIn()
        {
            return false;
        }

        public string GetFacebookUserId()
        {
            return null;
        }
    }
}
