namespace Seagull.Security.Pages.DigitalSignatures
{
    partial class DigitalSignaturePage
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

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalSignaturePage));
            this.LayoutPanelDigitalSignatures = new System.Windows.Forms.TableLayoutPanel();
            this.digitalSignatureReportControl = new PermissonReportControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCheckAll = new System.Windows.Forms.Button();
            this.buttonUncheckAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.LayoutPanelDigitalSignatures.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LayoutPanelDigitalSignatures
            // 
            resources.ApplyResources(this.LayoutPanelDigitalSignatures, "LayoutPanelDigitalSignatures");
            this.LayoutPanelDigitalSignatures.Controls.Add(this.digitalSignatureReportControl, 0, 1);
            this.LayoutPanelDigitalSignatures.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.LayoutPanelDigitalSignatures.Controls.Add(this.label1, 0, 0);
            this.LayoutPanelDigitalSignatures.Name = "LayoutPanelDigitalSignatures";
            // 
            // digitalSignatureReportControl
            // 
            this.digitalSignatureReportControl.ActionColumnWidth = 180;
            resources.ApplyResources(this.digitalSignatureReportControl, "digitalSignatureReportControl");
            this.digitalSignatureReportControl.Name = "digitalSignatureReportControl";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonCheckAll);
            this.flowLayoutPanel1.Controls.Add(this.buttonUncheckAll);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonCheckAll
            // 
            resources.ApplyResources(this.buttonCheckAll, "buttonCheckAll");
            this.buttonCheckAll.Name = "buttonCheckAll";
            this.buttonCheckAll.UseVisualStyleBackColor = true;
            this.buttonCheckAll.Click += new System.EventHandler(this.buttonCheckAll_Click);
            // 
            // buttonUncheckAll
            // 
            resources.ApplyResources(this.buttonUncheckAll, "buttonUncheckAll");
            this.buttonUncheckAll.Name = "buttonUncheckAll";
            this.buttonUncheckAll.UseVisualStyleBackColor = true;
            this.buttonUncheckAll.Click += new System.EventHandler(this.buttonUncheckAll_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DigitalSignaturePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutPanelDigitalSignatures);
            this.Name = "DigitalSignaturePage";
            this.LayoutPanelDigitalSignatures.ResumeLayout(false);
            this.LayoutPanelDigitalSignatures.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel LayoutPanelDigitalSignatures;
        private PermissonReportControl digitalSignatureReportControl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonCheckAll;
        private System.Windows.Forms.Button buttonUncheckAll;
        private System.Windows.Forms.Label label1;
    }
}
