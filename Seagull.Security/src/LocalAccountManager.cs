using System;
using System.Collections.Generic;
using System.Management;

namespace Seagull.Security
{
    /// <summary>
    /// Encapsulates obtaining information about local user and group accounts.
    /// </summary>
    internal class LocalAccountManager
    {
        #region Constants

        internal const string Win32_Account = "Win32_Account";
        internal const string Win32_Group = "Win32_Group";
        internal const string Win32_UserAccount = "Win32_UserAccount";
        /// <summary>
        /// WQL filter fragments, whose values go through EscapeWqlValue before being quoted.
        /// Example: for host PC1 and name adm, Find builds Domain='PC1' AND Name LIKE 'adm%'.
        /// </summary>
        private const string DomainCondition = "Domain='{0}'";
        private const string NameCondition = " AND Name='{0}'";
        private const string NamePatternCondition = " AND Name LIKE '{0}%'";

        #endregion

        #region public Methods

        /// <summary>
        /// Get a local account using the specified User name.
        /// </summary>
        /// <param name="name">User name.</param>
        /// <returns>A new UserAccount object.</returns>
        internal static UserAccount GetLocalAccount(string name)
        {
            // Returns null unless exactly one Win32_Account on this host matches, and also on any
            // WMI error. With a null or empty name the query covers every local account, so a
            // result comes back only if there is just one.
            UserAccount userAccount = null;
            string condition = string.Format(DomainCondition, EscapeWqlValue(Environment.MachineName));

            if (!string.IsNullOrEmpty(name))
            {
                condition += string.Format(NameCondition, EscapeWqlValue(name));
            }
            SelectQuery sq = new SelectQuery(Win32_Account, condition);
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher(sq);
                ManagementObjectCollection moc = mos.Get();
                if (moc.Count == 1)
                {
                    // only one result allowed.
                    foreach (ManagementObject mObject in moc)
                    {
                        // A match of any Win32_Account class other than a group or user makes
                        // CreateUserAccount throw. The catch below turns that into a null result.
                        userAccount = CreateUserAccount(mObject);
                        break;
                    }
                }
                moc.Dispose();
                mos.Dispose();
            }
            catch (Exception)
            {
            }
            return userAccount;
        }

        /// <summary>
        /// Searches local groups and users for accounts matching the specified name.
        /// </summary>
        /// <param name="name">Partial account name; includes all accounts if null</param>
        /// <returns>List of matching accounts.</returns>
        public static List<UserAccount> Find(string name)
        {
            // Results come in this order: built-in accounts, then local groups, then local users.
            // Duplicates across the lists are not removed.
            List<UserAccount> accounts = new List<UserAccount>();
            // get built in users
            accounts.AddRange(BuiltInAccountManager.Find(name));
            // get local groups
            accounts.AddRange(Find(name, Win32_Group));
            // get local users
            accounts.AddRange(Find(name, Win32_UserAccount));
            return accounts;
        }

        private static List<UserAccount> Find(string name, string className)
        {
            List<UserAccount> accounts = new List<UserAccount>();
            bool isWin2K = false;
            OperatingSystem os = System.Environment.OSVersion;
            // This test matches NT 5.0 only. Other versions filter by name inside the WQL query.
            if (os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor == 0)
            {
                isWin2K = true;
            }
            // filter query by local computer
            string condition = string.Format(DomainCondition, EscapeWqlValue(Environment.MachineName));
            // A null or empty name returns every local account of the class.
            if (!string.IsNullOrEmpty(name) && !isWin2K)
            {
                // filter by name
                condition += string.Format(NamePatternCondition, EscapeWqlValue(name));
            }
            try
            {
                SelectQuery sq = new SelectQuery(className, condition);
                ManagementObjectSearcher mos = new ManagementObjectSearcher(sq);
                string caption;
                ManagementObjectCollection moc = mos.Get();
                foreach (ManagementObject mObject in moc)
                {
                    if (isWin2K)
                    {
                        // WMI doesn't support query conditions using wild cards in Windows 2000 
                        caption = mObject["Name"] as string;
                        // Case-insensitive prefix match, doing in code what LIKE 'name%' does in
                        // the query.
                        if (string.IsNullOrEmpty(name) || (!string.IsNullOrEmpty(caption) && caption.ToLower().StartsWith(name.ToLower())))
                        {
                            accounts.Add(CreateUserAccount(mObject));
                        }
                    }
                    else
                    {
                        accounts.Add(CreateUserAccount(mObject));
                    }
                }
                moc.Dispose();
                mos.Dispose();
            }
            catch (Exception ex)
            {
                // An error ends the search for this class, and accounts gathered up to that point
                // are still returned.
                Console.WriteLine(ex.ToString());
            }
            return accounts;
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Escapes a value for use inside a quoted WQL string literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeWqlValue(string value)
        {
            // Null and empty values are returned unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Backslashes are doubled before quotes are escaped, so the backslash added for a
            // quote is not doubled again. Example: O'Neil\x becomes O\'Neil\\x.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Creates a UserAccount instance from the specfied ManagementObject instance.
        /// </summary>
        /// <param name="mObject">The ManagementObject to extract information from.</param>
        /// <returns>A new UserAccount instance.</returns>
        private static UserAccount CreateUserAccount(ManagementObject mObject)
        {
            // Only Win32_Group and Win32_UserAccount instances are accepted, and anything else
            // throws ArgumentException. A missing or empty WMI property leaves the matching
            // empty-string default in place.
            UserAccount account = null;
            // get className from the class path
            string className = mObject.ClassPath.ClassName;
            if (className != Win32_Group && className != Win32_UserAccount)
            {
                throw new ArgumentException("The ManagementObject specified does not represent a Windows user or group.");
            }
            account = new UserAccount();
            // set account type from className
            account.AccountType = className == Win32_UserAccount ? SecurityAccountType.User : SecurityAccountType.Group;
            // Property Name
            // Specifies the name of an object. For user accounts, this property value specifies a user's
            // logon name.
            string name = mObject["Name"] as string;
            // Property Caption
            // Provides a short textual description (one-line string) for the object.
            string caption = mObject["Caption"] as string;
            // Property SID
            // Specifies a security identifier used to uniquely identify the account.
            string sid = mObject["SID"] as string;
            // Property Domain
            // Specifies the local computer.
            string domain = mObject["Domain"] as string;

            // Set some values
            if (!string.IsNullOrEmpty(name))
            {
                account.Name = name;
            }
            if (!string.IsNullOrEmpty(caption))
            {
                account.Caption = caption;
            }
            if (!string.IsNullOrEmpty(domain))
            {
                account.Domain = domain;
            }
            if (!string.IsNullOrEmpty(sid))
            {
                account.SID = sid;
            }
            return account;
        }

        #endregion
    }
}
