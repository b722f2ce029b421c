using System;
using System.Windows.Forms;
using Seagull.Security.Pages.DigitalSignatures;
using Seagull.Security.Properties;

namespace Seagull.Security
{
    /// <summary>
    /// The main administration dialog: user rights, digital signatures and encryption keys of one
    /// settings document. OK saves the document; Cancel leaves the stored settings as they were.
    /// </summary>
    internal class SecurityCenterForm : Form
    {
        private SecurityXmlDoc _xmlDoc;
        private BtEdition _edition;
        private UserRightsPage _userRightsPage;
        private DigitalSignaturePage _digitalSignaturePage;

        public SecurityCenterForm(SecurityXmlDoc doc, BtEdition edition)
        {
            InitializeComponent();
            this.Text = Resources.SecurityCenterName;
            this.Icon = Resources.SecurityCenterIcon;
            this.buttonOK.Text = Resources.OK;
            this.buttonCancel.Text = Resources.Cancel;
            _edition = edition;

            // Modified is raised without a null check, so it is attached before any DataIn.
            _userRightsPage = new UserRightsPage();
            _userRightsPage.Modified += new ModifiedEventHandler(Page_Modified);
            AddPage(this.tabPageUserRights, _userRightsPage);
            CreateHandles(_userRightsPage);
            if (Licensing.IsFeatureLicensed(Licensing.SecurityFeature.Logging))
            {
                _digitalSignaturePage = new DigitalSignaturePage();
                _digitalSignaturePage.Modified += new ModifiedEventHandler(Page_Modified);
                AddPage(this.tabPageSignatures, _digitalSignaturePage);
            }
            else
            {
                UnlicensedFeaturePage unlicensed = new UnlicensedFeaturePage();
                unlicensed.Message = Resources.RequiresEnterpriseLicense;
                AddPage(this.tabPageSignatures, unlicensed);
            }
            LoadSecurityXmlDoc(doc);
        }

        #region Public Methods
        /// <summary>
        /// False: when the storage moves back to Local, the document being edited is kept (and
        /// marked Local) rather than replaced by a reload, which for File or Database storage
        /// would bring back the shared copy.
        /// </summary>
        public bool ReloadLocalXml
        {
            get { return false; }
        }

        /// <summary>
        /// Puts a new document into every page; later edits go into it.
        /// </summary>
        public void LoadSecurityXmlDoc(SecurityXmlDoc doc)
        {
            _xmlDoc = doc;
            _userRightsPage.DataIn(doc);
            if (_digitalSignaturePage != null)
            {
                _digitalSignaturePage.DataIn(doc);
            }
            checkBoxEncrypt.Checked = doc.EncryptionKeys.EncryptLabelFormats;
            listBoxKeys.Items.Clear();
            foreach (EncryptionKey key in doc.EncryptionKeys.Keys)
            {
                listBoxKeys.Items.Add(key);
            }
            listBoxKeys.SelectedItem = doc.EncryptionKeys.ActiveKey;
            buttonDeleteKey.Enabled = listBoxKeys.SelectedItem != null;
        }
        #endregion

        #region Private Methods
        private static void AddPage(TabPage tabPage, Control page)
        {
            page.Dock = DockStyle.Fill;
            tabPage.Controls.Add(page);
        }

        /// <summary>
        /// Mono's ListView reports no selected items until its handle exists, and
        /// UserRightsPage.DataIn reads back the selection it has just set.
        /// </summary>
        private static void CreateHandles(Control control)
        {
            IntPtr handle = control.Handle;
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }
        #endregion

        #region Form Events
        private void Page_Modified(object sender, EventArgs e)
        {
            // The pages write straight into the document; nothing else to do.
        }

        private void checkBoxEncrypt_CheckedChanged(object sender, EventArgs e)
        {
            _xmlDoc.EncryptionKeys.EncryptLabelFormats = checkBoxEncrypt.Checked;
        }

        private void listBoxKeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonDeleteKey.Enabled = listBoxKeys.SelectedItem != null;
        }

