using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Seagull.Security.Properties;

namespace Seagull.Security
{
    /// <summary>
    /// Impersonates an account for the current thread. Where the platform has no LogonUser (no
    /// advapi32), the caller's identity stays and the work goes on as the current user.
    /// </summary>
    internal static class SecurityBase
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [ThreadStatic]
        private static WindowsImpersonationContext _context;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password,
            int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Logs on as the account and impersonates it until Revert. A failed logon throws with
        /// ImpersonationError.
        /// </summary>
        public static void ImpersonateUser(string name, string password, string domain)
        {
            IntPtr token;
            try
            {
                if (!LogonUser(name, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token))
                {
                    throw new Exception(Resources.ImpersonationError);
                }
            }
            catch (DllNotFoundException)
            {
                return;
            }
            catch (EntryPointNotFoundException)
            {
                return;
            }
            try
            {
                _context = WindowsIdentity.Impersonate(token);
            }
            finally
            {
                CloseHandle(token);
            }
        }

        /// <summary>
        /// Ends the impersonation, if any. Calling it again does nothing.
        /// </summary>
        public static void Revert()
        {
            if (_context != null)
            {
                _context.Undo();
                _context = null;
            }
        }
    }
}
