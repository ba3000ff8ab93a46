namespace FlashPack
{
    partial class UpdateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.RichTextBox richTextMessage;
        private System.Windows.Forms.Button Download;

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
            this.richTextMessage = new System.Windows.Forms.RichTextBox();
            this.Download = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // richTextMessage
            // 
            this.richTextMessage.Location = new System.Drawing.Point(12, 12);
            this.richTextMessage.Name = "richTextMessage";
            this.richTextMessage.ReadOnly = true;
            this.richTextMessage.Size = new System.Drawing.Size(360, 150);
            this.richTextMessage.TabIndex = 1;
            // 
            // Download
            // 
            this.Download.Location = new System.Drawing.Point(272, 172);
            this.Download.Name = "Download";
            this.Download.Size = new System.Drawing.Size(100, 23);
            this.Download.TabIndex = 0;
            this.Download.Text = "Download";
            this.Download.Click += new System.EventHandler(this.Download_Click);
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 207);
            this.Controls.Add(this.richTextMessage);
            this.Controls.Add(this.Download);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New version";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
