using System;
using System.Net.Security;
using System.Net.Sockets;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Threading;
using System.Runtime.InteropServices;
using Seagull.Security.Properties;

namespace Seagull.Security
{
    /// <summary>
    /// This class manages the security settings XML document
    /// </summary>
    internal static class StorageManager
    {
        // Information about the security settings xml document
        private static string _localFile = null;

        // A Mutex used to preserve thread safety when using the file stream
        private static Mutex _xmlFile_mutex;

        /// <summary>
        /// Creates a named mutex so separate processes can share one lock on the settings files.
        /// The Everyone full-control ACL lets callers under any account, including the impersonated
        /// one, open and wait on it.
        /// </summary>
        static StorageManager()
        {
            // Create a new SecurityIdentifier object.
            SecurityIdentifier sid = new SecurityIdentifier(
                WellKnownSidType.WorldSid, null);

            // Create a MutexAccessRule to allow everyone to synchronize on the mutex.
            MutexAccessRule ACR = new MutexAccessRule(sid,
                MutexRights.FullControl, AccessControlType.Allow);

            // Create a MutexSecurity object with the rule just created.
            MutexSecurity ACL = new MutexSecurity();
            ACL.AddAccessRule(ACR);

            bool doesNotExist;

            // The mutex is not owned on creation, so every access must call WaitOne first. If the
            // name already exists, the existing mutex is opened and this ACL is not applied.
            _xmlFile_mutex = new Mutex(false, "Seagull.Security.StorageManager",
                out doesNotExist, ACL);
        }

        /// <summary>
        /// Impersonates the protected security user account
        /// </summary>
        private static void ImpersonateBTSecurityUser()
        {
            // Each call must be paired with RevertFromBTSecurityUser, including on error paths.
            SecurityBase.ImpersonateUser(
                ProtectedUserAccount.Name, 
                ProtectedUserAccount.GUID, 
                Environment.MachineName);
        }

        /// <summary>
        /// Switch back to the user that originally logged in
        /// </summary>
        private static void RevertFromBTSecurityUser()
        {
            SecurityBase.Revert();
        }

        /// <summary>
        /// The path of the local security settings XML document
        /// </summary>
        public static string LocalFile
        {
            get
            {
                // The path is built once and cached. The folder is created by Save, not here.
                if (_localFile == null)
                {
                    string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                    _localFile =
                        path +
                        @"\Seagull Security\SecuritySettings.xml";
                }
                return _localFile;
            }
        }

        /// <summary>
        /// Verify that the local settings cache exists
        /// </summary>
        internal static void VerifyCacheFile()
        {
            // With no local file, GetSecurityXmlDocument falls back to the built-in defaults, and
            // Save then writes them out, creating the folder if needed.
            if (!File.Exists(LocalFile))
            {
                // This will add a local security file using the defaults
                SecurityXmlDoc doc = GetSecurityXmlDocument();
                Save(doc);
            }
        }

        /// <summary>
        /// Reset the security settings cache file to a restricted state
        /// </summary>
        internal static void ResetCacheFilePermissions()
        {
            // The well-known SID is translated rather than using a fixed account name, so the rule
            // matches the group's name on localized systems.
            SecurityIdentifier adminsSID = new SecurityIdentifier("S-1-5-32-544");     // Builtin Administrators
            NTAccount adminsAccount = adminsSID.Translate(typeof(NTAccount)) as NTAccount;

            // The inheriting pair is applied to the folder so that files later created in it get
            // the same entries. The non-inheriting pair is applied to the file itself.
            FileSystemAccessRule supervisorAccess = new FileSystemAccessRule(
                adminsAccount.Value,
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);

            FileSystemAccessRule protectedAccess = new FileSystemAccessRule(
                ProtectedUserAccount.Name,
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);

            FileSystemAccessRule supervisorDirAccess = new FileSystemAccessRule(
                adminsAccount.Value,
                FileSystemRights.FullControl,
                InheritanceFlags.None,
                PropagationFlags.None,
                AccessControlType.Allow);

            FileSystemAccessRule protectedDirAccess = new FileSystemAccessRule(
                ProtectedUserAccount.Name,
                FileSystemRights.FullControl,
                InheritanceFlags.None,
                PropagationFlags.None,
                AccessControlType.Allow);

            // Relies on _localFile having been set by an earlier LocalFile access, and on the file
            // existing.
            FileSecurity acl = File.GetAccessControl(_localFile, AccessControlSections.Access);

            /*
             * Break all inherited ACLs, then remove inherited ACLs for everyone and add back our own user's
             */
            acl.SetAccessRuleProtection(true, false);
            
            // With protection on and preserve false, all inherited entries are dropped.
            // ResetAccessRule then replaces any explicit entries for this account with this single
            // rule.
            acl.ResetAccessRule(supervisorDirAccess);

            // The protected account name is resolved when the rule is applied. If it does not map
            // to an account here, a not-registered error is raised instead.
            try
            {
                acl.ResetAccessRule(protectedDirAccess);
            }
            catch (IdentityNotMappedException)
            {
                throw new Exception(Resources.ErrorNotRegistered);
            }
            File.SetAccessControl(_localFile, acl);

            DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(_localFile));
            DirectorySecurity dsec = di.GetAccessControl();
            dsec.SetAccessRuleProtection(true, false);

