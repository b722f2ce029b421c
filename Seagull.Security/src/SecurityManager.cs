using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Principal;

namespace Seagull.Security
{
    /// <summary>
    /// Answers at run time whether the current user may do an action, by the access control
    /// settings. The settings are loaded again whenever the local settings file changes.
    /// </summary>
    public class SecurityManager
    {
        private const string WorldSid = "S-1-1-0";

        private SecurityXmlDoc _xmlDoc;
        private DateTime _lastWriteTime;
        private IntPtr _parentWindow = IntPtr.Zero;
        private bool _interactiveSession;

        /// <summary>
        /// Makes sure the local settings file exists, then loads the settings.
        /// </summary>
        public SecurityManager()
        {
            StorageManager.VerifyCacheFile();
            LoadSettings();
        }

        #region Static helpers

        /// <summary>
        /// The bit of the permission within its application's mask.
        /// </summary>
        public static uint GetPermissionBit(SecurityPermission permission)
        {
            return 1u << ((int)permission & 0xFF);
        }

        /// <summary>
        /// The application the permission belongs to.
        /// </summary>
        public static SecurityApplication GetSecurityApplication(SecurityPermission permission)
        {
            return (SecurityApplication)((int)permission >> 8);
        }

        #endregion

        #region Permission checks

        /// <summary>
        /// True when security is disabled. Otherwise true when an entry that applies to the user
        /// allows the permission and no entry that applies denies it. The check is logged when
        /// logging is set for the permission.
        /// </summary>
        public bool HasPermission(SecurityPermission permission)
        {
            LoadSettings();
            if (!_xmlDoc.Security.SecurityEnabled)
            {
                return true;
            }

            SecurityApplication application = GetSecurityApplication(permission);
            uint bit = GetPermissionBit(permission);
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            bool allowed = false;
            bool denied = false;

            foreach (UserRightElement user in _xmlDoc.UserRights.Values)
            {
                if (AppliesTo(user, identity, principal))
                {
                    ApplicationRightElement rights = user.Application[application];
                    allowed |= (rights.Allow & bit) != 0;
                    denied |= (rights.Deny & bit) != 0;
                }
            }

            bool result = allowed && !denied;
            if ((_xmlDoc.Logging[application].Actions & bit) != 0)
            {
                SystemDatabase.LogSecurityEvent(permission, identity.Name, false, false, null, false, result);
            }
            return result;
        }

        /// <summary>
        /// The permissions of the list that HasPermission allows.
        /// </summary>
        public IEnumerable<SecurityPermission> HasPermissions(IEnumerable<SecurityPermission> permissions)
        {
            List<SecurityPermission> allowed = new List<SecurityPermission>();
            foreach (SecurityPermission permission in permissions)
            {
                if (HasPermission(permission))
                {
                    allowed.Add(permission);
                }
            }
            return allowed;
        }

        #endregion

        #region Settings

        public bool AllowLoginOverride
        {
            get
            {
                LoadSettings();
                return _xmlDoc.SecurityOptions.AllowLoginOverride;
            }
        }

        public bool EncryptLabelFormats
        {
            get
            {
                LoadSettings();
                return _xmlDoc.EncryptionKeys.EncryptLabelFormats;
            }
        }

        public ReadOnlyCollection<EncryptionKey> FormatEncryptionKeys
        {
            get
            {
                LoadSettings();
                return _xmlDoc.EncryptionKeys.Keys.AsReadOnly();
            }
        }

        /// <summary>
        /// The key new label formats are encrypted with; null when there is none.
        /// </summary>
        public EncryptionKey ActiveFormatEncryptionKey
        {
            get
            {
                LoadSettings();
                return _xmlDoc.EncryptionKeys.ActiveKey;
            }
        }

        #endregion

        #region Session

        public IntPtr ParentWindow
        {
            get { return _parentWindow; }
            set { _parentWindow = value; }
        }

        public bool InteractiveSession
        {
            get { return _interactiveSession; }
            set { _interactiveSession = value; }
        }

        /// <summary>
        /// Impersonates the protected account. Pair each call with Revert.
        /// </summary>
        public void AllowImpersonation()
        {
            SecurityBase.ImpersonateUser(ProtectedUserAccount.Name, ProtectedUserAccount.GUID, Environment.MachineName);
        }

        public void Revert()
        {
            SecurityBase.Revert();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads the settings when none are loaded yet or the local file was written since.
        /// </summary>
        private void LoadSettings()
        {
            DateTime writeTime = StorageManager.LastWriteTime;
            if (_xmlDoc == null || writeTime != _lastWriteTime)
            {
                _xmlDoc = StorageManager.GetSecurityXmlDocument();
                _lastWriteTime = writeTime;
            }
        }

        /// <summary>
        /// An entry applies to Everyone, to the account it names, or to the members of the group
        /// it names.
        /// </summary>
        private static bool AppliesTo(UserRightElement user, WindowsIdentity identity, WindowsPrincipal principal)
        {
            if (user.SID == WorldSid)
            {
                return true;
            }
            string fullName = string.IsNullOrEmpty(user.Domain) ? user.Name : user.Domain + "\\" + user.Name;
            if (user.AccountType != SecurityAccountType.Group)
            {
                return string.Equals(fullName, identity.Name, StringComparison.OrdinalIgnoreCase);
            }
            try
            {
                return principal.IsInRole(fullName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
