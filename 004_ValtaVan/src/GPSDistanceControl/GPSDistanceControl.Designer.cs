using System;

namespace ValtaVan.GPSDistanceControl
{
    public class GPSDistanceControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button mBtnOk;
        private System.Windows.Forms.RadioButton mRbCustom1;
        private System.Windows.Forms.RadioButton mRbCustom;
        private System.Windows.Forms.GroupBox mGbSelectRadio;
        private bool mIsGpsDistanceEvent;
        private event ValtaVan.Event.GpsDistanceEventHandler GpsDistanceEventHandle;

        public GPSDistanceControl()
        {
            InitializeComponent();
            mIsGpsDistanceEvent = false;
            mRbCustom.Checked = true;
        }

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mBtnOk = new System.Windows.Forms.Button();
            this.mRbCustom1 = new System.Windows.Forms.RadioButton();
            this.mRbCustom = new System.Windows.Forms.RadioButton();
            this.mGbSelectRadio = new System.Windows.Forms.GroupBox();
            this.mGbSelectRadio.SuspendLayout();
            this.SuspendLayout();
            // 
            // mBtnOk
            // 
            this.mBtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mBtnOk.FlatAppearance.BorderSize = 0;
            this.mBtnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mBtnOk.Image = global::ValtaVan.Properties.Resources.Apply;
            this.mBtnOk.Location = new System.Drawing.Point(282, 9);
            this.mBtnOk.Name = "mBtnOk";
            this.mBtnOk.Size = new System.Drawing.Size(28, 25);
            this.mBtnOk.TabIndex = 3;
            this.mBtnOk.UseVisualStyleBackColor = true;
            this.mBtnOk.Click += new System.EventHandler(this.mBtnOk_Click);
            // 
            // mRbCustom1
            // 
            this.mRbCustom1.AutoSize = true;
            this.mRbCustom1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mRbCustom1.Location = new System.Drawing.Point(147, 16);
            this.mRbCustom1.Name = "mRbCustom1";
            this.mRbCustom1.Size = new System.Drawing.Size(71, 17);
            this.mRbCustom1.TabIndex = 5;
            this.mRbCustom1.TabStop = true;
            this.mRbCustom1.Text = "From the first point";
            this.mRbCustom1.UseVisualStyleBackColor = true;
            // 
            // mRbCustom
            // 
            this.mRbCustom.AutoSize = true;
            this.mRbCustom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mRbCustom.Location = new System.Drawing.Point(19, 16);
            this.mRbCustom.Name = "mRbCustom";
            this.mRbCustom.Size = new System.Drawing.Size(93, 17);
            this.mRbCustom.TabIndex = 6;
            this.mRbCustom.TabStop = true;
            this.mRbCustom.Text = "From the previous point";
            this.mRbCustom.UseVisualStyleBackColor = true;
            // 
            // mGbSelectRadio
            // 
            this.mGbSelectRadio.Controls.Add(this.mRbCustom);
            this.mGbSelectRadio.Controls.Add(this.mRbCustom1);
            this.mGbSelectRadio.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mGbSelectRadio.Location = new System.Drawing.Point(9, 0);
            this.mGbSelectRadio.Name = "mGbSelectRadio";
            this.mGbSelectRadio.Size = new System.Drawing.Size(269, 42);
            this.mGbSelectRadio.TabIndex = 7;
            this.mGbSelectRadio.TabStop = false;
            this.mGbSelectRadio.Text = "Distance";
            // 
            // GPSDistanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.mBtnOk);
            this.Controls.Add(this.mGbSelectRadio);
            this.Name = "GPSDistanceControl";
            this.Size = new System.Drawing.Size(318, 46);
            this.mGbSelectRadio.ResumeLayout(false);
            this.mGbSelectRadio.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Return)
                mBtnOk.PerformClick();
            return base.ProcessDialogKey(keyData);
        }

         public void SetGpsDistanceEvent(ValtaVan.Event.GpsDistanceEventHandler referenceEvent)
        {
            try
            {
                mIsGpsDistanceEvent = true;
                GpsDistanceEventHandle += new Event.GpsDistanceEventHandler(referenceEvent);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("GPSDistanceControl::SetGpsDistanceEvent - Exception - ", ex);
            }
        }
        private void mBtnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (mIsGpsDistanceEvent == false)
                    return;
                GpsDistanceEventHandle(this, new Event.GpsDistanceEventArgs(mRbCustom.Checked));
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("GPSDistanceControl::mBtnOk_Click - Exception - ", ex);
            }
        }
    }
}
