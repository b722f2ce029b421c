/*
 * Plain data holder for one local user or group; every string defaults to empty rather than null.
 */
namespace Seagull.Security
{
    internal class UserAccount
    {
        string _displayName = string.Empty;
        string _logonName = string.Empty;
        string _sid = string.Empty;
        string _caption = string.Empty;
        string _domain = string.Empty;
        /// <summary>
        /// Unset, it holds the enum's default value.
        /// </summary>
        SecurityAccountType _type;
        #region Public Methods

        /// <summary>
        /// Backed by _displayName; LocalAccountManager.CreateUserAccount fills it from the WMI Name
        /// and leaves LogonName empty.
        /// </summary>
        public string Name
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string LogonName
        {
            get { return _logonName; }
            set { _logonName = value; }
        }

        public string SID
        {
            get { return _sid; }
            set { _sid = value; }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public SecurityAccountType AccountType
        {
            get { return _type; }
            set { _type = value; }
        }
        #endregion
    }
}
