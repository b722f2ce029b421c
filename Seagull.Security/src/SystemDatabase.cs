using System.Text;
using Seagull.Security.Properties;
using Seagull.BtSystem;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Support;

namespace Seagull.Security
{
    /// <summary>
    /// A static helper class for accessing the access control settings data stored
    //  in the system database
    /// </summary>
    static class SystemDatabase
    {
        private const string SecuritySettingsName = "Security";
        private const string LocalHost = "localhost";
       
        /// <summary>
        /// Created on first use against localhost and then shared by all callers for the life of
        /// the process.
        /// </summary>
        private static ServerStatelessConnection _bssConnection = null;
        /// <summary>
        /// Null means not checked yet. Refresh sets it back to null.
        /// </summary>
        private static bool? _configured = null;
        
        /// <summary>
        /// True if the system database has been configured for the current user.
        /// </summary>
        public static bool Configured
        {
            get
            {
                // The lookup runs only while the flag is null, so a throw leaves it null and the
                // next read tries again.
                if (_configured == null)
                {
                    try
                    {
                        // This will cause a configured flag to be set if sucessful
                        BssConnection.GetConnectionString(ref _configured);
                    }
                    catch
                    {
                    }
                }

                // An unknown state after a failed lookup counts as not configured.
                return (_configured == true);
            }
        }

        /// <summary>
        /// True if the system settings contains security settings (per current
        /// user).
        /// </summary>
        public static bool HasSettings
        {
            get
            {
                bool hasSettings = false;

                try
                {
                    // Any failure, including a failed connection, reads as no settings.
                    hasSettings = (GetSecurityXmlBytes() != null);
                }
                catch
                {
                }

                return hasSettings;
            }
        }

        /// <summary>
        /// Gets the BtSystem "Client" level connection object
        /// </summary>
        private static ServerStatelessConnection BssConnection
        {
            get
            {
                if (_bssConnection == null)
                {
                    _bssConnection = new ServerStatelessConnection(new Peer(LocalHost));
                    _bssConnection.ConnectLocal();
                }

                return _bssConnection;
            }
        }

        /// <summary>
        /// Gets the security.xml settings (for current user) 
        /// </summary>
        /// <param name="errMsg">Error message in case of failure</param>
        /// <returns>The security.xml document (null on failure)</returns>
        public static SecurityXmlDoc GetSecurityXmlDocument(ref string errMsg)
        {
            SecurityXmlDoc xmlDoc = null;

            try
            {
                // Get from database
                byte[] bytes = GetSecurityXmlBytes();

                if (bytes != null)
                {
                    SecurityXmlDoc security = null;
                    bool loaded = false;
                    try
                    {
                        security = new SecurityXmlDoc();
                        // The bytes are UTF-16 text, matching the encoding SaveSecurityXml writes.
                        loaded = security.Load(System.Text.Encoding.Unicode.GetString(bytes));
                    }
                    catch
                    {
                        // Will be handled after try block.
                    }

                    // A false result and a thrown exception both count as bad format. On success
                    // errMsg is left as the caller passed it.
                    if (loaded)
                    {
                        xmlDoc = security;
                    }
                    else
                    {
                        errMsg = Resources.DatabaseSettingsBadFormat;
                    }
                }
                else
                {
                    errMsg = Resources.DatabaseSettingsNotFound;
                }
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
            }

            return xmlDoc;
        }

        /// <summary>
        /// Saves the xml (as the security.xml settings for the current user).
        /// </summary>
        public static void SaveSecurityXml(string xml)
        {
            ISystemData data = GetISystemData();
            // GetISystemData throws rather than returning null, so connection failures reach the
            // caller of this method.
            if (data != null)
            {
                // Encoding.Unicode (UTF-16) must match what GetSecurityXmlDocument decodes.
                byte[] bytes = System.Text.Encoding.Unicode.GetBytes(xml);
                data.SaveData(SecuritySettingsName, bytes, null);
            }
        }

        public static bool CanConnect(ref string errMsg)
        {
            bool fResult = false;

            try
            {
                ISystemData data = GetISystemData();
                // The service fills errMsg. Any exception replaces errMsg with its message and the
                // result stays false.
                fResult = data.CanConnect(ref errMsg, null);
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
            }

            return fResult;
        }

        public static void Refresh()
        {
            _configured = null;
        }

        /// <summary>
        /// Log a security event in the system database (via BtSystem.Client).
        /// </summary>
        public static void LogSecurityEvent(SecurityPermission action, string user, bool overridePrompt,
            bool signaturePrompt, string promptUser, bool promptResult, bool allowed)
        {
            // Nothing is logged unless logging is licensed. Failures are swallowed so that logging
            // never interrupts the action being logged.
            if (Licensing.IsFeatureLicensed(Licensing.SecurityFeature.Logging))
            {
                try
                {
                    ISecurityLog service = BssConnection.GetDataService<ISecurityLog>();
                    service.LogSecurityEvent((int)action, (int)SecurityManager.GetSecurityApplication(action), user, overridePrompt,
                        signaturePrompt, promptUser, promptResult, allowed, null);
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// Show the standard setup dialog for the database
        /// </summary>
        public static void RunDatabaseSetup(System.IntPtr parentHandle, string langCode)
        {
            try
            {
                SInstallManager.ShowBtSystemSetup(parentHandle, langCode);
                // Setup may change the configuration, so the cached Configured flag is cleared.
                Refresh();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// SystemData on the ServerStateless connection for current security settings
        /// file.
        /// </summary>
        private static byte[] GetSecurityXmlBytes()
        {
            byte[] bytes = null;

            ISystemData data = GetISystemData();
            if (data != null)
            {
                bytes = data.GetData(SecuritySettingsName, null);
            }
            
            return bytes;
        }

        /// <summary>
        /// Gets the interfacefor data service to BtSystem server
        /// </summary>
        private static ISystemData GetISystemData()
        {
            ISystemData data = null;

            try
            {
                data = BssConnection.GetDataService<ISystemData>();
            }
            catch
            {
            }

            if (data == null)
            {
                // A null service and a thrown lookup both become one exception carrying
                // DatabaseBssConnectFail.
                throw new System.Exception(Resources.DatabaseBssConnectFail);
            }

            return data;
        }
    }
}