        private void buttonAddKey_Click(object sender, EventArgs e)
        {
            AddEncryptionKeyForm form = new AddEncryptionKeyForm();
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                EncryptionKey key = new EncryptionKey(form.Password, form.Comments);
                _xmlDoc.EncryptionKeys.Keys.Add(key);
                _xmlDoc.EncryptionKeys.ActiveKey = key;
                listBoxKeys.Items.Add(key);
                listBoxKeys.SelectedItem = key;
            }
        }

        private void buttonDeleteKey_Click(object sender, EventArgs e)
        {
            EncryptionKey key = listBoxKeys.SelectedItem as EncryptionKey;
            if (key == null || MessageBox.Show(this, Resources.DeleteEncryptionKeyWarning, Resources.SecurityCenterName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            EncryptionKeysElement keys = _xmlDoc.EncryptionKeys;
            keys.Keys.Remove(key);
            listBoxKeys.Items.Remove(key);
            if (keys.ActiveKey == key)
            {
                keys.ActiveKey = keys.Keys.Count > 0 ? keys.Keys[keys.Keys.Count - 1] : null;
            }
            listBoxKeys.SelectedItem = keys.ActiveKey;
        }

        private void buttonStorage_Click(object sender, EventArgs e)
        {
            ModifyStorageSecurityForm form = new ModifyStorageSecurityForm(false, _edition);
            form.DataIn(this, _xmlDoc);
            form.ShowDialog(this);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                StorageManager.Save(_xmlDoc);
            }
            catch (Exception ex)
            {
                SeagullMessage.Show(SeagullMessage.MsgNum.MSG1004, ex.Message);
                return;
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageUserRights = new System.Windows.Forms.TabPage();
            this.tabPageSignatures = new System.Windows.Forms.TabPage();
            this.tabPageKeys = new System.Windows.Forms.TabPage();
            this.checkBoxEncrypt = new System.Windows.Forms.CheckBox();
            this.labelKeys = new System.Windows.Forms.Label();
            this.listBoxKeys = new System.Windows.Forms.ListBox();
            this.buttonAddKey = new System.Windows.Forms.Button();
            this.buttonDeleteKey = new System.Windows.Forms.Button();
            this.buttonStorage = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageKeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl.Controls.Add(this.tabPageUserRights);
            this.tabControl.Controls.Add(this.tabPageSignatures);
            this.tabControl.Controls.Add(this.tabPageKeys);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(616, 455);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageUserRights
            // 
            this.tabPageUserRights.Name = "tabPageUserRights";
            this.tabPageUserRights.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUserRights.TabIndex = 0;
            this.tabPageUserRights.Text = "User Rights";
            this.tabPageUserRights.UseVisualStyleBackColor = true;
            // 
            // tabPageSignatures
            // 
            this.tabPageSignatures.Name = "tabPageSignatures";
            this.tabPageSignatures.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSignatures.TabIndex = 1;
            this.tabPageSignatures.Text = "Digital Signatures";
            this.tabPageSignatures.UseVisualStyleBackColor = true;
            // 
            // tabPageKeys
            // 
            this.tabPageKeys.Controls.Add(this.checkBoxEncrypt);
            this.tabPageKeys.Controls.Add(this.labelKeys);
            this.tabPageKeys.Controls.Add(this.listBoxKeys);
            this.tabPageKeys.Controls.Add(this.buttonAddKey);
            this.tabPageKeys.Controls.Add(this.buttonDeleteKey);
            this.tabPageKeys.Name = "tabPageKeys";
            this.tabPageKeys.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageKeys.Size = new System.Drawing.Size(608, 429);
            this.tabPageKeys.TabIndex = 2;
            this.tabPageKeys.Text = "Encryption Keys";
            this.tabPageKeys.UseVisualStyleBackColor = true;
            // 
            // checkBoxEncrypt
            // 
            this.checkBoxEncrypt.AutoSize = true;
            this.checkBoxEncrypt.Location = new System.Drawing.Point(12, 12);
            this.checkBoxEncrypt.Name = "checkBoxEncrypt";
            this.checkBoxEncrypt.TabIndex = 0;
            this.checkBoxEncrypt.Text = "&Encrypt label formats";
            this.checkBoxEncrypt.UseVisualStyleBackColor = true;
            this.checkBoxEncrypt.CheckedChanged += new System.EventHandler(this.checkBoxEncrypt_CheckedChanged);
            // 
            // labelKeys
            // 
            this.labelKeys.AutoSize = true;
            this.labelKeys.Location = new System.Drawing.Point(12, 42);
            this.labelKeys.Name = "labelKeys";
            this.labelKeys.TabIndex = 1;
            this.labelKeys.Text = "Encryption &keys:";
            // 
            // listBoxKeys
            // 
            this.listBoxKeys.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxKeys.IntegralHeight = false;
            this.listBoxKeys.Location = new System.Drawing.Point(12, 60);
            this.listBoxKeys.Name = "listBoxKeys";
            this.listBoxKeys.Size = new System.Drawing.Size(497, 357);
            this.listBoxKeys.TabIndex = 2;
            this.listBoxKeys.SelectedIndexChanged += new System.EventHandler(this.listBoxKeys_SelectedIndexChanged);
            // 
            // buttonAddKey
            // 
            this.buttonAddKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonAddKey.Location = new System.Drawing.Point(521, 60);
            this.buttonAddKey.Name = "buttonAddKey";
            this.buttonAddKey.Size = new System.Drawing.Size(75, 23);
            this.buttonAddKey.TabIndex = 3;
            this.buttonAddKey.Text = "&Add...";
            this.buttonAddKey.UseVisualStyleBackColor = true;
            this.buttonAddKey.Click += new System.EventHandler(this.buttonAddKey_Click);
            // 
            // buttonDeleteKey
            // 
            this.buttonDeleteKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonDeleteKey.Location = new System.Drawing.Point(521, 89);
            this.buttonDeleteKey.Name = "buttonDeleteKey";
            this.buttonDeleteKey.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteKey.TabIndex = 4;
            this.buttonDeleteKey.Text = "&Delete";
            this.buttonDeleteKey.UseVisualStyleBackColor = true;
            this.buttonDeleteKey.Click += new System.EventHandler(this.buttonDeleteKey_Click);
            // 
            // buttonStorage
            // 
            this.buttonStorage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonStorage.Location = new System.Drawing.Point(12, 479);
            this.buttonStorage.Name = "buttonStorage";
            this.buttonStorage.Size = new System.Drawing.Size(90, 23);
            this.buttonStorage.TabIndex = 1;
            this.buttonStorage.Text = "&Storage...";
            this.buttonStorage.UseVisualStyleBackColor = true;
            this.buttonStorage.Click += new System.EventHandler(this.buttonStorage_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(472, 479);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(553, 479);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SecurityCenterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(640, 514);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonStorage);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "SecurityCenterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tabControl.ResumeLayout(false);
            this.tabPageKeys.ResumeLayout(false);
            this.tabPageKeys.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageUserRights;
        private System.Windows.Forms.TabPage tabPageSignatures;
        private System.Windows.Forms.TabPage tabPageKeys;
        private System.Windows.Forms.CheckBox checkBoxEncrypt;
        private System.Windows.Forms.Label labelKeys;
        private System.Windows.Forms.ListBox listBoxKeys;
        private System.Windows.Forms.Button buttonAddKey;
        private System.Windows.Forms.Button buttonDeleteKey;
        private System.Windows.Forms.Button buttonStorage;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
