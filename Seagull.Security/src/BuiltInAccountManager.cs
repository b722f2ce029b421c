using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace Seagull.Security
{
    /// <summary>
    /// Lists the built-in accounts known by well-known SIDs, under their local names.
    /// </summary>
    internal static class BuiltInAccountManager
    {
        private static readonly string[] WellKnownSids =
        {
            "S-1-1-0",      // Everyone
            "S-1-5-32-544", // Administrators
            "S-1-5-32-545", // Users
            "S-1-5-32-546", // Guests
            "S-1-5-32-547", // Power Users
            "S-1-5-11",     // Authenticated Users
            "S-1-5-4",      // Interactive
            "S-1-5-2",      // Network
            "S-1-3-0"       // Creator Owner
        };

        /// <summary>
        /// Returns the built-in accounts whose name (without domain) starts with name, ignoring
        /// case; all of them when name is null or empty. A SID that does not translate is skipped.
        /// </summary>
        public static List<UserAccount> Find(string name)
        {
            List<UserAccount> accounts = new List<UserAccount>();
            foreach (string sid in WellKnownSids)
            {
                string caption;
                try
                {
                    caption = new SecurityIdentifier(sid).Translate(typeof(NTAccount)).Value;
                }
                catch (Exception)
                {
                    continue;
                }
                int slash = caption.IndexOf('\\');
                string accountName = caption.Substring(slash + 1);
                if (!string.IsNullOrEmpty(name) && !accountName.StartsWith(name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                UserAccount account = new UserAccount();
                account.AccountType = SecurityAccountType.Group;
                account.SID = sid;
                account.Name = accountName;
                account.Caption = caption;
                if (slash > 0)
                {
                    account.Domain = caption.Substring(0, slash);
                }
                accounts.Add(account);
            }
            return accounts;
        }
    }
}
