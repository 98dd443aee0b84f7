namespace CustomFrequenciesControl
{
    partial class CustomFrequencies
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
            this.components = new System.ComponentModel.Container();
            this.PanelRow1 = new System.Windows.Forms.Panel();
            this.checkBoxCheckAll = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.rbLine1 = new System.Windows.Forms.RadioButton();
            this.rbSonde1 = new System.Windows.Forms.RadioButton();
            this.PanelRow2 = new System.Windows.Forms.Panel();
            this.checkBoxCheckAllCD1 = new System.Windows.Forms.CheckBox();
            this.rbLine2 = new System.Windows.Forms.RadioButton();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.rbSonde2 = new System.Windows.Forms.RadioButton();
            this.PanelRow3 = new System.Windows.Forms.Panel();
            this.checkBoxCheckAllCD2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.rbLine3 = new System.Windows.Forms.RadioButton();
            this.rbSonde3 = new System.Windows.Forms.RadioButton();
            this.PanelRow4 = new System.Windows.Forms.Panel();
            this.checkBoxCheckAllCD3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.rbLine4 = new System.Windows.Forms.RadioButton();
            this.rbSonde4 = new System.Windows.Forms.RadioButton();
            this.PanelRow5 = new System.Windows.Forms.Panel();
            this.checkBoxCheckAllCD4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.rbSonde5 = new System.Windows.Forms.RadioButton();
            this.rbLine5 = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.PanelRow1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.PanelRow2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            this.PanelRow3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            this.PanelRow4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            this.PanelRow5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelRow1
            // 
            this.PanelRow1.Controls.Add(this.checkBoxCheckAll);
            this.PanelRow1.Controls.Add(this.checkBox1);
            this.PanelRow1.Controls.Add(this.numericUpDown1);
            this.PanelRow1.Controls.Add(this.rbLine1);
            this.PanelRow1.Controls.Add(this.rbSonde1);
            this.PanelRow1.Location = new System.Drawing.Point(14, 5);
            this.PanelRow1.Name = "PanelRow1";
            this.PanelRow1.Size = new System.Drawing.Size(493, 21);
            this.PanelRow1.TabIndex = 0;
            // 
            // checkBoxCheckAll
            // 
            this.checkBoxCheckAll.AutoSize = true;
            this.checkBoxCheckAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.checkBoxCheckAll.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxCheckAll.Enabled = false;
            this.checkBoxCheckAll.Location = new System.Drawing.Point(422, 3);
            this.checkBoxCheckAll.Name = "checkBoxCheckAll";
            this.checkBoxCheckAll.Size = new System.Drawing.Size(41, 17);
            this.checkBoxCheckAll.TabIndex = 5;
            this.checkBoxCheckAll.Text = "označit vše";
            this.checkBoxCheckAll.UseVisualStyleBackColor = true;
            this.checkBoxCheckAll.CheckedChanged += new System.EventHandler(this.checkBoxCheckAll_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(3, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(152, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("checkBoxChannel", "Kanál (nastav. frekvence):");
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(161, 1);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // rbLine1
            // 
            this.rbLine1.AutoSize = true;
            this.rbLine1.Location = new System.Drawing.Point(298, 3);
            this.rbLine1.Name = "rbLine1";
            this.rbLine1.Size = new System.Drawing.Size(57, 17);
            this.rbLine1.TabIndex = 2;
            this.rbLine1.TabStop = true;
            this.rbLine1.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonLine", "Linky VN (50-1000)");
            this.rbLine1.UseVisualStyleBackColor = true;
            this.rbLine1.CheckedChanged += new System.EventHandler(this.rbLine1_CheckedChanged);
            // 
            // rbSonde1
            // 
            this.rbSonde1.AutoSize = true;
            this.rbSonde1.Location = new System.Drawing.Point(360, 3);
            this.rbSonde1.Name = "rbSonde1";
            this.rbSonde1.Size = new System.Drawing.Size(50, 17);
            this.rbSonde1.TabIndex = 3;
            this.rbSonde1.TabStop = true;
            this.rbSonde1.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonSonde", "Sonda VN-1 (220-679)");
            this.rbSonde1.UseVisualStyleBackColor = true;
            this.rbSonde1.CheckedChanged += new System.EventHandler(this.rbSonde1_CheckedChanged);
            // 
            // PanelRow2
            // 
            this.PanelRow2.Controls.Add(this.checkBoxCheckAllCD1);
            this.PanelRow2.Controls.Add(this.rbSonde2);
            this.PanelRow2.Controls.Add(this.checkBox2);
            this.PanelRow2.Controls.Add(this.numericUpDown2);
            this.PanelRow2.Controls.Add(this.rbLine2);
            this.PanelRow2.Location = new System.Drawing.Point(14, 29);
            this.PanelRow2.Name = "PanelRow2";
            this.PanelRow2.Size = new System.Drawing.Size(492, 21);
            this.PanelRow2.TabIndex = 1;
            // 
            // checkBoxCheckAllCD1
            // 
            this.checkBoxCheckAllCD1.AutoSize = true;
            this.checkBoxCheckAllCD1.Enabled = false;
            this.checkBoxCheckAllCD1.Location = new System.Drawing.Point(422, 3);
            this.checkBoxCheckAllCD1.Name = "checkBoxCheckAllCD1";
            this.checkBoxCheckAllCD1.Size = new System.Drawing.Size(41, 17);
            this.checkBoxCheckAllCD1.TabIndex = 6;
            this.checkBoxCheckAllCD1.Text = "označit vše";
            this.checkBoxCheckAllCD1.UseVisualStyleBackColor = true;
            this.checkBoxCheckAllCD1.CheckedChanged += new System.EventHandler(this.checkBoxCheckAllCD1_CheckedChanged);
            // 
            // rbLine2
            // 
            this.rbLine2.AutoSize = true;
            this.rbLine2.Location = new System.Drawing.Point(298, 3);
            this.rbLine2.Name = "rbLine2";
            this.rbLine2.Size = new System.Drawing.Size(57, 17);
            this.rbLine2.TabIndex = 2;
            this.rbLine2.TabStop = true;
            this.rbLine2.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonLine", "Linky VN (50-1000)");
            this.rbLine2.UseVisualStyleBackColor = true;
            this.rbLine2.CheckedChanged += new System.EventHandler(this.rbLine2_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(3, 3);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(152, 17);
            this.checkBox2.TabIndex = 0;
            this.checkBox2.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("checkBoxChannel", "Kanál (nastav. frekvence):");
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBoxX_CheckedChanged);
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(161, 1);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown2.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown2.TabIndex = 1;
            this.numericUpDown2.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
            // 
            // rbSonde2
            // 
            this.rbSonde2.AutoSize = true;
            this.rbSonde2.Location = new System.Drawing.Point(360, 3);
            this.rbSonde2.Name = "rbSonde2";
            this.rbSonde2.Size = new System.Drawing.Size(50, 17);
            this.rbSonde2.TabIndex = 3;
            this.rbSonde2.TabStop = true;
            this.rbSonde2.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonSonde", "Sonda VN-1 (220-679)");
            this.rbSonde2.UseVisualStyleBackColor = true;
            this.rbSonde2.CheckedChanged += new System.EventHandler(this.rbSonde2_CheckedChanged);
            // 
            // PanelRow3
            // 
            this.PanelRow3.Controls.Add(this.checkBoxCheckAllCD2);
            this.PanelRow3.Controls.Add(this.rbSonde3);
            this.PanelRow3.Controls.Add(this.checkBox3);
            this.PanelRow3.Controls.Add(this.numericUpDown3);
            this.PanelRow3.Controls.Add(this.rbLine3);
            this.PanelRow3.Location = new System.Drawing.Point(14, 53);
            this.PanelRow3.Name = "PanelRow3";
            this.PanelRow3.Size = new System.Drawing.Size(492, 21);
            this.PanelRow3.TabIndex = 2;
            // 
            // checkBoxCheckAllCD2
            // 
            this.checkBoxCheckAllCD2.AutoSize = true;
            this.checkBoxCheckAllCD2.Enabled = false;
            this.checkBoxCheckAllCD2.Location = new System.Drawing.Point(422, 3);
            this.checkBoxCheckAllCD2.Name = "checkBoxCheckAllCD2";
            this.checkBoxCheckAllCD2.Size = new System.Drawing.Size(41, 17);
            this.checkBoxCheckAllCD2.TabIndex = 6;
            this.checkBoxCheckAllCD2.Text = "označit vše";
            this.checkBoxCheckAllCD2.UseVisualStyleBackColor = true;
            this.checkBoxCheckAllCD2.CheckedChanged += new System.EventHandler(this.checkBoxCheckAllCD2_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(3, 3);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(152, 17);
            this.checkBox3.TabIndex = 0;
            this.checkBox3.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("checkBoxChannel", "Kanál (nastav. frekvence):");
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.Location = new System.Drawing.Point(161, 1);
            this.numericUpDown3.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown3.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown3.TabIndex = 1;
            this.numericUpDown3.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown3.ValueChanged += new System.EventHandler(this.numericUpDown3_ValueChanged);
            // 
            // rbLine3
            // 
            this.rbLine3.AutoSize = true;
            this.rbLine3.Location = new System.Drawing.Point(298, 3);
            this.rbLine3.Name = "rbLine3";
            this.rbLine3.Size = new System.Drawing.Size(57, 17);
            this.rbLine3.TabIndex = 2;
            this.rbLine3.TabStop = true;
            this.rbLine3.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonLine", "Linky VN (50-1000)");
            this.rbLine3.UseVisualStyleBackColor = true;
            this.rbLine3.CheckedChanged += new System.EventHandler(this.rbLine3_CheckedChanged);
            // 
            // rbSonde3
            // 
            this.rbSonde3.AutoSize = true;
            this.rbSonde3.Location = new System.Drawing.Point(360, 3);
            this.rbSonde3.Name = "rbSonde3";
            this.rbSonde3.Size = new System.Drawing.Size(50, 17);
            this.rbSonde3.TabIndex = 3;
            this.rbSonde3.TabStop = true;
            this.rbSonde3.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonSonde", "Sonda VN-1 (220-679)");
            this.rbSonde3.UseVisualStyleBackColor = true;
            this.rbSonde3.CheckedChanged += new System.EventHandler(this.rbSonde3_CheckedChanged);
            // 
            // PanelRow4
            // 
            this.PanelRow4.Controls.Add(this.checkBoxCheckAllCD3);
            this.PanelRow4.Controls.Add(this.rbLine4);
            this.PanelRow4.Controls.Add(this.checkBox4);
            this.PanelRow4.Controls.Add(this.numericUpDown4);
            this.PanelRow4.Controls.Add(this.rbSonde4);
            this.PanelRow4.Location = new System.Drawing.Point(14, 77);
            this.PanelRow4.Name = "PanelRow4";
            this.PanelRow4.Size = new System.Drawing.Size(492, 21);
            this.PanelRow4.TabIndex = 3;
            // 
            // checkBoxCheckAllCD3
            // 
            this.checkBoxCheckAllCD3.AutoSize = true;
            this.checkBoxCheckAllCD3.Enabled = false;
            this.checkBoxCheckAllCD3.Location = new System.Drawing.Point(422, 2);
            this.checkBoxCheckAllCD3.Name = "checkBoxCheckAllCD3";
            this.checkBoxCheckAllCD3.Size = new System.Drawing.Size(41, 17);
            this.checkBoxCheckAllCD3.TabIndex = 6;
            this.checkBoxCheckAllCD3.Text = "označit vše";
            this.checkBoxCheckAllCD3.UseVisualStyleBackColor = true;
            this.checkBoxCheckAllCD3.CheckedChanged += new System.EventHandler(this.checkBoxCheckAllCD3_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(3, 2);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(152, 17);
            this.checkBox4.TabIndex = 0;
            this.checkBox4.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("checkBoxChannel", "Kanál (nastav. frekvence):");
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.Location = new System.Drawing.Point(161, 0);
            this.numericUpDown4.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown4.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown4.TabIndex = 1;
            this.numericUpDown4.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown4.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);
            // 
            // rbLine4
            // 
            this.rbLine4.AutoSize = true;
            this.rbLine4.Location = new System.Drawing.Point(298, 2);
            this.rbLine4.Name = "rbLine4";
            this.rbLine4.Size = new System.Drawing.Size(57, 17);
            this.rbLine4.TabIndex = 2;
            this.rbLine4.TabStop = true;
            this.rbLine4.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonLine", "Linky VN (50-1000)");
            this.rbLine4.UseVisualStyleBackColor = true;
            this.rbLine4.CheckedChanged += new System.EventHandler(this.rbLine4_CheckedChanged);
            // 
            // rbSonde4
            // 
            this.rbSonde4.AutoSize = true;
            this.rbSonde4.Location = new System.Drawing.Point(360, 2);
            this.rbSonde4.Name = "rbSonde4";
            this.rbSonde4.Size = new System.Drawing.Size(50, 17);
            this.rbSonde4.TabIndex = 3;
            this.rbSonde4.TabStop = true;
            this.rbSonde4.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonSonde", "Sonda VN-1 (220-679)");
            this.rbSonde4.UseVisualStyleBackColor = true;
            this.rbSonde4.CheckedChanged += new System.EventHandler(this.rbSonde4_CheckedChanged);
            // 
            // PanelRow5
            // 
            this.PanelRow5.Controls.Add(this.checkBoxCheckAllCD4);
            this.PanelRow5.Controls.Add(this.rbSonde5);
            this.PanelRow5.Controls.Add(this.checkBox5);
            this.PanelRow5.Controls.Add(this.numericUpDown5);
            this.PanelRow5.Controls.Add(this.rbLine5);
            this.PanelRow5.Location = new System.Drawing.Point(14, 100);
            this.PanelRow5.Name = "PanelRow5";
            this.PanelRow5.Size = new System.Drawing.Size(492, 21);
            this.PanelRow5.TabIndex = 4;
            // 
            // checkBoxCheckAllCD4
            // 
            this.checkBoxCheckAllCD4.AutoSize = true;
            this.checkBoxCheckAllCD4.Enabled = false;
            this.checkBoxCheckAllCD4.Location = new System.Drawing.Point(422, 1);
            this.checkBoxCheckAllCD4.Name = "checkBoxCheckAllCD4";
            this.checkBoxCheckAllCD4.Size = new System.Drawing.Size(41, 17);
            this.checkBoxCheckAllCD4.TabIndex = 6;
            this.checkBoxCheckAllCD4.Text = "označit vše";
            this.checkBoxCheckAllCD4.UseVisualStyleBackColor = true;
            this.checkBoxCheckAllCD4.CheckedChanged += new System.EventHandler(this.checkBoxCheckAllCD4_CheckedChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(3, 1);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(152, 17);
            this.checkBox5.TabIndex = 0;
            this.checkBox5.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("checkBoxChannel", "Kanál (nastav. frekvence):");
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.Location = new System.Drawing.Point(161, 1);
            this.numericUpDown5.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown5.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown5.TabIndex = 1;
            this.numericUpDown5.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown5.ValueChanged += new System.EventHandler(this.numericUpDown5_ValueChanged);
            // 
            // rbSonde5
            // 
            this.rbSonde5.AutoSize = true;
            this.rbSonde5.Location = new System.Drawing.Point(360, 1);
            this.rbSonde5.Name = "rbSonde5";
            this.rbSonde5.Size = new System.Drawing.Size(50, 17);
            this.rbSonde5.TabIndex = 3;
            this.rbSonde5.TabStop = true;
            this.rbSonde5.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonSonde", "Sonda VN-1 (220-679)");
            this.rbSonde5.UseVisualStyleBackColor = true;
            this.rbSonde5.CheckedChanged += new System.EventHandler(this.rbSonde5_CheckedChanged);
            // 
            // rbLine5
            // 
            this.rbLine5.AutoSize = true;
            this.rbLine5.Location = new System.Drawing.Point(298, 1);
            this.rbLine5.Name = "rbLine5";
            this.rbLine5.Size = new System.Drawing.Size(57, 17);
            this.rbLine5.TabIndex = 2;
            this.rbLine5.TabStop = true;
            this.rbLine5.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("radioButtonLine", "Linky VN (50-1000)");
            this.rbLine5.UseVisualStyleBackColor = true;
            this.rbLine5.CheckedChanged += new System.EventHandler(this.rbLine5_CheckedChanged);
            // 
            // CustomFrequencies
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.PanelRow1);
            this.Controls.Add(this.PanelRow5);
            this.Controls.Add(this.PanelRow2);
            this.Controls.Add(this.PanelRow4);
            this.Controls.Add(this.PanelRow3);
            this.Name = "CustomFrequencies";
            this.Size = new System.Drawing.Size(518, 126);
            this.Load += new System.EventHandler(this.CustomFrequencies_Load);
            this.PanelRow1.ResumeLayout(false);
            this.PanelRow1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.PanelRow2.ResumeLayout(false);
            this.PanelRow2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            this.PanelRow3.ResumeLayout(false);
            this.PanelRow3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            this.PanelRow4.ResumeLayout(false);
            this.PanelRow4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            this.PanelRow5.ResumeLayout(false);
            this.PanelRow5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PanelRow1;
        private System.Windows.Forms.CheckBox checkBoxCheckAll;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.RadioButton rbLine1;
        private System.Windows.Forms.RadioButton rbSonde1;
        private System.Windows.Forms.Panel PanelRow2;
        private System.Windows.Forms.CheckBox checkBoxCheckAllCD1;
        private System.Windows.Forms.RadioButton rbLine2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.RadioButton rbSonde2;
        private System.Windows.Forms.Panel PanelRow3;
        private System.Windows.Forms.CheckBox checkBoxCheckAllCD2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.RadioButton rbLine3;
        private System.Windows.Forms.RadioButton rbSonde3;
        private System.Windows.Forms.Panel PanelRow4;
        private System.Windows.Forms.CheckBox checkBoxCheckAllCD3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.RadioButton rbLine4;
        private System.Windows.Forms.RadioButton rbSonde4;
        private System.Windows.Forms.Panel PanelRow5;
        private System.Windows.Forms.CheckBox checkBoxCheckAllCD4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.RadioButton rbSonde5;
        private System.Windows.Forms.RadioButton rbLine5;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
