/*
 * Connects the Android Xigncode client through Unity's Java bridge. Initialize fetches the current
 * activity and the client singleton, starts the client, and registers a proxy that routes its hack
 * reports back into this object. The Java object is kept until Terminate cleans it up and disposes
 * it. The pause, cookie and user-info calls forward to that object, so Initialize must have run
 * first.
 */
using UnityEngine;

namespace Briletro
{
    public class Xigncode
    {
        private AndroidJavaObject _xigncode;
        private bool _detected;

        public Xigncode()
        {
        }

        public void Initialize()
        {
            // The using blocks release the temporary references to the player class, the activity
            // and the client class; only the client instance is kept.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaClass jc2 = new AndroidJavaClass("com.wellbia.xigncode.XigncodeClient"))
                    {
                        _xigncode = jc2.CallStatic<AndroidJavaObject>("getInstance");
                        // A non-zero return is handled like a detection report, with the info
                        // "InitFail".
                        int code = _xigncode.Call<int>("initialize", activity, "YOUR_XIGNCODE_LICENSE_KEY", string.Empty, new XigncodeCallback(this));
                        if (code != 0)
                        {
                            OnHackDetected(code, "InitFail");
                        }
                    }
                }
            }
        }

        public void Terminate()
        {
            if (_xigncode != null)
            {
                _xigncode.Call("cleanup");
                _xigncode.Dispose();
                _xigncode = null;
            }
        }

        public void Update()
        {
            if (_detected)
            {
                // The flag is cleared at the next Update after it is set.
                _detected = false;
            }
        }

        public void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                _xigncode.Call("onPause");
            }
            else
            {
                _xigncode.Call("onResume");
            }
        }

        public string GetCookie()
        {
            return _xigncode.Call<string>("getCookie");
        }

        public string GetCookie2(string seed)
        {
            // The seed is passed through unchanged to the client's getCookie2.
            return _xigncode.Call<string>("getCookie2", seed);
        }

        public void SetUserInfo(string info)
        {
            _xigncode.Call("setUserInfo", info);
        }

        private void OnHackDetected(int code, string info)
        {
            // Code and info are not stored; only the flag records that a report arrived.
            _detected = true;
        }

        private class XigncodeCallback : AndroidJavaProxy
        {
            private Xigncode _context;

            /// <summary>
            /// The Java interface name must match the client's callback type exactly for the proxy
            /// to receive calls.
            /// </summary>
            public XigncodeCallback(Xigncode context) : base("com.wellbia.xigncode.XigncodeClientSystem$Callback")
            {
                _context = context;
            }

            /// <summary>
            /// The Java side calls this through the proxy, and it forwards to the outer object's
            /// private handler.
            /// </summary>
            public void OnHackDetected(int code, string info)
            {
                _context.OnHackDetected(code, info);
            }

            public void OnLog(string msg)
            {
            }

            public int SendPacket(byte[] buffer)
            {
                // Returns 0 without sending anything; OnLog likewise ignores its messages.
                return 0;
            }
        }
    }
}
