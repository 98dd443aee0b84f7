/*
 * The options dialog: how the data window shows dates, the time zone its local dates and times
 * are in, how depths and the locate and 4 Hz currents are shown. Each choice is a ComboBoxItem
 * whose Tag is the registry value. Ok stores them and reports through the display event, so the
 * owner loads the records again with them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using LanmeTix.Event;

namespace LanmeTix.OptionsForm
{
    /// <summary>
    /// The dialog keeps no choices of its own between showings. Each time it becomes visible, the
    /// labels are translated again and every combo box is cleared and filled from the registry.
    /// Only Ok writes anything back.
    /// </summary>
    public class OptionsForm : Form
    {
        /// <summary>
        /// The owner sets this through SetDisplayEvent. While it is null, Ok still stores the
        /// settings but raises nothing.
        /// </summary>
        private DisplayEventHandler mDisplayEvent;

        private Label mDateFormatLabel;
        private ComboBox mDateFormatComboBox;
        private Label mTimeZoneLabel;
        private ComboBox mTimeZoneComboBox;
        private Label mDepthFormatLabel;
        private ComboBox mDepthFormatComboBox;
        private Label mLocateCurrentLabel;
        private ComboBox mLocateCurrentComboBox;
        private Label mPcmCurrentLabel;
        private ComboBox mPcmCurrentComboBox;
        private Button mOkButton;
        private Button mCancelButton;

        /// <summary>
        /// A failure while building the controls is logged, not thrown, so the constructor always
        /// returns a form to its caller.
        /// </summary>
        public OptionsForm()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OptionsForm.OptionsForm", ex);
            }
        }

        #region Public
        public void SetDisplayEvent(DisplayEventHandler displayEvent)
        {
            mDisplayEvent = displayEvent;
        }
        #endregion

        #region Events
        //===========================================================================
        // Each time the dialog shows, it starts from the stored settings
        //===========================================================================
        private void OptionsForm_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged fires again when Close hides the dialog. Returning here keeps the
            // hide from reloading the controls.
            if (!Visible)
            {
                return;
            }
            try
            {
                Text = LanguageData.Instance.GetTagFromName("STR_OPTIONS_HEADER", "Options");
                mDateFormatLabel.Text = LanguageData.Instance.GetTagFromName("iDateFormat", "Date format");
                mTimeZoneLabel.Text = LanguageData.Instance.GetTagFromName("iTimeZone", "Time zone");
                mDepthFormatLabel.Text = LanguageData.Instance.GetTagFromName("iDepthFormat", "Depth");
                mLocateCurrentLabel.Text = LanguageData.Instance.GetTagFromName("iLocateCurrent", "Locate current");
                mPcmCurrentLabel.Text = LanguageData.Instance.GetTagFromName("iPcmCurrent", "4 Hz current");
                mOkButton.Text = LanguageData.Instance.GetTagFromName("BUTTON_STR_OK", "&Ok");
                mCancelButton.Text = LanguageData.Instance.GetTagFromName("BUTTON_STR_CANCEL", "&Cancel");
                // Populate rebuilds every list from the stored values, so choices left unsaved by
                // an earlier Cancel do not carry over.
                Populate();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OptionsForm.OptionsForm_VisibleChanged", ex);
            }
        }

        private void mOkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The settings are stored one by one. If a list has no selection, Selected throws;
                // the exception is logged, the settings already written stay written, and Close
                // and the display event are skipped.
                CALVERENRegistry.Instance.SetDateFormat(Selected(mDateFormatComboBox));
                CALVERENRegistry.Instance.SetTimeZone(Selected(mTimeZoneComboBox));
                CALVERENRegistry.Instance.SetDepthFormat(Selected(mDepthFormatComboBox));
                CALVERENRegistry.Instance.SetLocateCurrent(Selected(mLocateCurrentComboBox));
                CALVERENRegistry.Instance.SetPcmCurrent(Selected(mPcmCurrentComboBox));
                // The dialog is closed before the event is raised, so the handler runs with all
                // five new values already stored.
                Close();
                if (mDisplayEvent != null)
                {
                    mDisplayEvent(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OptionsForm.mOkButton_Click", ex);
            }
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            // Cancel stores nothing. Escape reaches here too, because this button is the form's
            // CancelButton.
            Close();
        }
        #endregion

        #region Implementation
        private void Populate()
        {
            DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();
            mDateFormatComboBox.Items.Clear();
            foreach (DateFormat format in Enum.GetValues(typeof(DateFormat)))
            {
                // There is one item per DateFormat value. It is shown as its pattern and tagged
                // with the enum name that SetDateFormat receives. The item equal to the stored
                // format is selected.
                Add(mDateFormatComboBox, new ComboBoxItem(Date.GetPattern(format), format.ToString()), format == dateFormat);
            }

            string szTimeZone = string.Empty;
            // The stored zone is matched against each system zone's DisplayName, not its Id.
            CALVERENRegistry.Instance.GetTimeZone(ref szTimeZone);
            mTimeZoneComboBox.Items.Clear();
            // the local zone first: the data window uses it when the stored zone is none of
            // the system's zones (by display name)
            Add(mTimeZoneComboBox, new ComboBoxItem(TimeZoneInfo.Local.DisplayName, TimeZoneInfo.Local.DisplayName), true);
            foreach (TimeZoneInfo timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                // The Id is added to the shown text only, so zones with the same display name can
                // be told apart; the Tag stays the display name. A match selects that item in
                // place of the local zone. If two zones match, the later one is selected.
                Add(mTimeZoneComboBox, new ComboBoxItem(timeZone.DisplayName + " (" + timeZone.Id + ")", timeZone.DisplayName),
                    szTimeZone == timeZone.DisplayName);
            }

            DepthFormat depthFormat = CALVERENRegistry.Instance.GetDepthFormat();
            mDepthFormatComboBox.Items.Clear();
            // Each depth item shows the translated word and Depth.GetUnits in brackets, and is
            // tagged with the enum name.
            Add(mDepthFormatComboBox, new ComboBoxItem(LanguageData.Instance.GetTagFromName("iMetric", "Metric") + " (" + Depth.GetUnits(DepthFormat.Metric) + ")",
                DepthFormat.Metric.ToString()), depthFormat == DepthFormat.Metric);
            Add(mDepthFormatComboBox, new ComboBoxItem(LanguageData.Instance.GetTagFromName("iImperial", "Imperial") + " (" + Depth.GetUnits(DepthFormat.Imperial) + ")",
                DepthFormat.Imperial.ToString()), depthFormat == DepthFormat.Imperial);

            string szCurrent;
            // The locate value comes back through out. The reset before the ref call keeps it from
            // going in as the starting value for the 4 Hz current.
            CALVERENRegistry.Instance.GetLocateCurrent(out szCurrent);
            AddCurrents(mLocateCurrentComboBox, Current.GetFormat(szCurrent));
            szCurrent = string.Empty;
            CALVERENRegistry.Instance.GetPcmCurrent(ref szCurrent);
            AddCurrents(mPcmCurrentComboBox, Current.GetFormat(szCurrent));
        }

        /// <summary>
        /// There are two fixed choices, each tagged with the same Current text it shows. If
        /// currentFormat is neither, the list is left with no selection.
        /// </summary>
        private void AddCurrents(ComboBox comboBox, CurrentFormat currentFormat)
        {
            comboBox.Items.Clear();
            Add(comboBox, new ComboBoxItem(Current.Milliamps, Current.Milliamps), currentFormat == CurrentFormat.Milliamps);
            Add(comboBox, new ComboBoxItem(Current.Decibel, Current.Decibel), currentFormat == CurrentFormat.Decibel);
        }

        private static void Add(ComboBox comboBox, ComboBoxItem item, bool bSelected)
        {
            // Items.Add returns the new item's index. Setting SelectedIndex at that index means
            // the last item added with bSelected true becomes the selection.
            int iIndex = comboBox.Items.Add(item);
            if (bSelected)
            {
                comboBox.SelectedIndex = iIndex;
            }
        }

        private static string Selected(ComboBox comboBox)
        {
            // This returns the Tag, not the shown text. If nothing is selected, SelectedItem is
            // null and the member access throws.
            return ((ComboBoxItem)comboBox.SelectedItem).Tag;
        }
        #endregion

        #region Designer
        /// <summary>
        /// Five label and combo box rows are laid out by Row. The buttons sit at y 172, below the
        /// last row at y 132.
        /// </summary>
        private void InitializeComponent()
        {
            mDateFormatLabel = new Label();
            mDateFormatComboBox = new ComboBox();
            mTimeZoneLabel = new Label();
            mTimeZoneComboBox = new ComboBox();
            mDepthFormatLabel = new Label();
            mDepthFormatComboBox = new ComboBox();
            mLocateCurrentLabel = new Label();
            mLocateCurrentComboBox = new ComboBox();
            mPcmCurrentLabel = new Label();
            mPcmCurrentComboBox = new ComboBox();
            mOkButton = new Button();
            mCancelButton = new Button();
            SuspendLayout();

            Row(mDateFormatLabel, mDateFormatComboBox, "mDateFormat", 0);
            Row(mTimeZoneLabel, mTimeZoneComboBox, "mTimeZone", 1);
            Row(mDepthFormatLabel, mDepthFormatComboBox, "mDepthFormat", 2);
            Row(mLocateCurrentLabel, mLocateCurrentComboBox, "mLocateCurrent", 3);
            Row(mPcmCurrentLabel, mPcmCurrentComboBox, "mPcmCurrent", 4);

            mOkButton.Location = new Point(12, 172);
            mOkButton.Name = "mOkButton";
            mOkButton.Size = new Size(89, 23);
            mOkButton.TabIndex = 10;
            mOkButton.Text = "&Ok";
            mOkButton.Click += new EventHandler(mOkButton_Click);

            mCancelButton.DialogResult = DialogResult.Cancel;
            mCancelButton.Location = new Point(363, 172);
            mCancelButton.Name = "mCancelButton";
            mCancelButton.Size = new Size(89, 23);
            mCancelButton.TabIndex = 11;
            mCancelButton.Text = "&Cancel";
            mCancelButton.Click += new EventHandler(mCancelButton_Click);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = mCancelButton;
            ClientSize = new Size(464, 207);
            Controls.Add(mOkButton);
            Controls.Add(mCancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            VisibleChanged += new EventHandler(OptionsForm_VisibleChanged);
            ResumeLayout(false);
        }

        private void Row(Label label, ComboBox comboBox, string szName, int iRow)
        {
            // Rows are 30 pixels apart and each combo box sits 3 pixels above its label. For
            // example, row 2 places the label at (12, 75) with tab index 4 and the combo box at
            // (140, 72) with tab index 5.
            label.Location = new Point(12, 15 + 30 * iRow);
            label.Name = szName + "Label";
            label.Size = new Size(120, 20);
            label.TabIndex = 2 * iRow;
            // DropDownList allows no typed text, so SelectedItem is either null or one of the
            // items Populate added.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Location = new Point(140, 12 + 30 * iRow);
            comboBox.Name = szName + "ComboBox";
            comboBox.Size = new Size(312, 21);
            comboBox.TabIndex = 2 * iRow + 1;
            Controls.Add(label);
            Controls.Add(comboBox);
        }
        #endregion
    }
}