            dsec.ResetAccessRule(supervisorAccess);

            try
            {
                dsec.ResetAccessRule(protectedAccess);
            }
            catch (IdentityNotMappedException)
            {
                throw new Exception(Resources.ErrorNotRegistered);
            }
            di.SetAccessControl(dsec);
        }

        /// <summary>
        /// Gets the current settings XML document
        /// </summary>
        /// <returns>The XML document, from either a file or a database</returns>
        public static SecurityXmlDoc GetSecurityXmlDocument()
        {
            SecurityXmlDoc doc = null;
            string errMsg = null;

            // In order to access the local settings through a service
            // we must impersonate a user that can read the file
            ImpersonateBTSecurityUser();

            // Get the local settings
            if (File.Exists(LocalFile))
            {
                // GetSecurityXmlFile reports read and parse failures through errMsg instead of
                // throwing, so the revert below still runs in those cases.
                doc = GetSecurityXmlFile(LocalFile, ref errMsg);
            }

            // Revert our impersonation
            RevertFromBTSecurityUser();


            // if the local file wasn't found, use the hard-coded defaults
            if (doc == null)
                return GetSecurityXmlDefaults();

            SecurityXmlDoc xmlDoc = null;

            // Any other Method value leaves xmlDoc null and is handled like a failed fetch below.
            switch (doc.SecurityStorage.Method)
            {
                case SecurityStorageElement.MethodOption.Local:
                    xmlDoc = doc;
                    break;
                case SecurityStorageElement.MethodOption.File:
                    xmlDoc = GetSecurityXmlFile(doc.SecurityStorage.FileName, ref errMsg);

                    // Preserve the encryption keys; they are shared among the
                    // file and the local file.
                    if (xmlDoc != null)
                        xmlDoc.EncryptionKeys = doc.EncryptionKeys;
                    break;
                case SecurityStorageElement.MethodOption.Database:
                    xmlDoc = SystemDatabase.GetSecurityXmlDocument(ref errMsg);

                    // Preserve the encryption keys; they are shared among the
                    // database and the local file.
                    if (xmlDoc != null)
                        xmlDoc.EncryptionKeys = doc.EncryptionKeys;
                    break;
            }

            // If the shared copy could not be read, the local copy is used. With Deny_All, its
            // rights are first replaced by a single Everyone entry.
            if (xmlDoc == null)
            {
                if (doc.SecurityStorage.ErrorHandling == SecurityStorageElement.ErrorHandlingOption.Deny)
                {
                    doc.UserRights.Clear();

                    UserRightElement denyElement = new UserRightElement();
                    // The key in UserRights is the translated, possibly localized, name of
                    // Everyone.
                    SecurityIdentifier worldSID = new SecurityIdentifier("S-1-1-0");     // Everyone
                    NTAccount worldAccount = worldSID.Translate(typeof(NTAccount)) as NTAccount;

                    denyElement.Name = worldAccount.Value;
                    denyElement.SID = worldSID.Value;

                    foreach (SecurityApplication app in Enum.GetValues(typeof(SecurityApplication)))
                    {
                        // uint.MaxValue sets all 32 bits (0xFFFFFFFF), so every permission of
                        // every application is denied.
                        denyElement.Application[app].Deny = uint.MaxValue;
                    }
                    doc.UserRights.Add(denyElement.Name, denyElement);
                }

                xmlDoc = doc;
            }

            return xmlDoc;
        }

