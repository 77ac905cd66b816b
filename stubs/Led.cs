// Stand-in for OpenNETCF.WindowsCE.Notification.Led, the Windows Mobile LED and
// vibrator library, which no package registry serves. There is no vibrator here:
// each call is written to the console, so a run shows when the phone would vibrate.
using System;

namespace OpenNETCF.WindowsCE.Notification
{
    public class Led
    {
        public enum LedState
        {
            Off,
            On
        }

        public void SetLedStatus(int led, LedState estado)
        {
            Console.WriteLine("Led " + led + ": " + estado);
        }
    }
}
