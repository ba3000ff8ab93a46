namespace FlashPack
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SkinSoft.OSSkin.OSSkin osSkinxFast;
        private System.Windows.Forms.ToolStrip toolStripxFast;
        private System.Windows.Forms.ToolStripButton Home;
        private System.Windows.Forms.ToolStripButton Register;
        private System.Windows.Forms.ToolStripButton About;
        private System.Windows.Forms.Panel panelArea;
        private System.Windows.Forms.ToolStripButton Donation;
        private System.Windows.Forms.Timer CheckTimer;
        private System.Windows.Forms.ImageList FileimageList;
        private System.Windows.Forms.ListView FileListView;
        private System.Windows.Forms.ToolStripButton Start;
        private System.Windows.Forms.ColumnHeader Source;
        private System.Windows.Forms.ToolStripButton Stop;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.osSkinxFast = new SkinSoft.OSSkin.OSSkin(this.components);
            this.toolStripxFast = new System.Windows.Forms.ToolStrip();
            this.panelArea = new System.Windows.Forms.Panel();
            this.FileListView = new System.Windows.Forms.ListView();
            this.Source = new System.Windows.Forms.ColumnHeader();
            this.FileimageList = new System.Windows.Forms.ImageList(this.components);
            this.CheckTimer = new System.Windows.Forms.Timer(this.components);
            this.Home = new System.Windows.Forms.ToolStripButton();
            this.Register = new System.Windows.Forms.ToolStripButton();
            this.Donation = new System.Windows.Forms.ToolStripButton();
            this.About = new System.Windows.Forms.ToolStripButton();
            this.Start = new System.Windows.Forms.ToolStripButton();
            this.Stop = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.osSkinxFast)).BeginInit();
            this.toolStripxFast.SuspendLayout();
            this.panelArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // osSkinxFast
            // 
            this.osSkinxFast.License = ((SkinSoft.OSSkin.Licensing.OSSkinLicense)(resources.GetObject("osSkinxFast.License")));
            this.osSkinxFast.ToolStripStyle = ((SkinSoft.OSSkin.ToolStripRenderStyle)(1));
            // 
            // toolStripxFast
            // 
            this.toolStripxFast.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStripxFast.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Home,
            this.Donation,
            this.Register,
            this.About,
            this.Start,
            this.Stop});
            this.toolStripxFast.Location = new System.Drawing.Point(0, 0);
            this.toolStripxFast.Name = "toolStripxFast";
            this.toolStripxFast.Size = new System.Drawing.Size(786, 55);
            this.toolStripxFast.TabIndex = 0;
            this.toolStripxFast.Text = "toolStripxFast";
            // 
            // panelArea
            // 
            this.panelArea.Controls.Add(this.FileListView);
            this.panelArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelArea.Location = new System.Drawing.Point(0, 55);
            this.panelArea.Name = "panelArea";
            this.panelArea.Size = new System.Drawing.Size(786, 499);
            this.panelArea.TabIndex = 1;
            // 
            // FileListView
            // 
            this.FileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Source});
            this.FileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileListView.FullRowSelect = true;
            this.FileListView.GridLines = true;
            this.FileListView.Location = new System.Drawing.Point(0, 0);
            this.FileListView.MultiSelect = false;
            this.FileListView.Name = "FileListView";
            this.FileListView.OwnerDraw = true;
            this.FileListView.Size = new System.Drawing.Size(786, 499);
            this.FileListView.SmallImageList = this.FileimageList;
            this.FileListView.TabIndex = 1;
            this.FileListView.UseCompatibleStateImageBehavior = false;
            this.FileListView.View = System.Windows.Forms.View.Details;
            this.FileListView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.FileListView_DrawItem);
            this.FileListView.DoubleClick += new System.EventHandler(this.FileListView_DoubleClick);
            this.FileListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FileListView_KeyUp);
            this.FileListView.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.FileListView_DrawSubItem);
            // 
            // Source
            // 
            this.Source.Text = "Source(To copy the link double click)";
            this.Source.Width = 700;
            // 
            // FileimageList
            // 
            this.FileimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FileimageList.ImageStream")));
            this.FileimageList.TransparentColor = System.Drawing.Color.Transparent;
            this.FileimageList.Images.SetKeyName(0, "down16.png");
            // 
            // CheckTimer
            // 
            this.CheckTimer.Interval = 1000;
            this.CheckTimer.Tick += new System.EventHandler(this.CheckTimer_Tick);
            // 
            // Home
            // 
            this.Home.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Home.Image = ((System.Drawing.Image)(resources.GetObject("Home.Image")));
            this.Home.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Home.Name = "Home";
            this.Home.Size = new System.Drawing.Size(52, 52);
            this.Home.Text = "Home";
            this.Home.Click += new System.EventHandler(this.Home_Click);
            // 
            // Register
            // 
            this.Register.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Register.Image = global::FlashPack.Properties.Resources.exec;
            this.Register.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Register.Name = "Register";
            this.Register.Size = new System.Drawing.Size(52, 52);
            this.Register.Text = "Register";
            this.Register.Click += new System.EventHandler(this.Email_Click);
            // 
            // Donation
            // 
            this.Donation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Donation.Image = ((System.Drawing.Image)(resources.GetObject("Donation.Image")));
            this.Donation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Donation.Name = "Donation";
            this.Donation.Size = new System.Drawing.Size(52, 52);
            this.Donation.Text = "Purchase";
            this.Donation.Click += new System.EventHandler(this.Donation_Click);
            // 
            // About
            // 
            this.About.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.About.Image = ((System.Drawing.Image)(resources.GetObject("About.Image")));
            this.About.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.About.Name = "About";
            this.About.Size = new System.Drawing.Size(52, 52);
            this.About.Text = "About";
            this.About.Click += new System.EventHandler(this.About_Click);
            // 
            // Start
            // 
            this.Start.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Start.Image = global::FlashPack.Properties.Resources.Start;
            this.Start.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Start.Name = "Start";
            this.Start.Size = new System.Drawing.Size(52, 52);
            this.Start.Text = "Start Capture";
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // Stop
            // 
            this.Stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Stop.Enabled = false;
            this.Stop.Image = global::FlashPack.Properties.Resources.Stop;
            this.Stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Stop.Name = "Stop";
            this.Stop.Size = new System.Drawing.Size(52, 52);
            this.Stop.Text = "Stop Capture";
            this.Stop.Click += new System.EventHandler(this.Stop_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(786, 554);
            this.Controls.Add(this.panelArea);
            this.Controls.Add(this.toolStripxFast);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "FlashPack";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.osSkinxFast)).EndInit();
            this.toolStripxFast.ResumeLayout(false);
            this.toolStripxFast.PerformLayout();
            this.panelArea.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
