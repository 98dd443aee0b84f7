/*
 * Shows a small fixed dialog with a serial number box and a purchase date picker. When Register is
 * pressed, it passes both values to whoever subscribed through SetRegisterEvent. The host may
 * preset the number through ConnectedUnit and lock the box with EnableConnectedUnitTextBox before
 * showing the dialog. Handlers must be added before Register is clicked, because the event is
 * raised only from that click.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using ValtaVan.Event;

namespace ValtaVan.RegistrationForm
{
    //==============================================================================
    // Registers a product for extended warranty: the serial number (the connected
    // unit's, fixed, for a user who may only register that one) and the purchase
    // date go to the page's register handler with today as the registration
    // date; the dates as yyyy-MM-dd
    //==============================================================================
    public class RegistrationForm : Form
    {
        /// <summary>
        /// Four-digit year, then two-digit month and day, joined by hyphens; used with the
        /// invariant culture, so the text is the same whatever the user's regional settings.
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd";

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private Label lSerialNumber;
        private TextBox mSerialNumberText;
        private Label lPurchaseDate;
        private DateTimePicker mPurchaseDatePicker;
        private Button mRegisterBtn;
        private Button mCancelBtn;
        #endregion

        /// <summary>
        /// Private, so SetRegisterEvent is the only way to subscribe; with no subscriber, Register
        /// just closes the form.
        /// </summary>
        private event RegisterEventHandler RegisterEvent;

        public RegistrationForm()
        {
            try
            {
                InitializeComponent();
                // A purchase date later than today cannot be picked; Value is then set to today at
                // midnight, so the picker opens on a date inside that range.
                mPurchaseDatePicker.MaxDate = DateTime.Today;
                mPurchaseDatePicker.Value = DateTime.Today;

                // These lines replace the designer's English texts with the texts from the
                // language data.
                Text = LanguageData.Instance.GetTagFromName("RegistrationForm", "Register for Extended Warranty");
                lSerialNumber.Text = LanguageData.Instance.GetTagFromName("RegistrationForm_lSerialNumber", "Serial number");
                lPurchaseDate.Text = LanguageData.Instance.GetTagFromName("RegistrationForm_lPurchaseDate", "Date of purchase");
                mRegisterBtn.Text = LanguageData.Instance.GetTagFromName("RegistrationForm_bRegister", "Register");
                mCancelBtn.Text = LanguageData.Instance.GetTagFromName("bCancel", "Cancel");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("RegistrationForm.RegistrationForm", ex);
            }
        }

        #region Public
        // The serial number of the connected unit
        public string ConnectedUnit
        {
            get { return mSerialNumberText.Text; }
            set { mSerialNumberText.Text = value; }
        }

        public void EnableConnectedUnitTextBox(bool bEnable)
        {
            mSerialNumberText.Enabled = bEnable;
        }

        public void SetRegisterEvent(RegisterEventHandler registerEvent)
        {
            // Each call adds another handler with +=, so passing the same handler twice makes it
            // run twice per click.
            RegisterEvent += registerEvent;
        }
        #endregion

        #region Events
        private void mRegisterBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The form closes before the handlers run, and the values are read from its
                // controls after Close.
                Close();
                if (RegisterEvent != null)
                {
                    // The serial number is trimmed, so one made only of spaces arrives as an empty
                    // string; nothing here rejects it.
                    RegisterEvent(this, new RegisterEventArgs(mSerialNumberText.Text.Trim(),
                        DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture),
                        mPurchaseDatePicker.Value.ToString(DateFormat, CultureInfo.InvariantCulture)));
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("RegistrationForm.mRegisterBtn_Click", ex);
            }
        }

        private void mCancelBtn_Click(object sender, EventArgs e)
        {
            // Closes without raising the event; Esc does the same through CancelButton.
            Close();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers Register through AcceptButton; the serial number box takes at most 45
        /// characters, and tab order runs box, picker, Register, Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lSerialNumber = new Label();
            this.mSerialNumberText = new TextBox();
            this.lPurchaseDate = new Label();
            this.mPurchaseDatePicker = new DateTimePicker();
            this.mRegisterBtn = new Button();
            this.mCancelBtn = new Button();
            this.SuspendLayout();
            // 
            // lSerialNumber, mSerialNumberText
            // 
            this.lSerialNumber.Location = new Point(12, 15);
            this.lSerialNumber.Name = "lSerialNumber";
            this.lSerialNumber.Size = new Size(110, 18);
            this.lSerialNumber.Text = "Serial number";
            this.mSerialNumberText.Location = new Point(128, 12);
            this.mSerialNumberText.MaxLength = 45;
            this.mSerialNumberText.Name = "mSerialNumberText";
            this.mSerialNumberText.Size = new Size(200, 20);
            this.mSerialNumberText.TabIndex = 0;
            // 
            // lPurchaseDate, mPurchaseDatePicker
            // 
            this.lPurchaseDate.Location = new Point(12, 45);
            this.lPurchaseDate.Name = "lPurchaseDate";
            this.lPurchaseDate.Size = new Size(110, 18);
            this.lPurchaseDate.Text = "Date of purchase";
            this.mPurchaseDatePicker.Format = DateTimePickerFormat.Short;
            this.mPurchaseDatePicker.Location = new Point(128, 42);
            this.mPurchaseDatePicker.Name = "mPurchaseDatePicker";
            this.mPurchaseDatePicker.Size = new Size(200, 20);
            this.mPurchaseDatePicker.TabIndex = 1;
            // 
            // mRegisterBtn, mCancelBtn
            // 
            this.mRegisterBtn.Location = new Point(172, 78);
            this.mRegisterBtn.Name = "mRegisterBtn";
            this.mRegisterBtn.Size = new Size(75, 23);
            this.mRegisterBtn.TabIndex = 2;
            this.mRegisterBtn.Text = "Register";
            this.mRegisterBtn.Click += new EventHandler(this.mRegisterBtn_Click);
            this.mCancelBtn.DialogResult = DialogResult.Cancel;
            this.mCancelBtn.Location = new Point(253, 78);
            this.mCancelBtn.Name = "mCancelBtn";
            this.mCancelBtn.Size = new Size(75, 23);
            this.mCancelBtn.TabIndex = 3;
            this.mCancelBtn.Text = "Cancel";
            this.mCancelBtn.Click += new EventHandler(this.mCancelBtn_Click);
            // 
            // RegistrationForm
            // 
            this.AcceptButton = this.mRegisterBtn;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(152, 180, 194);
            this.CancelButton = this.mCancelBtn;
            this.ClientSize = new Size(340, 113);
            this.Controls.Add(this.lSerialNumber);
            this.Controls.Add(this.mSerialNumberText);
            this.Controls.Add(this.lPurchaseDate);
            this.Controls.Add(this.mPurchaseDatePicker);
            this.Controls.Add(this.mRegisterBtn);
            this.Controls.Add(this.mCancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Register for Extended Warranty";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