        /// <summary>
        /// Reads and validates a settings file under the shared mutex. Returns null on any open,
        /// parse or validation failure, with the reason in errMsg. errMsg is left unchanged on
        /// success.
        /// </summary>
        public static SecurityXmlDoc GetSecurityXmlFile(string filename, ref string errMsg)
        {
            SecurityXmlDoc doc = null;
            XmlTextReader reader = null;

            if (_xmlFile_mutex.WaitOne())
            {
                try
                {
                    using (FileStream stream = File.OpenRead(filename))
                    {
                        SecurityXmlDoc tmpDoc = null;
                        bool validDoc = false;

                        try
                        {
                            reader = new XmlTextReader(stream);
                            // With no resolver, external DTDs and entities are not fetched.
                            reader.XmlResolver = null;
                            reader.Read();

                            tmpDoc = new SecurityXmlDoc();
                            // Any exception while parsing is swallowed here. It ends up as the
                            // invalid-format message rather than the exception text.
                            validDoc = tmpDoc.Load(reader);
                        }
                        catch { }

                        if (validDoc)
                        {
                            doc = tmpDoc;
                            if (filename != LocalFile)
                            {
                                //Save the local file name for updates
                                doc.SecurityStorage.FileName = filename;
                            }
                        }
                        else
                        {
                            errMsg = string.Format(Resources.ErrorInvalidFormat, filename);
                        }
                    }
                }
                catch (Exception e)
                {
                    errMsg = e.Message;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();

                    _xmlFile_mutex.ReleaseMutex();
                }
            }
            return doc;
        }

        /// <summary>
        /// Built-in defaults: settings from the embedded resource plus one Everyone entry carrying
        /// each application's default allow bits.
        /// </summary>
        public static SecurityXmlDoc GetSecurityXmlDefaults()
        {
            SecurityXmlDoc doc = new SecurityXmlDoc();

            doc.Load(Resources.DefaultSecuritySettings);
            UserRightElement userElement = new UserRightElement();

            SecurityIdentifier worldSID = new SecurityIdentifier("S-1-1-0");     // Everyone
            NTAccount worldAccount = worldSID.Translate(typeof(NTAccount)) as NTAccount;

            userElement.Name = worldAccount.Value;
            userElement.SID = worldSID.Value;

            foreach (SecurityApplication app in Enum.GetValues(typeof(SecurityApplication)))
            {
                SetDefaultPermissions(userElement, app);
            }
            doc.UserRights.Add(userElement.Name, userElement);

            return doc;
        }

