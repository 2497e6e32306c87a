/*
 * Sends strings to another window through WM_COPYDATA. Each helper copies a string into COM task
 * memory and wraps the pointer in a COPYDATASTRUCT whose dwData carries one of the RCM_ codes. It
 * sends that synchronously to the given handle, then frees the memory. SendMessage returns only
 * after the receiver has handled the message, so the buffer is freed only once the receiver is
 * done with it.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SimMan
{
    public class RemoteControlMessages
    {
        public const int WM_USER = 0x400;

        public const int RCM_SHOWREMOTECONTROL = WM_USER + 400;
        public const int RCM_HIDEREMOTECONTROL = WM_USER + 401;
        public const int RCM_REGISTERREMOTECONTROL = WM_USER + 402;
        public const int RCM_REMOTE_TOPMOST = WM_USER + 403;
        public const int RCM_REMOTE_NOT_TOPMOST = WM_USER + 404;
        public const int RCM_KILLREMOTECONTROL = WM_USER + 405;
        public const int RCM_REMOTEBUTTONCHANGED = WM_USER + 406;
        public const int RCM_UPDATE_HSPOTNAME = WM_USER + 217;
        public const int RCM_UPDATE_EVENTNAME = WM_USER + 218;
        public const int RCM_REMOVED_HSPOTNAME = WM_USER + 219;

        public const int WM_COPYDATA = 0x4A;

        /// <summary>
        /// Field order matches the Win32 COPYDATASTRUCT: dwData is a caller-chosen tag, cbData the
        /// byte count and lpData the pointer to the data.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(
                  int hWnd,      // handle to destination window 
                  uint Msg,       // message 
                  int wParam,    // first message parameter 
                  ref COPYDATASTRUCT lParam // second message parameter 
                  );

        public static void sendRemovedButton(int handle, String hotspotname)
        {
            COPYDATASTRUCT cds;
            cds = new COPYDATASTRUCT();
            cds.dwData = (IntPtr)RCM_REMOVED_HSPOTNAME;
            // cbData is three times the character count, so a 10-character name reports 30.
            cds.cbData = 3 * hotspotname.Length;
            cds.lpData = Marshal.StringToCoTaskMemAuto(hotspotname);
            SendMessage(handle, WM_COPYDATA, 0, ref cds);
            Marshal.FreeCoTaskMem(cds.lpData);
        }

        public static void sendRemoteUpdate(int handle, String hotspotname, String eventname)
        {
            // A single cbData serves both messages, so it is sized from the longer string; names
            // of 5 and 12 characters give 3 * 12 = 36.
            int maxCharLen = eventname.Length;
            if (hotspotname.Length > maxCharLen)
            {
                maxCharLen = hotspotname.Length;
            }

            COPYDATASTRUCT cds;
            cds = new COPYDATASTRUCT();
            cds.dwData = (IntPtr)RCM_UPDATE_HSPOTNAME;
            cds.cbData = 3 * maxCharLen;
            // The hotspot name is sent first, tagged RCM_UPDATE_HSPOTNAME. The same struct is then
            // reused with a new pointer and tag for the event name.
            cds.lpData = Marshal.StringToCoTaskMemAuto(hotspotname);
            SendMessage(handle, WM_COPYDATA, 0, ref cds);
            Marshal.FreeCoTaskMem(cds.lpData);
            // lpData must be replaced after the first free, or the second send would pass freed
            // memory.
            cds.lpData = Marshal.StringToCoTaskMemAuto(eventname);
            cds.dwData = (IntPtr)RCM_UPDATE_EVENTNAME;
            SendMessage(handle, WM_COPYDATA, 0, ref cds);
            Marshal.FreeCoTaskMem(cds.lpData);
        }
    }
}
