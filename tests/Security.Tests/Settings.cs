using System.IO;
using Seagull.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Puts the local settings file in a known state; each test that stores settings calls it
    /// first.
    /// </summary>
    internal static class Settings
    {
        public static void Reset()
        {
            if (File.Exists(StorageManager.LocalFile))
            {
                File.Delete(StorageManager.LocalFile);
            }
        }

        /// <summary>
        /// A document with security on, stored locally, and one entry.
        /// </summary>
        public static SecurityXmlDoc Enabled(UserRightElement user)
        {
            SecurityXmlDoc doc = new SecurityXmlDoc();
            doc.Security.SecurityEnabled = true;
            doc.UserRights.Add(user.Name, user);
            return doc;
        }

        public static UserRightElement Entry(string name, SecurityAccountType type, string sid)
        {
            UserRightElement user = new UserRightElement();
            user.Name = name;
            user.AccountType = type;
            user.SID = sid;
            return user;
        }
    }
}
