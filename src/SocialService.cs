/*
 * Signs the local user in through Unity's Social API. It remembers the outcome and the user id,
 * and reports to one optional listener.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Briletro
{
    public class SocialService
    {
        private ISocialServiceListener _listener;

        private string _userId;
        private bool _login;

        public SocialService()
        {
        }

        public void Initialize()
        {
        }

        public void Terminate()
        {
            _listener = null;
        }

        public void SetSocialServiceListener(ISocialServiceListener listener)
        {
            _listener = listener;
        }

        public void SignIn()
        {
            // Authentication is asynchronous; the login state and id change only when OnSignIn
            // runs.
            Social.localUser.Authenticate(OnSignIn);
        }

        public void SignOut()
        {
            // Only the local flag is cleared: no platform call is made and the stored id is kept.
            _login = false;
        }

        public string GetUserId()
        {
            return _userId;
        }

        private void OnSignIn(bool success)
        {
            _login = success;
            // The id is read even when sign-in fails, so it holds whatever Social.localUser
            // reports at that moment.
            _userId = Social.localUser.id;
            if (_listener != null)
            {
                _listener.OnSignIn(success);
            }
        }
    }
}