        /// <summary>
        /// The bits are combined with OR. An application not listed in the switch gets 0, meaning
        /// nothing is allowed.
        /// </summary>
        private static void SetDefaultPermissions(UserRightElement userElement, SecurityApplication application)
        {
            uint permissions = 0;

            switch (application)
            {
                case SecurityApplication.ActivationWizard:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.ActivationWizard_Run);
                    break;
                case SecurityApplication.BarTender:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyDatabaseSetup) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyLabelDesign) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_SetLabelFormatPasswords) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyPageSetup) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyPrintDialogOptions) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Print) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_RunXMLScript) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_SaveFormat) |
                        SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Run);
                        break;
                case SecurityApplication.Commander:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.Commander_Run);
                        break;
                case SecurityApplication.HistoryExplorer:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.HistoryExplorer_Reprint) |
                        SecurityManager.GetPermissionBit(SecurityPermission.HistoryExplorer_Run);
                        break;
                case SecurityApplication.LicenseServer:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.LicenseServer_Run);
                        break;
                case SecurityApplication.PrinterMaestro:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_ModifyInventoryItems) |
                        SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_ModifyItemUsageinPrinter) |
                        SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_ModifyStoreRoomStockLevels) |
                        SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_Reprint) |
                        SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_Run);
                        break;
                case SecurityApplication.ReprintConsole:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.ReprintConsole_Reprint) |
                        SecurityManager.GetPermissionBit(SecurityPermission.ReprintConsole_Run);
                        break;
                case SecurityApplication.SystemDatabaseSetup:
                    permissions |=
                        SecurityManager.GetPermissionBit(SecurityPermission.SystemDatabaseSetup_Run);
                        break;
                default:
                    break;
            }

            userElement.Application[application].Allow = permissions;
        }

        public static DateTime LastWriteTime
        {
            get
            {
                // DateTime.MinValue is returned if the time cannot be read. For a missing file,
                // File.GetLastWriteTime returns its own placeholder time rather than throwing.
                DateTime updateTime = DateTime.MinValue;

                if (_xmlFile_mutex.WaitOne())
                {
                    try
                    {
                        updateTime = File.GetLastWriteTime(_localFile);
                    }
                    catch { }
                    finally
                    {
                        _xmlFile_mutex.ReleaseMutex();
                    }
                }
                return updateTime;
            }
        }

        /// <summary>
        /// Writes the settings under the shared mutex. The local cache gets the full XML, including
        /// Encryption. A shared file or the database gets a copy without it.
        /// </summary>
        public static void Save(SecurityXmlDoc document)
        {
            if (_xmlFile_mutex.WaitOne())
            {
                try
                {
                    bool saveLocal = true;

                    // if the Local folder does not exists, create it.
                    // This addresses the issue of some file types not getting registered on
                    // the first update, but does not address if the directory is deleted
                    string security_folder = Path.GetDirectoryName(LocalFile);
                    Directory.CreateDirectory(security_folder);

                    string localXmlData = document.ToString();

                    // We need to create an XML data string that has the encryption
                    // removed to save to the sub-file
                    string fileXmlData = localXmlData;
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(localXmlData);
                    XmlNodeList nodeList = xmldoc.GetElementsByTagName("Encryption");
                    // The element is only removed when exactly one exists. With zero or several,
                    // the shared copy is written unchanged. The root element must be named
                    // Security.
                    if (nodeList.Count == 1)
                    {
                        xmldoc["Security"].RemoveChild(nodeList[0]);
                        fileXmlData = xmldoc.OuterXml;
                    }

                    switch (document.SecurityStorage.Method)
                    {
                        case SecurityStorageElement.MethodOption.File:
                            // if the Security folder does not exists, create it.
                            // This addresses the issue of some file types not getting registered on
                            // the first update, but does not address if the directory is deleted
                            string user_folder = Path.GetDirectoryName(document.SecurityStorage.FileName);
                            Directory.CreateDirectory(user_folder);

                            // A missing shared file is not created. In that case nothing is
                            // written at all, the local cache included.
                            if (File.Exists(document.SecurityStorage.FileName))
                            {
                                using (StreamWriter writer = new StreamWriter(document.SecurityStorage.FileName))
                                {
                                    writer.Write(fileXmlData);
                                }
                            }
                            else
                            {
                                saveLocal = false;
                            }

                            break;
                        case SecurityStorageElement.MethodOption.Database:
                            // fileXmlData contains no encryption section, so it is
                            // used for the database save.
                            SystemDatabase.SaveSecurityXml(fileXmlData);
                            break;
                    }

                    // The local cache is written after the shared copy, so an exception from the
                    // file or database write leaves the cache untouched.
                    if (saveLocal)
                    {
                        // We need to impersonate a different user for this because we want
                        // to restrict write access to this file to Administrative users
                        ImpersonateBTSecurityUser();
                        using (StreamWriter writer = new StreamWriter(LocalFile))
                        {
                            writer.Write(localXmlData);
                        }
                        RevertFromBTSecurityUser();
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    _xmlFile_mutex.ReleaseMutex();
                    // This revert also covers an exception thrown while impersonating during the
                    // local write.
                    RevertFromBTSecurityUser();
                }
            }
        }
    }
}
