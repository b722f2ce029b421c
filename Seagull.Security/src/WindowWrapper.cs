/*
 * Wraps a raw window handle as an IWin32Window so it can serve as a WinForms owner window.
 */
using System;
using System.Windows.Forms;

namespace Seagull.Security
{
    internal class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public IntPtr Handle 
        { 
            get 
            { 
                return _hwnd; 
            }
        }

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }
    }
}
