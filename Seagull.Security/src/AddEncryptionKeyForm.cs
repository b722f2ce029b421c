/*
 * A modal dialog that collects a password and optional comments. The constructor builds the
 * controls and starts with OK disabled. Each text change in either box recomputes OK from the
 * password box alone. Clicking OK copies both boxes into private fields, sets DialogResult to OK
 * and closes. The Cancel button closes with DialogResult.Cancel. Callers read Password and
 * Comments after ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Seagull.Security
{
    /// <summary>
    /// Password and Comments stay empty strings unless the dialog closes through OK.
    /// </summary>
    public class AddEncryptionKeyForm : Form
    {
        public string Password
        {
            get { return _password; }
        }
        public string Comments
        {
            get { return _comments; }
        }
        private string _password = string.Empty;
        private string _comments = string.Empty;

        public AddEncryptionKeyForm()
        {
            // This must run before buttonOK is touched, because it is what creates the button.
            InitializeComponent();
            // OK stays disabled until the password box has text.
            this.buttonOK.Enabled = false;
        }

        #region Form Events
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Values are copied only here, so after Cancel the properties return empty strings.
            _comments = this.textComments.Text;
            _password = this.textPassword.Text;
            this.DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Attached to the comments box; the OK state depends on the password alone.
        /// </summary>
        private void textComments_TextChanged(object sender, EventArgs e)
        {
            EnableOK();
        }

        private void textPassword_TextChanged(object sender, EventArgs e)
        {
            EnableOK();
        }
        #endregion
        #region Private Methods
        private void EnableOK()
        {
            // Any non-empty password enables OK, including one made only of spaces.
            this.buttonOK.Enabled =  !string.IsNullOrEmpty(textPassword.Text);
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

        /// <summary>
        /// The table stacks five rows top to bottom: password label, password box, comments label,
        /// comments box, then the button row. ControlBox is off, so the title bar has no close box,
        /// and CancelButton maps Escape to the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEncryptionKeyForm));
            this.textComments = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelComments = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textComments
            // 
            resources.ApplyResources(this.textComments, "textComments");
            this.textComments.Name = "textComments";
            this.textComments.TextChanged += new System.EventHandler(this.textComments_TextChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelComments
            // 
            resources.ApplyResources(this.labelComments, "labelComments");
            this.labelComments.Name = "labelComments";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // textPassword
            // 
            resources.ApplyResources(this.textPassword, "textPassword");
            this.textPassword.Name = "textPassword";
            this.textPassword.TextChanged += new System.EventHandler(this.textPassword_TextChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.textComments, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelComments, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.textPassword, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPassword, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // AddEncryptionKeyForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEncryptionKeyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.TextBox textComments;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelComments;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textPassword;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
