namespace ValtaVan.MenuForm
{
    partial class MenuForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.WriteSettingsToMRXToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.WebServiceDownloadToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.mMenuEditorSelectProductComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.MenuEditorSelectModelComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.SettingNameToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.SettingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(100, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WriteSettingsToMRXToolStripButton,
            this.toolStripSeparator1,
            this.WebServiceDownloadToolStripLabel,
            this.mMenuEditorSelectProductComboBox,
            this.MenuEditorSelectModelComboBox1,
            this.SettingNameToolStripLabel,
            this.SettingsToolStripButton});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(710, 30);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // WriteSettingsToMRXToolStripButton
            // 
            this.WriteSettingsToMRXToolStripButton.Image = global::ValtaVan.Properties.Resources.WriteSetup3;
            this.WriteSettingsToMRXToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.WriteSettingsToMRXToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.WriteSettingsToMRXToolStripButton.Name = "WriteSettingsToMRXToolStripButton";
            this.WriteSettingsToMRXToolStripButton.Size = new System.Drawing.Size(69, 27);
            this.WriteSettingsToMRXToolStripButton.Text = "WriteSettingsToMRX";
            this.WriteSettingsToMRXToolStripButton.Click += new System.EventHandler(this.WriteSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // WebServiceDownloadToolStripLabel
            // 
            this.WebServiceDownloadToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.WebServiceDownloadToolStripLabel.IsLink = true;
            this.WebServiceDownloadToolStripLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.WebServiceDownloadToolStripLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.WebServiceDownloadToolStripLabel.Name = "WebServiceDownloadToolStripLabel";
            this.WebServiceDownloadToolStripLabel.Size = new System.Drawing.Size(78, 27);
            this.WebServiceDownloadToolStripLabel.Text = "Download";
            this.WebServiceDownloadToolStripLabel.Click += new System.EventHandler(this.WebServiceDownloadToolStripLabel_Click);
            // 
            // mMenuEditorSelectProductComboBox
            // 
            this.mMenuEditorSelectProductComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mMenuEditorSelectProductComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.mMenuEditorSelectProductComboBox.Items.AddRange(new object[] {
            "Online",
            "Offline"});
            this.mMenuEditorSelectProductComboBox.Name = "mMenuEditorSelectProductComboBox";
            this.mMenuEditorSelectProductComboBox.Size = new System.Drawing.Size(121, 30);
            this.mMenuEditorSelectProductComboBox.SelectedIndexChanged += new System.EventHandler(this.mMenuEditorSelectProductComboBox_SelectedIndexChanged);
            // 
            // MenuEditorSelectModelComboBox1
            // 
            this.MenuEditorSelectModelComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MenuEditorSelectModelComboBox1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.MenuEditorSelectModelComboBox1.MaxDropDownItems = 20;
            this.MenuEditorSelectModelComboBox1.Name = "MenuEditorSelectModelComboBox1";
            this.MenuEditorSelectModelComboBox1.Size = new System.Drawing.Size(250, 30);
            this.MenuEditorSelectModelComboBox1.SelectedIndexChanged += new System.EventHandler(this.MenuEditorSelectModelComboBox_SelectedIndexChanged);
            // 
            // SettingNameToolStripLabel
            // 
            this.SettingNameToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.SettingNameToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.SettingNameToolStripLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.SettingNameToolStripLabel.Name = "SettingNameToolStripLabel";
            this.SettingNameToolStripLabel.Size = new System.Drawing.Size(16, 27);
            this.SettingNameToolStripLabel.Text = " ";
            // 
            // SettingsToolStripButton
            // 
            this.SettingsToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.SettingsToolStripButton.Image = global::ValtaVan.Properties.Resources.Settings;
            this.SettingsToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SettingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SettingsToolStripButton.Name = "SettingsToolStripButton";
            this.SettingsToolStripButton.Size = new System.Drawing.Size(72, 27);
            this.SettingsToolStripButton.Text = "Settings";
            this.SettingsToolStripButton.Click += new System.EventHandler(this.LoadSettingsToolStripButton_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(9, 39);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(693, 281);
            this.panel2.TabIndex = 5;
            this.panel2.MouseEnter += new System.EventHandler(this.panel2_MouseEnter);
            // 
            // MenuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.toolStrip2);
            this.Name = "MenuForm";
            this.Size = new System.Drawing.Size(710, 330);
            this.Load += new System.EventHandler(this.MenuForm_Load);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton WriteSettingsToMRXToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel WebServiceDownloadToolStripLabel;
        private System.Windows.Forms.ToolStripComboBox MenuEditorSelectModelComboBox1;
        private System.Windows.Forms.ToolStripLabel SettingNameToolStripLabel;
        private System.Windows.Forms.ToolStripButton SettingsToolStripButton;
        private System.Windows.Forms.Panel panel2;
    }
}
