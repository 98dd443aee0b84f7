/*
 * A modal dialog for editing a survey's name, its date and time, and whether its results are
 * deleted on a reset. The caller must call Initialise before showing the form, because the results
 * are only sent back when that call has run. Load fills in localized text, reads the delete flag
 * from the registry, and sets a default time of 12:00:00 on the current UTC day. Ticking the
 * checkbox writes the registry at once, while the name and date-time go out through the stored
 * handler only when the form closes with OK. Every handler catches its exceptions and logs them
 * instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValtaVan.Event;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.EditSurveyDetailsForm {
    /// <summary>
    /// WinForms dialog whose layout is built in InitializeComponent; the spinners are limited to
    /// 0–23 and 0–59, so the DateTime built on closing cannot go out of range.
    /// </summary>
    public class EditSurveyDetailsForm : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox m_richTextBoxSurveyName;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DateTimePicker m_dateTimePicker;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Label m_nameLabel;
        private System.Windows.Forms.Label m_dateLabel;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Despite its name, this spinner holds the hour: its maximum is 23, it sits under the
        /// "Hour" label and it feeds the hour argument on closing.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_secUpDown2;
        private System.Windows.Forms.NumericUpDown m_secUpDown;
        private System.Windows.Forms.NumericUpDown m_minUpDown;
        private System.Windows.Forms.Label m_tlabel1;
        private System.Windows.Forms.Label m_tlabel2;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Shows the "Hour" caption above m_secUpDown2.
        /// </summary>
        private System.Windows.Forms.Label m_secondLabel;
        private System.Windows.Forms.Label secLabel;
        private System.Windows.Forms.Label m_minuteLabel;
        private System.Windows.Forms.CheckBox m_deleteSurveyCheck;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// Indicates whether the form has been initialised and results are to be sent back on closing.
        /// </summary>
        bool m_bRTC;

        /// <summary>
        /// The 'survey details' event handler.
        /// </summary>
        SurveyDetailsEventHandler m_surveyDetailsEventHandler;

        CALVERENCommon.CommonData.Date date1;
        CALVERENCommon.CommonData.Time time;


        /// <summary>
        /// Constructor. Initialises UI. 
        /// </summary>
        public EditSurveyDetailsForm() 
        {
            // A failure here is only logged, so the form can exist with some controls not yet
            // created.
            try {
                InitializeComponent();
                m_bRTC = false;
                date1 = new CALVERENCommon.CommonData.Date();
                time = new CALVERENCommon.CommonData.Time();
            } catch (Exception ex) { CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::EditSurveyDetailsForm() - Exception raised ",ex); }

        }//EditSurveyDetailsForm()

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components owns the tooltip, so disposing it releases the tooltip as well.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose()

        /// <summary>
        /// Initialises UI.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSurveyDetailsForm));
            this.m_richTextBoxSurveyName = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_nameLabel = new System.Windows.Forms.Label();
            this.m_dateLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.m_deleteSurveyCheck = new System.Windows.Forms.CheckBox();
            this.m_secUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.m_secUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_minUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_tlabel1 = new System.Windows.Forms.Label();
            this.m_tlabel2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_secondLabel = new System.Windows.Forms.Label();
            this.secLabel = new System.Windows.Forms.Label();
            this.m_minuteLabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_secUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_secUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_minUpDown)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_richTextBoxSurveyName
            // 
            this.m_richTextBoxSurveyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_richTextBoxSurveyName.BackColor = System.Drawing.Color.White;
            this.m_richTextBoxSurveyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_richTextBoxSurveyName.Location = new System.Drawing.Point(0, 20);
            this.m_richTextBoxSurveyName.MaxLength = 50;
            this.m_richTextBoxSurveyName.Multiline = false;
            this.m_richTextBoxSurveyName.Name = "m_richTextBoxSurveyName";
            this.m_richTextBoxSurveyName.Size = new System.Drawing.Size(488, 30);
            this.m_richTextBoxSurveyName.TabIndex = 3;
            this.m_richTextBoxSurveyName.Text = "";
            // 
            // m_dateTimePicker
            // 
            this.m_dateTimePicker.CustomFormat = "dd MMMMMM yyyy";
            this.m_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_dateTimePicker.Location = new System.Drawing.Point(16, 25);
            this.m_dateTimePicker.Name = "m_dateTimePicker";
            this.m_dateTimePicker.Size = new System.Drawing.Size(117, 20);
            this.m_dateTimePicker.TabIndex = 4;
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Location = new System.Drawing.Point(326, 11);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(71, 23);
            this.m_okButton.TabIndex = 5;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // m_nameLabel
            // 
            this.m_nameLabel.AutoSize = true;
            this.m_nameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_nameLabel.Location = new System.Drawing.Point(3, 4);
            this.m_nameLabel.Name = "m_nameLabel";
            this.m_nameLabel.Size = new System.Drawing.Size(99, 13);
            this.m_nameLabel.TabIndex = 6;
            this.m_nameLabel.Text = "Name of survey";
            // 
            // m_dateLabel
            // 
            this.m_dateLabel.AutoSize = true;
            this.m_dateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dateLabel.Location = new System.Drawing.Point(5, 7);
            this.m_dateLabel.Name = "m_dateLabel";
            this.m_dateLabel.Size = new System.Drawing.Size(149, 13);
            this.m_dateLabel.TabIndex = 7;
            this.m_dateLabel.Text = "Date and time of survey:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.DimGray;
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.m_deleteSurveyCheck);
            this.panel1.Controls.Add(this.m_okButton);
            this.panel1.Location = new System.Drawing.Point(1, 111);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(487, 45);
            this.panel1.TabIndex = 8;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(406, 11);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(71, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // m_deleteSurveyCheck
            // 
            this.m_deleteSurveyCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_deleteSurveyCheck.AutoSize = true;
            this.m_deleteSurveyCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_deleteSurveyCheck.ForeColor = System.Drawing.Color.White;
            this.m_deleteSurveyCheck.Location = new System.Drawing.Point(13, 15);
            this.m_deleteSurveyCheck.Name = "m_deleteSurveyCheck";
            this.m_deleteSurveyCheck.Size = new System.Drawing.Size(239, 17);
            this.m_deleteSurveyCheck.TabIndex = 6;
            this.m_deleteSurveyCheck.Text = "Automatically delete survey results upon a reset";
            this.m_deleteSurveyCheck.UseVisualStyleBackColor = true;
            this.m_deleteSurveyCheck.CheckedChanged += new System.EventHandler(this.m_deleteSurveyCheck_CheckedChanged);
            // 
            // m_secUpDown2
            // 
            this.m_secUpDown2.Location = new System.Drawing.Point(323, 24);
            this.m_secUpDown2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.m_secUpDown2.Name = "m_secUpDown2";
            this.m_secUpDown2.Size = new System.Drawing.Size(40, 20);
            this.m_secUpDown2.TabIndex = 9;
            // 
            // m_secUpDown
            // 
            this.m_secUpDown.Location = new System.Drawing.Point(438, 24);
            this.m_secUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_secUpDown.Name = "m_secUpDown";
            this.m_secUpDown.Size = new System.Drawing.Size(40, 20);
            this.m_secUpDown.TabIndex = 10;
            // 
            // m_minUpDown
            // 
            this.m_minUpDown.Location = new System.Drawing.Point(380, 24);
            this.m_minUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_minUpDown.Name = "m_minUpDown";
            this.m_minUpDown.Size = new System.Drawing.Size(40, 20);
            this.m_minUpDown.TabIndex = 11;
            // 
            // m_minLabel
            // 
            this.m_tlabel1.AutoSize = true;
            this.m_tlabel1.Location = new System.Drawing.Point(366, 28);
            this.m_tlabel1.Name = "m_minLabel";
            this.m_tlabel1.Size = new System.Drawing.Size(10, 13);
            this.m_tlabel1.TabIndex = 12;
            this.m_tlabel1.Text = ":";
            // 
            // m_tlabel2
            // 
            this.m_tlabel2.AutoSize = true;
            this.m_tlabel2.Location = new System.Drawing.Point(424, 28);
            this.m_tlabel2.Name = "m_tlabel2";
            this.m_tlabel2.Size = new System.Drawing.Size(10, 13);
            this.m_tlabel2.TabIndex = 13;
            this.m_tlabel2.Text = ":";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.panel2.Controls.Add(this.m_secondLabel);
            this.panel2.Controls.Add(this.secLabel);
            this.panel2.Controls.Add(this.m_minuteLabel);
            this.panel2.Controls.Add(this.m_dateLabel);
            this.panel2.Controls.Add(this.m_tlabel2);
            this.panel2.Controls.Add(this.m_dateTimePicker);
            this.panel2.Controls.Add(this.m_tlabel1);
            this.panel2.Controls.Add(this.m_secUpDown2);
            this.panel2.Controls.Add(this.m_minUpDown);
            this.panel2.Controls.Add(this.m_secUpDown);
            this.panel2.Location = new System.Drawing.Point(1, 55);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(487, 58);
            this.panel2.TabIndex = 14;
            // 
            // legend3Label
            // 
            this.m_secondLabel.AutoSize = true;
            this.m_secondLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_secondLabel.Location = new System.Drawing.Point(329, 7);
            this.m_secondLabel.Name = "legend3Label";
            this.m_secondLabel.Size = new System.Drawing.Size(31, 13);
            this.m_secondLabel.TabIndex = 16;
            this.m_secondLabel.Text = "Hour";
            // 
            // legend4Label
            // 
            this.secLabel.AutoSize = true;
            this.secLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secLabel.Location = new System.Drawing.Point(444, 7);
            this.secLabel.Name = "legend4Label";
            this.secLabel.Size = new System.Drawing.Size(27, 13);
            this.secLabel.TabIndex = 15;
            this.secLabel.Text = "Sec";
            // 
            // legend2Label
            // 
            this.m_minuteLabel.AutoSize = true;
            this.m_minuteLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_minuteLabel.Location = new System.Drawing.Point(385, 7);
            this.m_minuteLabel.Name = "legend2Label";
            this.m_minuteLabel.Size = new System.Drawing.Size(29, 13);
            this.m_minuteLabel.TabIndex = 14;
            this.m_minuteLabel.Text = "Min";
            // 
            // EditSurveyDetailsForm
            // 
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(489, 156);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_nameLabel);
            this.Controls.Add(this.m_richTextBoxSurveyName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSurveyDetailsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mr.X Data Capture - Edit survey details";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditSurveyDetailsForm_FormClosing);
            this.Load += new System.EventHandler(this.EditSurveyDetailsForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_secUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_secUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_minUpDown)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }//InitializeComponent();

        /// <summary>
        /// Opens and initialises UI.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void EditSurveyDetailsForm_Load(object sender, EventArgs e) {
            try {
                // Called directly so the localized captions replace the designer's English text
                // before the form is first shown.
                LanguageChangeEventHandlerLanguageChangeEventHandler(this, new EventArgs());

                // Starts as "True" so the box comes up ticked if the registry lookup leaves the
                // ref argument unchanged.
                String deleteSurveyData = true.ToString();
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDeleteSurveyData(ref deleteSurveyData);
                // Convert.ToBoolean accepts only "True" or "False" text, ignoring case; anything
                // else throws, the error is logged, and the date and spinner defaults below are
                // skipped. Moving Checked away from its designer default of false raises
                // CheckedChanged, which writes the same value back to the registry.
                m_deleteSurveyCheck.Checked = Convert.ToBoolean(deleteSurveyData);
                // Only the year, month and day of this UTC value are used on closing; the time
                // comes from the three spinners.
                m_dateTimePicker.Value = DateTime.UtcNow;

                // The default time is 12:00:00, which is also the value sent in RTC mode, where
                // the spinners are hidden.
                m_secUpDown2.Value = 12;
                m_minUpDown.Value = 0;
                m_secUpDown.Value = 0;

            } catch (Exception ex) { ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::EditSurveyDetailsForm_Load() - Exception raised ", ex); }
        }//EditSurveyDetailsForm_Load()

        /// <summary>
        /// Invoked when the language changes. Updates UI.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments (empty).</param>
        private void LanguageChangeEventHandlerLanguageChangeEventHandler(object sender, EventArgs e) {
            // Each caption is looked up by a section name and a key, and the result is assigned as
            // it comes back.
            try {
                this.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("EditSurveyForm" ,"WindowTitle");
                m_nameLabel.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("SurveyDetLangTag", "Name of survey");
                m_dateLabel.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("EditSurveyForm", "Date and time of survey:");
                m_deleteSurveyCheck.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("EditSurveyForm", "Automatically delete survey results upon a reset");
                m_okButton.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("SurveyDetLangTag", "OK");
                cancelButton.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("EditSurveyForm", "Cancel");
                m_secondLabel.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("EditSurveyForm", "Hour");
                secLabel.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("EditSurveyForm", "Sec");
                m_minuteLabel.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("EditSurveyForm", "Min");
                toolTip1.SetToolTip(this.m_richTextBoxSurveyName, CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("MainLangTag", "Tooltip_16"));

            } catch (Exception ex) { ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::LanguageChangeEventHandlerLanguageChangeEventHandler() - Exception raised ", ex); }
        }//LanguageChangeEventHandlerLanguageChangeEventHandler()



        /// <summary>
        /// Initialises UI. 
        /// </summary>
        /// <param name="bRTC">Indicates whether UI is launched in RTC mode.</param>
        /// <param name="surveyDetailsEvent">The 'survey details' event to track.</param>
        public void Initialise(bool bRTC, SurveyDetailsEventHandler surveyDetailsEvent)
        {
            // If surveyDetailsEvent is null, its Invoke throws a NullReferenceException that is
            // logged here after m_bRTC is already set.
            try {
                //if running in RTC, hide the date and time row
                if (bRTC) {
                    // panel1 is anchored to the bottom, so when the form is made 53 pixels shorter
                    // the button bar moves up into the space the hidden panel leaves.
                    panel2.Visible = false;
                    this.Height = this.Height - 53;
                }
                // Set whatever bRTC is; FormClosing uses this field to decide whether to send
                // results back, so a form shown without calling Initialise sends nothing.
                m_bRTC = true;
                m_surveyDetailsEventHandler = new SurveyDetailsEventHandler(surveyDetailsEvent.Invoke);
            } catch (Exception ex) { ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::Initialise() - Exception raised ", ex); }

        }//Initialise()

        /// <summary>
        /// Updates the delete survey flag in the registry.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void m_deleteSurveyCheck_CheckedChanged(object sender, EventArgs e) {

            // The setting is saved as soon as the box changes, so it is kept whether the dialog
            // later closes with OK or Cancel.
            try {
                //update the registry setting
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.SetDeleteSurveyData(m_deleteSurveyCheck.Checked.ToString());
            } catch (Exception ex) { ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::m_deleteSurveyCheck_CheckedChanged() - Exception raised ", ex); }

        }//m_deleteSurveyCheck_CheckedChanged()

        /// <summary>
        /// Invoked when form closes.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void EditSurveyDetailsForm_FormClosing(object sender, FormClosingEventArgs e) 
        {
            try 
            {
                // DialogResult is OK only when the OK button or the Enter key (the AcceptButton)
                // closed the form; Cancel, Escape and the title-bar close send nothing.
                if (m_bRTC && DialogResult == DialogResult.OK) 
                {
                    //process the new values
                    DateTime nSurveyDateTime;
                    // Joins the picked day with the spinners; for example, spinner values 14, 30
                    // and 5 give 14:30:05 on the chosen day, with DateTimeKind Unspecified.
                    nSurveyDateTime = new DateTime(m_dateTimePicker.Value.Year,
                        m_dateTimePicker.Value.Month, m_dateTimePicker.Value.Day, 
                        (int) m_secUpDown2.Value, (int) m_minUpDown.Value, (int) m_secUpDown.Value);

                

                    // The name is sent with every comma turned into a period (so "A,B" becomes
                    // "A.B"), together with this flag and the date-time built above.
                    bool bDeleteSurvey = m_deleteSurveyCheck.Checked;

                    //send new values back to main form, using '.' instead of ','
                    m_surveyDetailsEventHandler(this, new SurveyDetailsEventArgs(m_richTextBoxSurveyName.Text.Replace(',', '.') ,
                            bDeleteSurvey, nSurveyDateTime));
                }
            } catch (Exception ex) { ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::EditSurveyDetailsForm_FormClosing() - Exception raised ", ex); }

        }//EditSurveyDetailsForm_FormClosing()


        /// <summary>
        /// Invoked when OK button is pressed on UI to confirm values.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void okButton_Click(object sender, EventArgs e) {
            try {
                // The button's DialogResult is already OK when Click runs, so the FormClosing
                // raised by this call sends the results.
                Close();
            } catch (Exception ex) { ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::okButton_Click() - Exception raised ", ex); }

        }//okButton_Click()

        /// <summary>
        /// Invoked when Cancel button is pressed on UI to discard changes.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void cancelButton_Click(object sender, EventArgs e) {
            try {
                // The button's DialogResult is Cancel, so FormClosing skips sending anything.
                Close();
            } catch (Exception ex) { ExceptionLog.Instance.Write("Level 1 - EditSurveyDetailsForm::cancelButton_Click() - Exception raised ", ex); }

        }//cancelButton_Click()
    }//EditSurveyDetailsForm

}//ValtaVan.EditSurveyDetailsForm
