namespace ValtaVan.WriteMessageForm
{
    partial class WriteMessageForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WriteMessageForm));
            this.labelTitle = new System.Windows.Forms.Label();
            this.richTextBoxBody = new System.Windows.Forms.RichTextBox();
            this.richTextBoxSubject = new System.Windows.Forms.RichTextBox();
            this.richTextBoxHeader = new System.Windows.Forms.RichTextBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonTo = new System.Windows.Forms.Button();
            this.labelSubject = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(77, 44);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(46, 13);
            this.labelTitle.TabIndex = 16;
            this.labelTitle.Text = "Title";
            // 
            // richTextBoxBody
            // 
            this.richTextBoxBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxBody.BackColor = System.Drawing.Color.White;
            this.richTextBoxBody.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBoxBody.Location = new System.Drawing.Point(9, 70);
            this.richTextBoxBody.MaxLength = 5000;
            this.richTextBoxBody.Name = "richTextBoxBody";
            this.richTextBoxBody.Size = new System.Drawing.Size(608, 261);
            this.richTextBoxBody.TabIndex = 13;
            this.richTextBoxBody.Text = "";
            // 
            // richTextBoxSubject
            // 
            this.richTextBoxSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxSubject.Location = new System.Drawing.Point(142, 36);
            this.richTextBoxSubject.Multiline = false;
            this.richTextBoxSubject.Name = "richTextBoxSubject";
            this.richTextBoxSubject.Size = new System.Drawing.Size(475, 27);
            this.richTextBoxSubject.TabIndex = 18;
            this.richTextBoxSubject.Text = "";
            // 
            // richTextBoxHeader
            // 
            this.richTextBoxHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxHeader.Location = new System.Drawing.Point(142, 5);
            this.richTextBoxHeader.Multiline = false;
            this.richTextBoxHeader.Name = "richTextBoxHeader";
            this.richTextBoxHeader.ReadOnly = true;
            this.richTextBoxHeader.Size = new System.Drawing.Size(439, 27);
            this.richTextBoxHeader.TabIndex = 19;
            this.richTextBoxHeader.Text = "";
            // 
            // buttonSend
            // 
            this.buttonSend.BackColor = System.Drawing.Color.Transparent;
            this.buttonSend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSend.Image = global::ValtaVan.Properties.Resources.Send;
            this.buttonSend.Location = new System.Drawing.Point(9, 5);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(51, 60);
            this.buttonSend.TabIndex = 20;
            this.buttonSend.Text = "Send";
            this.buttonSend.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonSend.UseVisualStyleBackColor = false;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonTo
            // 
            this.buttonTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTo.Location = new System.Drawing.Point(587, 7);
            this.buttonTo.Name = "buttonTo";
            this.buttonTo.Size = new System.Drawing.Size(28, 23);
            this.buttonTo.TabIndex = 21;
            this.buttonTo.Text = "+";
            this.buttonTo.UseVisualStyleBackColor = true;
            this.buttonTo.Click += new System.EventHandler(this.buttonTo_Click);
            // 
            // labelSubject
            // 
            this.labelSubject.AutoSize = true;
            this.labelSubject.ForeColor = System.Drawing.Color.White;
            this.labelSubject.Location = new System.Drawing.Point(77, 12);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Size = new System.Drawing.Size(23, 13);
            this.labelSubject.TabIndex = 22;
            this.labelSubject.Text = "Subject";
            // 
            // WriteMessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.ClientSize = new System.Drawing.Size(627, 343);
            this.Controls.Add(this.labelSubject);
            this.Controls.Add(this.buttonTo);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.richTextBoxHeader);
            this.Controls.Add(this.richTextBoxSubject);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.richTextBoxBody);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WriteMessageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Message: Subject: ";
            this.Load += new System.EventHandler(this.Window_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.RichTextBox richTextBoxBody;
        private System.Windows.Forms.RichTextBox richTextBoxSubject;
        private System.Windows.Forms.RichTextBox richTextBoxHeader;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonTo;
        private System.Windows.Forms.Label labelSubject;
    }
}
