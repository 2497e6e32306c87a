using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace UnifiedTools
{
    public static partial class WindowHelper
    {
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Restores the process's main window and brings it to the front; false when it has none.
        /// </summary>
        public static bool ForceAppForeground(Process process)
        {
            IntPtr handle = process?.MainWindowHandle ?? IntPtr.Zero;
            if (handle == IntPtr.Zero)
                return false;
            ShowWindow(handle, SW_RESTORE);
            return SetForegroundWindow(handle);
        }
    }
}
