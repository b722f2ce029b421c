/*
 * A user control whose only content is a label that fills it and centres its text. Callers set the
 * text through the write-only Message property, which replaces the designer's placeholder.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.Security
{
    internal class UnlicensedFeaturePage : UserControl
    {
        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelMessage;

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
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Location = new System.Drawing.Point(0, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(414, 288);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "label1";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UnlicensedFeaturePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelMessage);
            this.Name = "UnlicensedFeaturePage";
            this.Size = new System.Drawing.Size(414, 288);
            this.ResumeLayout(false);
        }

        #endregion

        #region Public members

        public UnlicensedFeaturePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: there is no getter, and the value goes straight into the label's Text.
        /// </summary>
        public string Message
        {
            set { labelMessage.Text = value; }
        }

        #endregion
    }
}
