namespace FlashPack
{
    partial class LinkForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textLink;
        private System.Windows.Forms.Button Copy;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textLink = new System.Windows.Forms.TextBox();
            this.Copy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textLink
            // 
            this.textLink.Location = new System.Drawing.Point(12, 12);
            this.textLink.Name = "textLink";
            this.textLink.ReadOnly = true;
            this.textLink.Size = new System.Drawing.Size(460, 21);
            this.textLink.TabIndex = 1;
            // 
            // Copy
            // 
            this.Copy.Location = new System.Drawing.Point(397, 42);
            this.Copy.Name = "Copy";
            this.Copy.Size = new System.Drawing.Size(75, 23);
            this.Copy.TabIndex = 0;
            this.Copy.Text = "Copy";
            this.Copy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // LinkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 77);
            this.Controls.Add(this.textLink);
            this.Controls.Add(this.Copy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
