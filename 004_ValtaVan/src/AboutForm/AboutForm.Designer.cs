namespace ValtaVan.AboutForm
{
  partial class AboutForm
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

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
      this.btnOK = new System.Windows.Forms.Button();
      this.lbl_Credits = new System.Windows.Forms.Label();
      this.lnk_DorriVia = new System.Windows.Forms.LinkLabel();
      this.pnl_Credits = new System.Windows.Forms.Panel();
      this.pic_DorriViaLogo = new System.Windows.Forms.PictureBox();
      this.pic_RENTADEXLogo = new System.Windows.Forms.PictureBox();
      this.lst_VersionDetails = new System.Windows.Forms.ListView();
      this.ProgramColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.VersionColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.DateCreatedColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.DetailsColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.ttip_ControlTips = new System.Windows.Forms.ToolTip(this.components);
      this.pnl_Credits.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pic_DorriViaLogo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic_RENTADEXLogo)).BeginInit();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.AutoSize = true;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnOK.Location = new System.Drawing.Point(453, 348);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(100, 23);
      this.btnOK.TabIndex = 4;
      this.btnOK.Text = "OkBtnText";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // lbl_Credits
      // 
      this.lbl_Credits.AutoSize = true;
      this.lbl_Credits.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_Credits.Location = new System.Drawing.Point(141, 54);
      this.lbl_Credits.Name = "lbl_Credits";
      this.lbl_Credits.Size = new System.Drawing.Size(266, 26);
      this.lbl_Credits.TabIndex = 0;
      this.lbl_Credits.Text = "Credits";
      this.lbl_Credits.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // lnk_DorriVia
      // 
      this.lnk_DorriVia.AutoSize = true;
      this.lnk_DorriVia.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
      this.lnk_DorriVia.Location = new System.Drawing.Point(183, 112);
      this.lnk_DorriVia.Name = "lnk_DorriVia";
      this.lnk_DorriVia.Size = new System.Drawing.Size(174, 13);
      this.lnk_DorriVia.TabIndex = 2;
      this.lnk_DorriVia.TabStop = true;
      this.lnk_DorriVia.Text = "WebSiteLinkText";
      this.lnk_DorriVia.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_DorriVia_LinkClicked);
      // 
      // pnl_Credits
      // 
      this.pnl_Credits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnl_Credits.BackColor = System.Drawing.Color.White;
      this.pnl_Credits.Controls.Add(this.pic_DorriViaLogo);
      this.pnl_Credits.Controls.Add(this.pic_RENTADEXLogo);
      this.pnl_Credits.Controls.Add(this.lnk_DorriVia);
      this.pnl_Credits.Controls.Add(this.lbl_Credits);
      this.pnl_Credits.Location = new System.Drawing.Point(14, 187);
      this.pnl_Credits.Name = "pnl_Credits";
      this.pnl_Credits.Size = new System.Drawing.Size(539, 150);
      this.pnl_Credits.TabIndex = 0;
      // 
      // pic_DorriViaLogo
      // 
      this.pic_DorriViaLogo.ErrorImage = null;
      this.pic_DorriViaLogo.Image = global::ValtaVan.Properties.Resources.DORRIVIA_LOGO_R_RGB;
      this.pic_DorriViaLogo.InitialImage = null;
      this.pic_DorriViaLogo.Location = new System.Drawing.Point(377, 126);
      this.pic_DorriViaLogo.Name = "pic_DorriViaLogo";
      this.pic_DorriViaLogo.Size = new System.Drawing.Size(152, 24);
      this.pic_DorriViaLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pic_DorriViaLogo.TabIndex = 5;
      this.pic_DorriViaLogo.TabStop = false;
      // 
      // pic_RENTADEXLogo
      // 
      this.pic_RENTADEXLogo.Image = global::ValtaVan.Properties.Resources.RENTADEX_LOGO_R_Horizontal_RGB;
      this.pic_RENTADEXLogo.InitialImage = null;
      this.pic_RENTADEXLogo.Location = new System.Drawing.Point(3, 3);
      this.pic_RENTADEXLogo.Name = "pic_RENTADEXLogo";
      this.pic_RENTADEXLogo.Size = new System.Drawing.Size(158, 48);
      this.pic_RENTADEXLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pic_RENTADEXLogo.TabIndex = 3;
      this.pic_RENTADEXLogo.TabStop = false;
      // 
      // lst_VersionDetails
      // 
      this.lst_VersionDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lst_VersionDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ProgramColumnHeader,
            this.VersionColumnHeader,
            this.DateCreatedColumnHeader,
            this.DetailsColumnHeader});
      this.lst_VersionDetails.GridLines = true;
      this.lst_VersionDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.lst_VersionDetails.Location = new System.Drawing.Point(14, 12);
      this.lst_VersionDetails.MultiSelect = false;
      this.lst_VersionDetails.Name = "lst_VersionDetails";
      this.lst_VersionDetails.Scrollable = false;
      this.lst_VersionDetails.Size = new System.Drawing.Size(539, 162);
      this.lst_VersionDetails.TabIndex = 1;
      this.lst_VersionDetails.UseCompatibleStateImageBehavior = false;
      this.lst_VersionDetails.View = System.Windows.Forms.View.Details;
      this.lst_VersionDetails.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lst_VersionDetails_ColumnWidthChanging);
      // 
      // ProgramColumnHeader
      // 
      this.ProgramColumnHeader.Text = "Program";
      this.ProgramColumnHeader.Width = 150;
      // 
      // VersionColumnHeader
      // 
      this.VersionColumnHeader.Text = "Version";
      this.VersionColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.VersionColumnHeader.Width = 69;
      // 
      // DateCreatedColumnHeader
      // 
      this.DateCreatedColumnHeader.Text = "Date";
      this.DateCreatedColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.DateCreatedColumnHeader.Width = 97;
      // 
      // DetailsColumnHeader
      // 
      this.DetailsColumnHeader.Text = "Description";
      this.DetailsColumnHeader.Width = 278;
      // 
      // AboutForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
      this.CancelButton = this.btnOK;
      this.ClientSize = new System.Drawing.Size(565, 381);
      this.Controls.Add(this.lst_VersionDetails);
      this.Controls.Add(this.pnl_Credits);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AboutForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Tag = "AboutForm";
      this.Text = "AboutPageFormTitle";
      this.Load += new System.EventHandler(this.AboutForm_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyDown);
      this.pnl_Credits.ResumeLayout(false);
      this.pnl_Credits.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pic_DorriViaLogo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic_RENTADEXLogo)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Label lbl_Credits;
    private System.Windows.Forms.LinkLabel lnk_DorriVia;
    private System.Windows.Forms.Panel pnl_Credits;
    private System.Windows.Forms.ListView lst_VersionDetails;
    private System.Windows.Forms.ColumnHeader ProgramColumnHeader;
    private System.Windows.Forms.ColumnHeader VersionColumnHeader;
    private System.Windows.Forms.ColumnHeader DateCreatedColumnHeader;
    private System.Windows.Forms.ColumnHeader DetailsColumnHeader;
    private System.Windows.Forms.PictureBox pic_RENTADEXLogo;
    private System.Windows.Forms.PictureBox pic_DorriViaLogo;
    private System.Windows.Forms.ToolTip ttip_ControlTips;
  }
}
