namespace Seagull.Security
{
    partial class ModifyStorageSecurityForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyStorageSecurityForm));
            this.layoutPanelStorage = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxEnableSecurity = new System.Windows.Forms.CheckBox();
            this.groupBoxStorage = new System.Windows.Forms.GroupBox();
            this.buttonDatabaseSetup = new System.Windows.Forms.Button();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxSharedFileName = new System.Windows.Forms.TextBox();
            this.labelSharedFileName = new System.Windows.Forms.Label();
            this.labelLocalFileName = new System.Windows.Forms.Label();
            this.textBoxLocalFileName = new System.Windows.Forms.TextBox();
            this.radioButtonSystemDatabase = new System.Windows.Forms.RadioButton();
            this.radioButtonSharedFile = new System.Windows.Forms.RadioButton();
            this.radioButtonLocalFile = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.errorHandlingGroupBox = new System.Windows.Forms.GroupBox();
            this.errorHandlingLabel = new System.Windows.Forms.Label();
            this.errorHandlingUseCacheRadioButton = new System.Windows.Forms.RadioButton();
            this.errorHandlingDenyRadioButton = new System.Windows.Forms.RadioButton();
            this.layoutPanelStorage.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBoxStorage.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.errorHandlingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanelStorage
            // 
            resources.ApplyResources(this.layoutPanelStorage, "layoutPanelStorage");
            this.layoutPanelStorage.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.layoutPanelStorage.Controls.Add(this.groupBoxStorage, 0, 1);
            this.layoutPanelStorage.Controls.Add(this.flowLayoutPanel2, 0, 3);
            this.layoutPanelStorage.Controls.Add(this.errorHandlingGroupBox, 0, 2);
            this.layoutPanelStorage.Name = "layoutPanelStorage";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.checkBoxEnableSecurity);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // checkBoxEnableSecurity
            // 
            resources.ApplyResources(this.checkBoxEnableSecurity, "checkBoxEnableSecurity");
            this.checkBoxEnableSecurity.Name = "checkBoxEnableSecurity";
            this.checkBoxEnableSecurity.UseVisualStyleBackColor = true;
            this.checkBoxEnableSecurity.CheckedChanged += new System.EventHandler(this.checkBoxEnableSecurity_CheckedChanged);
            // 
            // groupBoxStorage
            // 
            this.groupBoxStorage.Controls.Add(this.buttonDatabaseSetup);
            this.groupBoxStorage.Controls.Add(this.buttonBrowse);
            this.groupBoxStorage.Controls.Add(this.textBoxSharedFileName);
            this.groupBoxStorage.Controls.Add(this.labelSharedFileName);
            this.groupBoxStorage.Controls.Add(this.labelLocalFileName);
            this.groupBoxStorage.Controls.Add(this.textBoxLocalFileName);
            this.groupBoxStorage.Controls.Add(this.radioButtonSystemDatabase);
            this.groupBoxStorage.Controls.Add(this.radioButtonSharedFile);
            this.groupBoxStorage.Controls.Add(this.radioButtonLocalFile);
            resources.ApplyResources(this.groupBoxStorage, "groupBoxStorage");
            this.groupBoxStorage.Name = "groupBoxStorage";
            this.groupBoxStorage.TabStop = false;
            // 
            // buttonDatabaseSetup
            // 
            resources.ApplyResources(this.buttonDatabaseSetup, "buttonDatabaseSetup");
            this.buttonDatabaseSetup.Name = "buttonDatabaseSetup";
            this.buttonDatabaseSetup.UseVisualStyleBackColor = true;
            this.buttonDatabaseSetup.Click += new System.EventHandler(this.buttonDatabaseSetup_Click);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxSharedFileName
            // 
            resources.ApplyResources(this.textBoxSharedFileName, "textBoxSharedFileName");
            this.textBoxSharedFileName.Name = "textBoxSharedFileName";
            // 
            // labelSharedFileName
            // 
            resources.ApplyResources(this.labelSharedFileName, "labelSharedFileName");
            this.labelSharedFileName.Name = "labelSharedFileName";
            // 
            // labelLocalFileName
            // 
            resources.ApplyResources(this.labelLocalFileName, "labelLocalFileName");
            this.labelLocalFileName.Name = "labelLocalFileName";
            // 
            // textBoxLocalFileName
            // 
            resources.ApplyResources(this.textBoxLocalFileName, "textBoxLocalFileName");
            this.textBoxLocalFileName.Name = "textBoxLocalFileName";
            this.textBoxLocalFileName.ReadOnly = true;
            // 
            // radioButtonSystemDatabase
            // 
            resources.ApplyResources(this.radioButtonSystemDatabase, "radioButtonSystemDatabase");
            this.radioButtonSystemDatabase.Name = "radioButtonSystemDatabase";
            this.radioButtonSystemDatabase.UseVisualStyleBackColor = true;
            this.radioButtonSystemDatabase.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonSharedFile
            // 
            resources.ApplyResources(this.radioButtonSharedFile, "radioButtonSharedFile");
            this.radioButtonSharedFile.Name = "radioButtonSharedFile";
            this.radioButtonSharedFile.UseVisualStyleBackColor = true;
            this.radioButtonSharedFile.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonLocalFile
            // 
            resources.ApplyResources(this.radioButtonLocalFile, "radioButtonLocalFile");
            this.radioButtonLocalFile.Checked = true;
            this.radioButtonLocalFile.Name = "radioButtonLocalFile";
            this.radioButtonLocalFile.TabStop = true;
            this.radioButtonLocalFile.UseVisualStyleBackColor = true;
            this.radioButtonLocalFile.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.buttonHelp);
            this.flowLayoutPanel2.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel2.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // errorHandlingGroupBox
            // 
            this.errorHandlingGroupBox.Controls.Add(this.errorHandlingLabel);
            this.errorHandlingGroupBox.Controls.Add(this.errorHandlingUseCacheRadioButton);
            this.errorHandlingGroupBox.Controls.Add(this.errorHandlingDenyRadioButton);
            resources.ApplyResources(this.errorHandlingGroupBox, "errorHandlingGroupBox");
            this.errorHandlingGroupBox.Name = "errorHandlingGroupBox";
            this.errorHandlingGroupBox.TabStop = false;
            // 
            // errorHandlingLabel
            // 
            resources.ApplyResources(this.errorHandlingLabel, "errorHandlingLabel");
            this.errorHandlingLabel.Name = "errorHandlingLabel";
            // 
            // errorHandlingUseCacheRadioButton
            // 
            resources.ApplyResources(this.errorHandlingUseCacheRadioButton, "errorHandlingUseCacheRadioButton");
            this.errorHandlingUseCacheRadioButton.Name = "errorHandlingUseCacheRadioButton";
            this.errorHandlingUseCacheRadioButton.UseVisualStyleBackColor = true;
            this.errorHandlingUseCacheRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // errorHandlingDenyRadioButton
            // 
            resources.ApplyResources(this.errorHandlingDenyRadioButton, "errorHandlingDenyRadioButton");
            this.errorHandlingDenyRadioButton.Checked = true;
            this.errorHandlingDenyRadioButton.Name = "errorHandlingDenyRadioButton";
            this.errorHandlingDenyRadioButton.TabStop = true;
            this.errorHandlingDenyRadioButton.UseVisualStyleBackColor = true;
            this.errorHandlingDenyRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // ModifyStorageSecurityForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.layoutPanelStorage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyStorageSecurityForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ModifyStorageSecurityForm_Load);
            this.layoutPanelStorage.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBoxStorage.ResumeLayout(false);
            this.groupBoxStorage.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.errorHandlingGroupBox.ResumeLayout(false);
            this.errorHandlingGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layoutPanelStorage;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBoxEnableSecurity;
        private System.Windows.Forms.GroupBox groupBoxStorage;
        private System.Windows.Forms.Label labelSharedFileName;
        private System.Windows.Forms.Label labelLocalFileName;
        private System.Windows.Forms.TextBox textBoxLocalFileName;
        private System.Windows.Forms.RadioButton radioButtonSystemDatabase;
        private System.Windows.Forms.RadioButton radioButtonSharedFile;
        private System.Windows.Forms.RadioButton radioButtonLocalFile;
        private System.Windows.Forms.Button buttonDatabaseSetup;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxSharedFileName;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox errorHandlingGroupBox;
        private System.Windows.Forms.RadioButton errorHandlingUseCacheRadioButton;
        private System.Windows.Forms.RadioButton errorHandlingDenyRadioButton;
        private System.Windows.Forms.Label errorHandlingLabel;
    }
}
