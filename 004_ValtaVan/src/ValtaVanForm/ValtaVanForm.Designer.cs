namespace ValtaVan
{
    partial class ValtaVanForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mMenuStrip = new System.Windows.Forms.MenuStrip();
            this.mHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mMainTabControl = new System.Windows.Forms.TabControl();
            this.mSplitter = new System.Windows.Forms.Splitter();
            this.mMessagePad = new System.Windows.Forms.RichTextBox();
            this.mStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mUSBStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mInternetStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mFormatTimer = new System.Windows.Forms.Timer(this.components);
            this.mMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mMenuStrip
            // 
            this.mMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mHelpMenuItem});
            this.mMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mMenuStrip.Name = "mMenuStrip";
            this.mMenuStrip.Size = new System.Drawing.Size(1024, 24);
            this.mMenuStrip.TabIndex = 0;
            // 
            // mHelpMenuItem
            // 
            this.mHelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mAboutMenuItem});
            this.mHelpMenuItem.Name = "mHelpMenuItem";
            this.mHelpMenuItem.Text = "&Help";
            // 
            // mAboutMenuItem
            // 
            this.mAboutMenuItem.Name = "mAboutMenuItem";
            this.mAboutMenuItem.Text = "&About";
            this.mAboutMenuItem.Click += new System.EventHandler(this.mAboutMenuItem_Click);
            // 
            // mMainTabControl
            // 
            this.mMainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mMainTabControl.Location = new System.Drawing.Point(0, 24);
            this.mMainTabControl.Name = "mMainTabControl";
            this.mMainTabControl.SelectedIndex = 0;
            this.mMainTabControl.Size = new System.Drawing.Size(1024, 541);
            this.mMainTabControl.TabIndex = 1;
            // 
            // mSplitter
            // 
            this.mSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mSplitter.Location = new System.Drawing.Point(0, 565);
            this.mSplitter.Name = "mSplitter";
            this.mSplitter.Size = new System.Drawing.Size(1024, 3);
            this.mSplitter.TabStop = false;
            // 
            // mMessagePad
            // 
            this.mMessagePad.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mMessagePad.Location = new System.Drawing.Point(0, 568);
            this.mMessagePad.Name = "mMessagePad";
            this.mMessagePad.ReadOnly = true;
            this.mMessagePad.Size = new System.Drawing.Size(1024, 140);
            this.mMessagePad.TabIndex = 2;
            this.mMessagePad.Text = "";
            // 
            // mStatusStrip
            // 
            this.mStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mUSBStatusLabel,
            this.mInternetStatusLabel});
            this.mStatusStrip.Name = "mStatusStrip";
            this.mStatusStrip.TabIndex = 3;
            // 
            // mUSBStatusLabel
            // 
            this.mUSBStatusLabel.Name = "mUSBStatusLabel";
            this.mUSBStatusLabel.Text = "USB";
            // 
            // mInternetStatusLabel
            // 
            this.mInternetStatusLabel.Name = "mInternetStatusLabel";
            this.mInternetStatusLabel.Text = "Internet";
            // 
            // mFormatTimer
            // 
            this.mFormatTimer.Interval = 1000;
            this.mFormatTimer.Tick += new System.EventHandler(this.mFormatTimer_Tick);
            // 
            // ValtaVanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 708);
            this.Controls.Add(this.mMainTabControl);
            this.Controls.Add(this.mSplitter);
            this.Controls.Add(this.mMessagePad);
            this.Controls.Add(this.mMenuStrip);
            this.Controls.Add(this.mStatusStrip);
            this.MainMenuStrip = this.mMenuStrip;
            this.Name = "ValtaVanForm";
            this.Tag = "ValtaVanForm";
            this.Text = "ValtaVan";
            this.Load += new System.EventHandler(this.ValtaVanForm_Load);
            this.Shown += new System.EventHandler(this.ValtaVanForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ValtaVanForm_FormClosing);
            this.mMenuStrip.ResumeLayout(false);
            this.mMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip mMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem mHelpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mAboutMenuItem;
        private System.Windows.Forms.TabControl mMainTabControl;
        private System.Windows.Forms.Splitter mSplitter;
        private System.Windows.Forms.RichTextBox mMessagePad;
        private System.Windows.Forms.StatusStrip mStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel mUSBStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel mInternetStatusLabel;
        private System.Windows.Forms.Timer mFormatTimer;
    }
}
