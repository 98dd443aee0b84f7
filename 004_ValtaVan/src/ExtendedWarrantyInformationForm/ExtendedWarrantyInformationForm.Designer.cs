using System;
using System.Windows.Forms;

namespace ValtaVan.ExtendedWarrantyInformationForm
{
    public class ExtendedWarrantyInformationForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label mTbMessage;
        private System.Windows.Forms.Button mBtnOk;
        private System.Windows.Forms.Panel mPanelWarnning;
        private System.Windows.Forms.LinkLabel linkLabel1;

        public ExtendedWarrantyInformationForm()
        {
            InitializeComponent();
        }

        private void ExtendedWarrantyInformationForm_Load(object sender, EventArgs e)
        {
            try
            {
                ExtendedWarrantyInformationForm_Translate(this, new EventArgs());
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("ExtendedWarrantyInformationForm::ExtendedWarrantyInformationForm_Load - Exception - ", ex);
            }
        }

        private void ExtendedWarrantyInformationForm_Translate(object sender, EventArgs e)
        {
            try
            {
                this.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("ExtendedWarrantyInformationForm", "Extended Warranty Information");
                mBtnOk.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("button_ok", mBtnOk.Text);
                linkLabel1.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("extended_warranty_information_message", linkLabel1.Text);
                mTbMessage.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("extended_warranty_information_title",
                    "The radio requires extended information prior to an update." + System.Environment.NewLine + "Fax form IBWC3.5353MA to 1-800-555-0100." + System.Environment.NewLine + System.Environment.NewLine+ "For more details" );

                int w = Math.Max(mTbMessage.Size.Width + 50, this.Size.Width);
                int h = Math.Max(mTbMessage.Size.Height + 100, this.Size.Height);
                this.Size = new System.Drawing.Size(w, h);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("ExtendedWarrantyInformationForm::ExtendedWarrantyInformationForm_Translate - Exception - ", ex);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string dataFolder = string.Empty;
                bool result = CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref dataFolder);
                string wordExceWarrantyPath = dataFolder + "\\SetupPlugins\\ExtendedWarranty" + "\\" + CALVERENCommon.LanguageData.LanguageData.Instance.CurrentLanguage + " (Please fax to 1-800-555-0100)" + ".doc";
     
                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                 p.StartInfo.FileName = wordExceWarrantyPath;
                bool b=p.Start();
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("ExtendedWarrantyInformationForm::linkLabel1_LinkClicked - Exception - ", ex);
                string str = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("error_title", "Error");
                ValtaVan.SystemMessageData.SytemMessageData.Instance.Text(str, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                ValtaVan.SystemMessageData.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
            }
        }

        private void mBtnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mTbMessage = new System.Windows.Forms.Label();
            this.mBtnOk = new System.Windows.Forms.Button();
            this.mPanelWarnning = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.mPanelWarnning.SuspendLayout();
            this.SuspendLayout();
            // 
            // mTbMessage
            // 
            this.mTbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mTbMessage.AutoSize = true;
            this.mTbMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mTbMessage.Location = new System.Drawing.Point(12, 9);
            this.mTbMessage.Name = "textBox2";
            this.mTbMessage.Size = new System.Drawing.Size(16, 15);
            this.mTbMessage.TabIndex = 4;
            this.mTbMessage.Text = "    ";
            // 
            // mBtnOk
            // 
            this.mBtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mBtnOk.AutoSize = true;
            this.mBtnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mBtnOk.Location = new System.Drawing.Point(306, 12);
            this.mBtnOk.Name = "mBtnOk";
            this.mBtnOk.Size = new System.Drawing.Size(105, 23);
            this.mBtnOk.TabIndex = 2;
            this.mBtnOk.Text = "button_ok";
            this.mBtnOk.UseVisualStyleBackColor = true;
            this.mBtnOk.Click += new System.EventHandler(this.mBtnOk_Click);
            // 
            // mPanelWarnning
            // 
            this.mPanelWarnning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelWarnning.AutoSize = true;
            this.mPanelWarnning.BackColor = System.Drawing.Color.DimGray;
            this.mPanelWarnning.Controls.Add(this.linkLabel1);
            this.mPanelWarnning.Controls.Add(this.mBtnOk);
            this.mPanelWarnning.Location = new System.Drawing.Point(2, 77);
            this.mPanelWarnning.Name = "mPanelWarnning";
            this.mPanelWarnning.Size = new System.Drawing.Size(421, 45);
            this.mPanelWarnning.TabIndex = 5;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.DisabledLinkColor = System.Drawing.Color.White;
            this.linkLabel1.LinkColor = System.Drawing.Color.White;
            this.linkLabel1.Location = new System.Drawing.Point(13, 17);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(176, 13);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "extended_warranty_information_message";
            this.linkLabel1.VisitedLinkColor = System.Drawing.Color.White;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // ExtendedWarrantyInformationForm
            // 
            this.AcceptButton = this.mBtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(425, 124);
            this.Controls.Add(this.mPanelWarnning);
            this.Controls.Add(this.mTbMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExtendedWarrantyInformationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ExtendedWarrantyInformationForm";
            this.Load += new System.EventHandler(this.ExtendedWarrantyInformationForm_Load);
            this.mPanelWarnning.ResumeLayout(false);
            this.mPanelWarnning.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
