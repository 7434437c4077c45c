/*
 * Wraps the SmartBeat crash reporter. Initialize starts it with screenshot and log capture, pause
 * changes are forwarded, and SetEnabled switches reporting on or off.
 */
using SmartBeat;

namespace Briletro
{
    public class CrashReportingTool
    {
        public CrashReportingTool()
        {
        }

        public void Initialize()
        {
            SmartBeat.SmartBeat.init("YOUR_SMARTBEAT_API_KEY", true);
            SmartBeat.SmartBeat.enableScreenshot();
            SmartBeat.SmartBeat.enableLog();
        }

        public void Terminate()
        {
        }

        public void OnApplicationPause(bool pauseStatus)
        {
            // Passes Unity's pause callback on to the reporter, for both pausing and resuming.
            SmartBeat.SmartBeat.onPause(pauseStatus);
        }

        public void SetEnabled(bool b)
        {
            if (b)
            {
                SmartBeat.SmartBeat.enable();
            }
            else
            {
                SmartBeat.SmartBeat.disable();
            }
        }
    }
}
