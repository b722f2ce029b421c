/*
 * Dialog that edits whether security is on and where the security settings live: a local file, a
 * shared XML file or the system database, plus how access errors are handled. A caller constructs
 * it, passes the parent form and current document to DataIn, then shows it. Every checkbox and
 * radio change funnels into UpdateRadioControls to keep enablement consistent. On OK,
 * ValidateSettings runs the shared-file and database checks, which may load a replacement document
 * into _sharedDoc or _dbDoc. Apply then either hands that document on or edits _xmlDoc in place.
 */
using System;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security;
using System.IO;
using System.Security.Principal;
using System.Drawing;
using Microsoft.Win32;
using Seagull.BtSystem.Client;
using System.Management;
using Seagull.Security.Interop;

namespace Seagull.Security
{
    internal partial class ModifyStorageSecurityForm : Form
    {
        #region Fields
        /// <summary>
        /// Reference to the parent form.
        /// </summary>
        SecurityCenterForm _configForm;

        /// <summary>
        /// Reference to the xml document to modify.
        /// </summary>
        SecurityXmlDoc _xmlDoc;

        /// <summary>
        /// New xml document from shared file (may be null).
        /// </summary>
        SecurityXmlDoc _sharedDoc;

        /// <summary>
        /// New xml document from the database (may be null).
        /// </summary>
        SecurityXmlDoc _dbDoc;

        /// <summary>
        /// Installed product edition.
        /// </summary>
        BtEdition _edition;

        /// <summary>
        /// The directory of the last selected shared file.
        /// </summary>
        static string _initialSharedFileDir;
        #endregion

