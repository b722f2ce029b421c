using System.Xml.Xsl; 
using System.Windows.Forms; 
using System.Security.Principal; 
using Seagull.Security.Properties;
using Seagull.BtSystem; 
using Seagull.BtSystem.Client; 
using Seagull.BtSystem.Network; 

namespace Seagull.Security 
{ 
    /// <summary>
    /// Shows the access control administration dialogs, enabling security first if it is off.
    /// </summary>
    public class SecurityCenter
    {
        internal SecurityXmlDoc _xmlDoc = null;
        private BtEdition _edition = BtEdition.NoneOrUnknown;

        // Constructor 
        public SecurityCenter(BtEdition edition)
        {
            _edition = edition;
        }

        /////////////////////////////
        // PUBLIC METHODS          //

        /// <summary>
        /// Displays the security administration dialog
        /// </summary>
        public bool Show(System.IntPtr parent)
        {
            return Show(new WindowsHandle(parent));
        }

        /// <summary>
        /// Displays the security administration dialog
        /// </summary>
        public bool Show(IWin32Window parent)
        {
            try
            {
                // The licence check runs before the administrator check, so an unlicensed user
                // sees the licence message whatever their role.
                if (!Licensing.IsFeatureLicensed(Licensing.SecurityFeature.ConfigAndEnforcement))
                {
                    if (Licensing.ExpiredTrial)
                    {
                        // 30 fills {0} in ExpiredTrial, so the text reads "The 30 day trial period
                        // has expired".
                        System.Windows.Forms.MessageBox.Show(string.Format(Resources.ExpiredTrial, 30), Resources.SecurityCenterName);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.RequiresEnterpriseLicense, Resources.SecurityCenterName);
                    }
                    return false;
                }

                // Register XtremeReport control 
                RegisterCodejock();

                // check that this user is an admin 
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // Only members of the built-in Administrators role can go past this point.
                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    MessageBox.Show(parent, Resources.DenySecurityCenter, Resources.SecurityCenterName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // load Security.xml settings file 
                _xmlDoc = StorageManager.GetSecurityXmlDocument();

                bool securityEnabled = _xmlDoc.Security.SecurityEnabled;

                // prompt user to enable security in the Modify Security Settings form 
                if (!securityEnabled)
                {
                    // display Modify Security Settings form 
                    ModifyStorageSecurityForm modifyForm = new ModifyStorageSecurityForm(true, _edition);
                    modifyForm.DataIn(null, _xmlDoc);
                    // With no owner window the form centres on the screen instead of on its
                    // parent.
                    if (parent == null)
                        modifyForm.StartPosition = FormStartPosition.CenterScreen;
                    if (modifyForm.ShowDialog(parent) == DialogResult.OK)
                    {
                        // The form's document replaces the loaded one, so later steps use the
                        // edited settings.
                        _xmlDoc = modifyForm.XmlDoc;

                        // save changes 
                        try
                        {
                            // The save runs before the cache permissions reset. If the save
                            // throws, the reset is skipped and MSG1004 shows the exception text,
                            // for example "Save failed := 'disk full'".
                            StorageManager.Save(_xmlDoc);

                            // Reset the cache file permissions after editing the access permissions
                            StorageManager.ResetCacheFilePermissions();
                        }
                        catch (System.Exception exc)
                        {
                            SeagullMessage.Show(SeagullMessage.MsgNum.MSG1004, exc.Message);
                        }

                        // Read again so that if the administrator left security disabled, the main
                        // form is not shown and Show returns false.
                        securityEnabled = _xmlDoc.Security.SecurityEnabled;
                    }
                }

                bool accepted = false;

                if (securityEnabled)
                {
                    SecurityCenterForm form = new SecurityCenterForm(_xmlDoc, _edition);
                    if (form.ShowDialog(parent) == DialogResult.OK)
                    {
                        accepted = true;
                    }
                }

                // True only when SecurityCenterForm closes with OK.
                return accepted;

            }
            catch (System.Exception)
            {
                // eat exception so we don't crash 
            }

            // Any exception in the flow above ends here and reports false without showing an
            // error.
            return false;
        }

        public static void RegisterCodejock()
        {
            // Register XtremeReportControl 
            XtremeReportControl.ReportControlGlobalSettingsClass globalSettings = new XtremeReportControl.ReportControlGlobalSettingsClass();
            globalSettings.License = "Report Control Copyright (c) 2003-2008 Codejock Software\r\nPRODUCT-ID: Codejock.ReportControl.ActiveX.v12.1\r\nVALIDATE-CODE: YOUR-VALIDATE-CODE\r\n";
        }
    }
}
