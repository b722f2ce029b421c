using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Security.Properties;

namespace Seagull.Security
{
    /// <summary>
    /// A message box with an icon, a text and OK or Yes/No buttons. A button sets DialogResult and
    /// closes the form.
    /// </summary>
    internal class MessageForm : Form
    {
        public enum CustomMessageBoxButtons
        {
            OK,
            YesNo
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelButtons;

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
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(72, 12);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(340, 48);
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanelButtons
            // 
            this.flowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            this.flowLayoutPanelButtons.Padding = new System.Windows.Forms.Padding(6);
            this.flowLayoutPanelButtons.Size = new System.Drawing.Size(424, 41);
            this.flowLayoutPanelButtons.TabIndex = 0;
            // 
            // MessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 113);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.flowLayoutPanelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// buttonTexts, when not empty, gives one caption per button in order (OK, or Yes then No).
        /// </summary>
        public MessageForm(MessageBoxIcon icon, CustomMessageBoxButtons buttons, string title, string text, string[] buttonTexts)
        {
            InitializeComponent();
            this.Text = title;
            this.labelText.Text = text;
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    this.pictureBoxIcon.Image = Resources.error_hires;
                    break;
                case MessageBoxIcon.Information:
                    this.pictureBoxIcon.Image = Resources.Information_hires;
                    break;
                case MessageBoxIcon.Question:
                    this.pictureBoxIcon.Image = Resources.Question_hires;
                    break;
                case MessageBoxIcon.Warning:
                    this.pictureBoxIcon.Image = Resources.Warning_hires;
                    break;
            }

            Button first;
            if (buttons == CustomMessageBoxButtons.YesNo)
            {
                first = AddButton(Resources.Yes_Hotkeyed, DialogResult.Yes, buttonTexts, 0);
                this.CancelButton = AddButton(Resources.No_Hotkeyed, DialogResult.No, buttonTexts, 1);
            }
            else
            {
                first = AddButton(Resources.OK, DialogResult.OK, buttonTexts, 0);
                this.CancelButton = first;
            }
            this.AcceptButton = first;
            this.ActiveControl = first;
        }

        /// <summary>
        /// The form grows with the text, measured once the form is scaled to its font.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Size text = TextRenderer.MeasureText(labelText.Text, labelText.Font,
                new Size(labelText.Width, int.MaxValue), TextFormatFlags.WordBreak);
            labelText.Height = Math.Max(text.Height, pictureBoxIcon.Height);
            this.ClientSize = new Size(this.ClientSize.Width,
                labelText.Bottom + pictureBoxIcon.Top + flowLayoutPanelButtons.Height);
        }

        private Button AddButton(string text, DialogResult result, string[] buttonTexts, int index)
        {
            Button button = new Button();
            button.Text = (buttonTexts != null && index < buttonTexts.Length) ? buttonTexts[index] : text;
            button.DialogResult = result;
            button.UseVisualStyleBackColor = true;
            button.Click += new EventHandler(button_Click);
            // Added right to left, so the first button ends up on the left.
            this.flowLayoutPanelButtons.Controls.Add(button);
            this.flowLayoutPanelButtons.Controls.SetChildIndex(button, 0);
            return button;
        }

        private void button_Click(object sender, EventArgs e)
        {
            // Close explicitly: under Application.Run the form is not modal.
            this.DialogResult = ((Button)sender).DialogResult;
            Close();
        }
    }
}
