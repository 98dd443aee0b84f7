namespace ValtaVan.CancelThreadForm
{
    partial class CancelThreadForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_button_Cancel;
        private System.Windows.Forms.Label m_label_Description;
        private System.Windows.Forms.Timer m_timer_;
        private System.Windows.Forms.StatusStrip m_statusStrip_;
        private System.Windows.Forms.ToolStripStatusLabel m_label_TimeSpan_;
        private System.Windows.Forms.ToolTip m_tooltip_;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CancelThreadForm));
            this.m_button_Cancel = new System.Windows.Forms.Button();
            this.m_label_Description = new System.Windows.Forms.Label();
            this.m_timer_ = new System.Windows.Forms.Timer(this.components);
            this.m_statusStrip_ = new System.Windows.Forms.StatusStrip();
            this.m_label_TimeSpan_ = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_tooltip_ = new System.Windows.Forms.ToolTip(this.components);
            this.m_statusStrip_.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_button_Cancel
            // 
            this.m_button_Cancel.AutoSize = true;
            this.m_button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_button_Cancel.Location = new System.Drawing.Point(194, 12);
            this.m_button_Cancel.Name = "m_button_Cancel";
            this.m_button_Cancel.Size = new System.Drawing.Size(100, 25);
            this.m_button_Cancel.TabIndex = 1;
            this.m_button_Cancel.Text = "Cancel";
            this.m_button_Cancel.UseVisualStyleBackColor = true;
            this.m_button_Cancel.Click += new System.EventHandler(this.m_button_Cancel_Click);
            // 
            // m_label_Description
            // 
            this.m_label_Description.AutoSize = true;
            this.m_label_Description.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_label_Description.Location = new System.Drawing.Point(12, 17);
            this.m_label_Description.Name = "m_label_Description";
            this.m_label_Description.Size = new System.Drawing.Size(146, 15);
            this.m_label_Description.TabIndex = 1;
            this.m_label_Description.Text = "Processing, please wait...";
            // 
            // m_timer_
            // 
            this.m_timer_.Interval = 1000;
            this.m_timer_.Tick += new System.EventHandler(this.m_timer__Tick);
            // 
            // m_statusStrip_
            // 
            this.m_statusStrip_.BackColor = System.Drawing.Color.FromArgb(152, 180, 194);
            this.m_statusStrip_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_label_TimeSpan_});
            this.m_statusStrip_.Location = new System.Drawing.Point(0, 49);
            this.m_statusStrip_.Name = "m_statusStrip_";
            this.m_statusStrip_.Size = new System.Drawing.Size(306, 22);
            this.m_statusStrip_.SizingGrip = false;
            this.m_statusStrip_.TabIndex = 2;
            // 
            // m_label_TimeSpan_
            // 
            this.m_label_TimeSpan_.BackColor = System.Drawing.Color.FromArgb(152, 180, 194);
            this.m_label_TimeSpan_.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.m_label_TimeSpan_.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.m_label_TimeSpan_.ForeColor = System.Drawing.Color.White;
            this.m_label_TimeSpan_.Name = "m_label_TimeSpan_";
            this.m_label_TimeSpan_.Size = new System.Drawing.Size(49, 17);
            this.m_label_TimeSpan_.Text = "00:00:00";
            // 
            // CancelThreadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.CancelButton = this.m_button_Cancel;
            this.ClientSize = new System.Drawing.Size(306, 71);
            this.ControlBox = false;
            this.Controls.Add(this.m_statusStrip_);
            this.Controls.Add(this.m_label_Description);
            this.Controls.Add(this.m_button_Cancel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CancelThreadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "CancelThreadForm";
            this.Text = "Processing";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CancelThreadForm_FormClosing);
            this.Load += new System.EventHandler(this.CancelThreadForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CancelThreadForm_KeyDown);
            this.m_statusStrip_.ResumeLayout(false);
            this.m_statusStrip_.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