        #region Constructor
        /// <summary>
        /// showInTaskbar drives both ShowIcon and ShowInTaskbar, overriding the designer's false
        /// values; the icon is assigned either way.
        /// </summary>
        public ModifyStorageSecurityForm(bool showInTaskbar, BtEdition edition)
        {
            InitializeComponent();
            this.ShowIcon = showInTaskbar;
            this.ShowInTaskbar = showInTaskbar;
            this.Icon = Properties.Resources.SecurityCenterIcon;
            // The local text box is read-only and shows the fixed local path, which
            // ValidateSharedFile also refuses as a shared path.
            this.textBoxLocalFileName.Text = StorageManager.LocalFile;
            _edition = edition;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the modified xml document.
        /// </summary>
        public SecurityXmlDoc XmlDoc { get { return _xmlDoc; } }

        /// <summary>
        /// Must run before OK is pressed, since Apply and both validators dereference _xmlDoc.
        /// Setting Checked here can fire the CheckedChanged handlers, so enablement may be
        /// recomputed during loading as well as at the end.
        /// </summary>
        public void DataIn(SecurityCenterForm form, SecurityXmlDoc xmlDoc)
        {
            _configForm = form;
            _xmlDoc = xmlDoc;
            checkBoxEnableSecurity.Checked = _xmlDoc.Security.SecurityEnabled;
            this.groupBoxStorage.Enabled = _xmlDoc.Security.SecurityEnabled;
            textBoxSharedFileName.Text = _xmlDoc.SecurityStorage.FileName;
            // A Method outside the three known options leaves the designer default, the local-file
            // radio, checked.
            switch (_xmlDoc.SecurityStorage.Method)
            {
                case SecurityStorageElement.MethodOption.Local:
                    radioButtonLocalFile.Checked = true;
                    break;
                case SecurityStorageElement.MethodOption.File:
                    radioButtonSharedFile.Checked = true;
                    break;
                case SecurityStorageElement.MethodOption.Database:
                    radioButtonSystemDatabase.Checked = true;
                    break;
            }
            // An unknown value leaves the designer default, Deny, checked.
            switch (_xmlDoc.SecurityStorage.ErrorHandling)
            {
                case SecurityStorageElement.ErrorHandlingOption.Deny:
                    this.errorHandlingDenyRadioButton.Checked = true;
                    break;
                case SecurityStorageElement.ErrorHandlingOption.Cache:
                    this.errorHandlingUseCacheRadioButton.Checked = true;
                    break;
            }
            // Runs before any ValidateDatabase call reads SystemDatabase.Configured, CanConnect or
            // HasSettings.
            SystemDatabase.Refresh();
            UpdateRadioControls();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Apply changes to the security xml document.
        /// </summary>
        void Apply()
        {
            _xmlDoc.Security.SecurityEnabled = checkBoxEnableSecurity.Checked;
            // Unchecking security forces the local method regardless of which storage radio is
            // selected.
            if (radioButtonLocalFile.Checked || !checkBoxEnableSecurity.Checked)
            {
                // Moving back to local from a file or database source asks the parent, when it
                // wants a reload, to load the document from local storage, dropping edits made
                // against the other source.
                if (_xmlDoc.SecurityStorage.Method != SecurityStorageElement.MethodOption.Local &&
                    _configForm != null && _configForm.ReloadLocalXml)
                {
                    // Discard current changes to the local security xml file.
                    _configForm.LoadSecurityXmlDoc(StorageManager.GetSecurityXmlDocument());
                }
                _xmlDoc.SecurityStorage.Method = SecurityStorageElement.MethodOption.Local;
            }
            else if (radioButtonSharedFile.Checked)
            {
                // A replacement exists only if ValidateSharedFile loaded a non-empty shared file;
                // it already carries enabled security, the File method, the path and the error
                // option.
                if (_sharedDoc != null)
                {
                    if (_configForm != null)
                    {
                        // With a parent form the replacement goes to the parent and _xmlDoc stays
                        // as it was; without one, XmlDoc returns the replacement.
                        _configForm.LoadSecurityXmlDoc(_sharedDoc);
                    }
                    else
                    {
                        _xmlDoc = _sharedDoc;
                    }
                }
                else
                {
                    // No replacement means the path is unchanged or a new empty file was created,
                    // so the current document is just repointed at the shared file.
                    _xmlDoc.SecurityStorage.Method = SecurityStorageElement.MethodOption.File;
                    _xmlDoc.SecurityStorage.FileName = textBoxSharedFileName.Text;
                    _xmlDoc.SecurityStorage.ErrorHandling = errorHandlingDenyRadioButton.Checked
                        ? SecurityStorageElement.ErrorHandlingOption.Deny
                        : SecurityStorageElement.ErrorHandlingOption.Cache;
                }
            }
            else if (radioButtonSystemDatabase.Checked)
            {
                // _dbDoc is set only when ValidateDatabase loaded settings from a configured
                // database that already had them.
                if (_dbDoc != null)
                {
                    if (_configForm != null)
                    {
                        _configForm.LoadSecurityXmlDoc(_dbDoc);
                    }
                    else
                    {
                        _xmlDoc = _dbDoc;
                    }
                }
                else
                {
                    _xmlDoc.SecurityStorage.Method = SecurityStorageElement.MethodOption.Database;
                    _xmlDoc.SecurityStorage.ErrorHandling = errorHandlingDenyRadioButton.Checked
                        ? SecurityStorageElement.ErrorHandlingOption.Deny
                        : SecurityStorageElement.ErrorHandlingOption.Cache;
                }
            }
        }
        #endregion

        #region Private Event Handling
        private void ModifyStorageSecurityForm_Load(object sender, EventArgs e)
        {
            // Recomputes enablement from whatever state DataIn or the designer left.
            UpdateRadioControls();
        }

        private void buttonDatabaseSetup_Click(object sender, EventArgs e)
        {
            // Passes this window's handle and the current UI culture name; enablement is
            // recomputed afterwards.
            SystemDatabase.RunDatabaseSetup(this.Handle, System.Windows.Forms.Application.CurrentCulture.Name);
            UpdateRadioControls();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validation can show prompts and load replacement documents; a false result keeps the
            // dialog open with nothing applied.
            if (!ValidateSettings())
            {
                return;
            }
            Apply();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(this, "ModifyStorageSecurityForm.html");
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by all five radios, including the two error-handling ones.
            UpdateRadioControls();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = Properties.Resources.XmlFileTypeFilter;
            dlg.Title = Properties.Resources.SelectSharedFile;
            // The chosen file need not exist, since ValidateSharedFile can create it.
            dlg.CheckFileExists = false;
            // The last chosen directory lives under a current-user registry key, created on
            // demand; with no stored value the local file path is the starting point.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Seagull Scientific\\Security Center");
            _initialSharedFileDir = key.GetValue("Shared File Directory") as string;
            if (string.IsNullOrEmpty(_initialSharedFileDir))
            {
                _initialSharedFileDir = StorageManager.LocalFile;
            }
            dlg.InitialDirectory = _initialSharedFileDir;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // After a successful pick the current working directory is read and stored for the
                // next browse.
                _initialSharedFileDir = Directory.GetCurrentDirectory();
                key.SetValue("Shared File Directory", _initialSharedFileDir);
                textBoxSharedFileName.Text = dlg.FileName;
            }
            // Reached on both the OK and cancel paths.
            key.Close();
        }

        private void checkBoxEnableSecurity_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRadioControls();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Update enablement of controls.
        /// </summary>
        void UpdateRadioControls()
        {
            // Rules kept: with security off the storage group is disabled; each label, text box
            // and the Browse button follow their own radio being both enabled and checked; the
            // database radio and its setup button need the EnterprisePrintServer edition; error
            // handling applies only to the shared-file and database sources.
            this.groupBoxStorage.Enabled = checkBoxEnableSecurity.Checked;
            radioButtonLocalFile.Enabled = checkBoxEnableSecurity.Checked;
            labelLocalFileName.Enabled = radioButtonLocalFile.Enabled && radioButtonLocalFile.Checked;
            textBoxLocalFileName.Enabled = radioButtonLocalFile.Enabled && radioButtonLocalFile.Checked;
            radioButtonSharedFile.Enabled = checkBoxEnableSecurity.Checked;
            labelSharedFileName.Enabled = radioButtonSharedFile.Enabled && radioButtonSharedFile.Checked;
            textBoxSharedFileName.Enabled = radioButtonSharedFile.Enabled && radioButtonSharedFile.Checked;
            buttonBrowse.Enabled = radioButtonSharedFile.Enabled && radioButtonSharedFile.Checked;
            // For other editions this radio stays disabled even if DataIn checked it, so a stored
            // Database method still shows as selected.
            radioButtonSystemDatabase.Enabled = checkBoxEnableSecurity.Checked && _edition == BtEdition.EnterprisePrintServer;
            buttonDatabaseSetup.Enabled = checkBoxEnableSecurity.Checked && _edition == BtEdition.EnterprisePrintServer 
                && radioButtonSystemDatabase.Checked;
            errorHandlingGroupBox.Enabled = checkBoxEnableSecurity.Checked && (radioButtonSharedFile.Checked || radioButtonSystemDatabase.Checked);
        }

        /// <summary>
        /// Validate shared file info.
        /// </summary>
        /// <returns></returns>
        bool ValidateSettings()
        {
            bool isValid = false;
            Cursor.Current = Cursors.WaitCursor;
            // The && short-circuits, so a failed shared-file check skips the database check; each
            // validator returns true at once when its radio is not selected, so at most one does
            // real work.
            isValid = ValidateSharedFile() && ValidateDatabase();
            Cursor.Current = Cursors.Default;
            return isValid;
        }

        /// <summary>
        /// Validate shared file information.
        /// </summary>
        /// <returns></returns>
        bool ValidateSharedFile()
        {
            if (!radioButtonSharedFile.Checked)
            {
                return true;
            }
            string fileName = textBoxSharedFileName.Text;
            // Checks run only when the path changed or the stored method is not File. Comparison
            // ignores case: stored C:\Sec\a.xml with method File and typed c:\sec\A.XML skips
            // straight to true.
            if (fileName.ToLower() != _xmlDoc.SecurityStorage.FileName.ToLower() ||
                _xmlDoc.SecurityStorage.Method != SecurityStorageElement.MethodOption.File)
            {
                FileInfo fi = null;
                try
                {
                    // Relative paths get the same invalid-path message as a path FileInfo refuses.
                    if (!Path.IsPathRooted(fileName))
                    {
                        throw new Exception();
                    }
                    fi = new FileInfo(fileName);
                }
                catch
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.MSG1003, fileName);
                    return false;
                }
                // Choosing the local file as the shared file is refused.
                if (fileName.ToLower() == StorageManager.LocalFile.ToLower())
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.MSG1012, Properties.Resources.ErrorLocalSelected);
                    return false;
                }
                try
                {
                    // A missing file is created empty and accepted without loading, so _sharedDoc
                    // stays null and Apply repoints the current document at it.
                    if (!fi.Exists)
                    {
                        // create the file
                        using (FileStream fs = File.OpenWrite(fileName))
                        {
                        }
                        SeagullMessage.Show(SeagullMessage.MsgNum.MSG1000, fileName);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.MSG1007, ex.Message);
                    return false;
                }
                // An existing empty file is accepted the same way; only a non-empty file is
                // parsed.
                if (fi.Length > 0)
                {
                    SecurityXmlDoc doc = null;
                    string error = null;
                    doc = StorageManager.GetSecurityXmlFile(fileName, ref error);
                    if (doc == null)
                    {
                        SeagullMessage.Show(SeagullMessage.MsgNum.MSG1002, error);
                        return false;
                    }
                    // The user must answer Yes to adopt the file's contents; any other answer
                    // keeps the dialog open.
                    if (SeagullMessage.Show(
                        SeagullMessage.MsgNum.MSG1001,
                        fileName) != DialogResult.Yes)
                    {
                        return false;
                    }
                    // The loaded document is stamped as stored in this shared file with the chosen
                    // error option, since Apply may hand it over unchanged.
                    doc.Security.SecurityEnabled = true;
                    doc.SecurityStorage.Method = SecurityStorageElement.MethodOption.File;
                    doc.SecurityStorage.FileName = fileName;
                    doc.SecurityStorage.ErrorHandling = errorHandlingDenyRadioButton.Checked
                        ? SecurityStorageElement.ErrorHandlingOption.Deny
                        : SecurityStorageElement.ErrorHandlingOption.Cache;
                    _sharedDoc = doc;
                }
            }
            return true;
        }

        /// <summary>
        /// Validate system database information.
        /// </summary>
        /// <returns></returns>
        bool ValidateDatabase()
        {
            if (!radioButtonSystemDatabase.Checked)
            {
                return true;
            }
            // Nothing is checked when the document already uses the database.
            if (_xmlDoc.SecurityStorage.Method != SecurityStorageElement.MethodOption.Database)
            {
                string error = null;
                if (SystemDatabase.Configured)
                {
                    if (!SystemDatabase.CanConnect(ref error))
                    {
                        SeagullMessage.Show(SeagullMessage.MsgNum.MSG1008, error);
                        return false;
                    }
                    if (!SystemDatabase.HasSettings)
                    {
                        // A reachable database with no stored settings is accepted; _dbDoc stays
                        // null, so Apply switches the current document to Database.
                        SeagullMessage.Show(SeagullMessage.MsgNum.MSG1009);
                        return true;
                    }
                    SecurityXmlDoc doc = null;
                    doc = SystemDatabase.GetSecurityXmlDocument(ref error);
                    if (doc == null)
                    {
                        SeagullMessage.Show(SeagullMessage.MsgNum.MSG1010, error);
                        return false;
                    }
                    // Yes is required to adopt the database contents.
                    if (SeagullMessage.Show(
                        SeagullMessage.MsgNum.MSG1011) != DialogResult.Yes)
                    {
                        return false;
                    }
                    // Only error handling is stamped here; enabled state and method come from the
                    // database document as loaded.
                    doc.SecurityStorage.ErrorHandling = errorHandlingDenyRadioButton.Checked
                        ? SecurityStorageElement.ErrorHandlingOption.Deny
                        : SecurityStorageElement.ErrorHandlingOption.Cache;
                    _dbDoc = doc;
                }
                else
                {
                    // An unconfigured database blocks OK until setup is run.
                    SeagullMessage.Show(SeagullMessage.MsgNum.MSG1013);
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
