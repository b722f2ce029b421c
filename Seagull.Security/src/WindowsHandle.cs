using System;
using System.Windows.Forms;

namespace Seagull.Security
{
    /// <summary>
    /// Lets a raw HWND be passed where Windows Forms expects an owner window.
    /// </summary>
    internal class WindowsHandle : IWin32Window
    {
        private IntPtr _hwnd;

        /// <summary>Wrapper for an HWND.</summary>
        public WindowsHandle(IntPtr handle)
        {
            _hwnd = handle;
        }

        /// <summary>Handle for the window.</summary>
        public IntPtr Handle { get { return _hwnd; } }

        /// <summary>Check if the window is valid.</summary>
        public static bool IsValidWindow(IWin32Window window)
        {
            // A null window or a zero handle counts as invalid. The handle is not checked against
            // a live window.
            return window != null && window.Handle != IntPtr.Zero;
        }
    }
}
