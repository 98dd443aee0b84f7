namespace ValtaVan.FilterForm
{
    partial class FilterForm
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
            this.mFilterLabel = new System.Windows.Forms.Label();
            this.mFilterTextBox = new System.Windows.Forms.TextBox();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mFilterLabel
            // 
            this.mFilterLabel.AutoSize = true;
            this.mFilterLabel.Location = new System.Drawing.Point(12, 12);
            this.mFilterLabel.Name = "mFilterLabel";
            this.mFilterLabel.Text = "Show the lines that contain:";
            // 
            // mFilterTextBox
            // 
            this.mFilterTextBox.Location = new System.Drawing.Point(12, 32);
            this.mFilterTextBox.Name = "mFilterTextBox";
            this.mFilterTextBox.Size = new System.Drawing.Size(260, 20);
            this.mFilterTextBox.TabIndex = 0;
            // 
            // mOKButton
            // 
            this.mOKButton.Location = new System.Drawing.Point(116, 64);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(75, 23);
            this.mOKButton.TabIndex = 1;
            this.mOKButton.Text = "OK";
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(197, 64);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 23);
            this.mCancelButton.TabIndex = 2;
            this.mCancelButton.Text = "Cancel";
            // 
            // FilterForm
            // 
            this.AcceptButton = this.mOKButton;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(284, 99);
            this.Controls.Add(this.mFilterLabel);
            this.Controls.Add(this.mFilterTextBox);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "FilterForm";
            this.Text = "Filter";
            this.Load += new System.EventHandler(this.FilterForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label mFilterLabel;
        private System.Windows.Forms.TextBox mFilterTextBox;
        private System.Windows.Forms.Button mOKButton;
        private System.Windows.Forms.Button mCancelButton;
    }
}
