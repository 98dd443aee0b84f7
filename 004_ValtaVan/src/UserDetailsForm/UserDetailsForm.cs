/*
 * Shows a dialog where a user registers or edits their account and contact details, then saves
 * them through the web service. The constructor reads stored credentials from the registry and, if
 * the web service confirms they exist, loads the full record and fills the controls through
 * SetUser; otherwise the form stays in new-user mode with default values. OKBtn_Click validates
 * the fields in a fixed order, copies them into a User, then calls EditUserRecord or AddUserRecord
 * depending on whether the web service still recognises the originally loaded credentials. It then
 * writes the details to the registry, raises UpdateUserEvent if a parent registered through
 * SetUpdateUserEvent, and closes. The other handlers localise text on load, filter password
 * keystrokes, show the passwords while a label is held down, and open help and the privacy policy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CALVERENCommon.Event;
using CALVERENCommon.CommonData;
using CALVERENCommon.Constants;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.LanguageData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.DataValidation;
using CALVERENCommon.Utilities;

using ValtaVan.SystemMessageData;
using ValtaVan.Event;

namespace ValtaVan.UserDetailsForm
{
    /// <summary>
    /// A modal-style form that holds one user's details in its controls and in a few private
    /// fields. The private fields carry values the user cannot edit from the load step to the save
    /// step.
    /// </summary>
    public class UserDetailsForm : Form
    {
        //Private Components
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox mRealNameText;
        private System.Windows.Forms.RichTextBox mCompanyText;
        private System.Windows.Forms.RichTextBox mPostCode;
        private System.Windows.Forms.RichTextBox mCounty;
        private System.Windows.Forms.RichTextBox mCountry;
        private System.Windows.Forms.RichTextBox mTel;
        private System.Windows.Forms.RichTextBox mMobile;
        private System.Windows.Forms.Button mCancelBtn;
        private System.Windows.Forms.Button mOKBtn;
        private System.Windows.Forms.RichTextBox mAddressLine1;
        private System.Windows.Forms.RichTextBox mAddressLine2;
        /// <summary>
        /// The password boxes are masked by default. They are unmasked only while the mouse button
        /// is held on lNewPassword (see l_MouseDown and l_MouseUp).
        /// </summary>
        private System.Windows.Forms.TextBox mNewPassword;
        private System.Windows.Forms.TextBox mConfirmPassword;
        private System.Windows.Forms.RichTextBox mLoginNameText;
        private System.Windows.Forms.Label lMobile;
        private System.Windows.Forms.Label lTel;
        private System.Windows.Forms.Label lCountry;
        private System.Windows.Forms.Label lCounty;
        private System.Windows.Forms.Label lPostCode;
        private System.Windows.Forms.Label lAddressLine1;
        private System.Windows.Forms.Label lCompany;
        private System.Windows.Forms.Label lRealName;
        private System.Windows.Forms.Label lConfirmPassword;
        private System.Windows.Forms.Label lNewPassword;
        private System.Windows.Forms.Label lLoginName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label mDataProtection;
        private System.Windows.Forms.ToolTip mToolTip;
        private System.Windows.Forms.CheckBox mNotification;
        private System.Windows.Forms.LinkLabel lPrivacyPolicy;
        private System.Windows.Forms.CheckBox mMarketing;
        private System.Windows.Forms.Label lAddressLine2;

        //Private Members
        private string mLoginName;
        /// <summary>
        /// mLoginName and mNewPass hold the credentials the record had when SetUser loaded it. They
        /// stay fixed while the user edits the boxes, so the save step can still find and identify
        /// the stored record even if the login name or password is changed.
        /// </summary>
        private string mNewPass;
        /// <summary>
        /// Access level sent with the saved record. New users get Constants.szManagerAccess from
        /// the constructor, and existing users keep whatever SetUser loaded.
        /// </summary>
        private string mAccess;
        /// <summary>
        /// Passed through unchanged from SetUser, or from the constructor default, into the saved
        /// User, with no control on the form.
        /// </summary>
        private string mTotalCallerEcert;
        private string mPrivilege;
        private string mUserNotification;
        private string mUserMarketingNotification;
        /// <summary>
        /// Raised after a save only when bNotifyParent is true. That flag is set in the same call
        /// that subscribes a handler, so the event is never raised without a handler.
        /// </summary>
        private event UpdateUserEventHandler UpdateUserEvent;
        private bool bNotifyParent;
        /// <summary>
        /// True until the constructor loads an existing record. OKBtn_Click uses it to decide
        /// whether to check that the typed login name is free before saving.
        /// </summary>
        private bool bNewUser;

        /// <summary>
        /// InitializeComponent must run first because everything after it sets properties on the
        /// controls it creates. Defaults are then assigned for a new user. After that, any details
        /// already stored are pulled in so the form opens pre-filled for an existing user.
        /// </summary>
        public UserDetailsForm()
        {
            try
            {
                //Initialise Form
                InitializeComponent();
                mLoginName = string.Empty;
                mNewPass = string.Empty;
                //Define Constants
                mAccess = Constants.szManagerAccess;
                mTotalCallerEcert = "!";
                mPrivilege = Constants.szFalse;
                mUserNotification = Constants.szTrue;
                mUserMarketingNotification = Constants.szTrue;
                bNotifyParent = false;
                bNewUser = true;
                mNotification.Checked = true;
                mMarketing.Checked = true;
                mConfirmPassword.UseSystemPasswordChar = true;
                mNewPassword.UseSystemPasswordChar = true;

                //Check User Records exist in the WebService. OK, otherwise no dataset table is returned. The dataset will be empty otherwise.
                CALVERENCommon.CommonData.User user = new CALVERENCommon.CommonData.User();
                user.ReadFromRegistry();

                bool bExists = false;
                string szError = string.Empty;
                // Asks the web service whether the registry credentials belong to a known user,
                // writing the answer into bExists and any error text into szError.
                WebServiceInterface.Instance.UserExists(user.UserName, user.Password, ref bExists, ref szError, false);

                if (bExists)
                {
                    szError = string.Empty;
                    // If the full record cannot be fetched, a warning is shown and construction
                    // stops here. bNewUser stays true, and the controls keep their empty defaults.
                    if (!user.GetUserRecord())
                    {
                        SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName("mUserRecordNotRead", "Your details could not be read from the web service."), SytemMessageData.Message.Warning);
                        return;
                    }
                    bNewUser = false;//Its not a New User, its an Existing user Editing there Details. The Login Name can't be changed
                    this.SetUser(ref user);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, so the form is still created and can be
                // shown even if the registry or web service call fails.
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        /// <summary>
        /// Standard designer dispose pattern. The components container owns the ToolTip, so
        /// disposing it releases the tooltip as well.
        /// </summary>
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
        /// Builds the controls. Labels sit in column 0 and input boxes in column 1 of a 12-row
        /// table, one row per field, from the login name in row 0 to the mobile number in row 11.
        /// Most boxes are limited to 30 characters and the login name to 45. AcceptButton makes
        /// Enter run OKBtn_Click, and CancelButton makes Escape close the form. KeyPreview lets
        /// UserDetailsForm_KeyDown see key presses before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDetailsForm));
            this.mRealNameText = new System.Windows.Forms.RichTextBox();
            this.mCompanyText = new System.Windows.Forms.RichTextBox();
            this.mAddressLine1 = new System.Windows.Forms.RichTextBox();
            this.mPostCode = new System.Windows.Forms.RichTextBox();
            this.mCounty = new System.Windows.Forms.RichTextBox();
            this.mCountry = new System.Windows.Forms.RichTextBox();
            this.mTel = new System.Windows.Forms.RichTextBox();
            this.mMobile = new System.Windows.Forms.RichTextBox();
            this.mCancelBtn = new System.Windows.Forms.Button();
            this.mOKBtn = new System.Windows.Forms.Button();
            this.mAddressLine2 = new System.Windows.Forms.RichTextBox();
            this.mNewPassword = new System.Windows.Forms.TextBox();
            this.mConfirmPassword = new System.Windows.Forms.TextBox();
            this.mLoginNameText = new System.Windows.Forms.RichTextBox();
            this.lMobile = new System.Windows.Forms.Label();
            this.lTel = new System.Windows.Forms.Label();
            this.lCountry = new System.Windows.Forms.Label();
            this.lCounty = new System.Windows.Forms.Label();
            this.lPostCode = new System.Windows.Forms.Label();
            this.lAddressLine1 = new System.Windows.Forms.Label();
            this.lCompany = new System.Windows.Forms.Label();
            this.lRealName = new System.Windows.Forms.Label();
            this.lConfirmPassword = new System.Windows.Forms.Label();
            this.lNewPassword = new System.Windows.Forms.Label();
            this.lLoginName = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lAddressLine2 = new System.Windows.Forms.Label();
            this.mDataProtection = new System.Windows.Forms.Label();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mNotification = new System.Windows.Forms.CheckBox();
            this.lPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.mMarketing = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mRealNameText
            // 
            this.mRealNameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mRealNameText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mRealNameText.Location = new System.Drawing.Point(189, 97);
            this.mRealNameText.MaxLength = 30;
            this.mRealNameText.Name = "mRealNameText";
            this.mRealNameText.Size = new System.Drawing.Size(344, 24);
            this.mRealNameText.TabIndex = 4;
            this.mRealNameText.Text = "";
            // 
            // mCompanyText
            // 
            this.mCompanyText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mCompanyText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mCompanyText.Location = new System.Drawing.Point(189, 128);
            this.mCompanyText.MaxLength = 30;
            this.mCompanyText.Multiline = false;
            this.mCompanyText.Name = "mCompanyText";
            this.mCompanyText.Size = new System.Drawing.Size(344, 24);
            this.mCompanyText.TabIndex = 5;
            this.mCompanyText.Text = "";
            // 
            // mAddressLine1
            // 
            this.mAddressLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mAddressLine1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mAddressLine1.Location = new System.Drawing.Point(189, 159);
            this.mAddressLine1.MaxLength = 30;
            this.mAddressLine1.Name = "mAddressLine1";
            this.mAddressLine1.Size = new System.Drawing.Size(344, 24);
            this.mAddressLine1.TabIndex = 6;
            this.mAddressLine1.Text = "";
            // 
            // mPostCode
            // 
            this.mPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPostCode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mPostCode.Location = new System.Drawing.Point(189, 221);
            this.mPostCode.MaxLength = 30;
            this.mPostCode.Multiline = false;
            this.mPostCode.Name = "mPostCode";
            this.mPostCode.Size = new System.Drawing.Size(344, 24);
            this.mPostCode.TabIndex = 8;
            this.mPostCode.Text = "";
            // 
            // mCounty
            // 
            this.mCounty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mCounty.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mCounty.Location = new System.Drawing.Point(189, 252);
            this.mCounty.MaxLength = 30;
            this.mCounty.Multiline = false;
            this.mCounty.Name = "mCounty";
            this.mCounty.Size = new System.Drawing.Size(344, 24);
            this.mCounty.TabIndex = 9;
            this.mCounty.Text = "";
            // 
            // mCountry
            // 
            this.mCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mCountry.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mCountry.Location = new System.Drawing.Point(189, 283);
            this.mCountry.MaxLength = 30;
            this.mCountry.Multiline = false;
            this.mCountry.Name = "mCountry";
            this.mCountry.Size = new System.Drawing.Size(344, 24);
            this.mCountry.TabIndex = 10;
            this.mCountry.Text = "";
            // 
            // mTel
            // 
            this.mTel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mTel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mTel.Location = new System.Drawing.Point(189, 314);
            this.mTel.MaxLength = 30;
            this.mTel.Multiline = false;
            this.mTel.Name = "mTel";
            this.mTel.Size = new System.Drawing.Size(344, 24);
            this.mTel.TabIndex = 11;
            this.mTel.Text = "";
            // 
            // mMobile
            // 
            this.mMobile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mMobile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mMobile.Location = new System.Drawing.Point(189, 345);
            this.mMobile.MaxLength = 30;
            this.mMobile.Multiline = false;
            this.mMobile.Name = "mMobile";
            this.mMobile.Size = new System.Drawing.Size(344, 24);
            this.mMobile.TabIndex = 12;
            this.mMobile.Text = "";
            // 
            // mCancelBtn
            // 
            this.mCancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelBtn.Location = new System.Drawing.Point(451, 459);
            this.mCancelBtn.Name = "mCancelBtn";
            this.mCancelBtn.Size = new System.Drawing.Size(100, 23);
            this.mCancelBtn.TabIndex = 15;
            this.mCancelBtn.Text = "Cancel";
            this.mCancelBtn.UseVisualStyleBackColor = true;
            this.mCancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // mOKBtn
            // 
            this.mOKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mOKBtn.Location = new System.Drawing.Point(340, 459);
            this.mOKBtn.Name = "mOKBtn";
            this.mOKBtn.Size = new System.Drawing.Size(100, 23);
            this.mOKBtn.TabIndex = 14;
            this.mOKBtn.Text = "OK";
            this.mOKBtn.UseVisualStyleBackColor = true;
            this.mOKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // mAddressLine2
            // 
            this.mAddressLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mAddressLine2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mAddressLine2.Location = new System.Drawing.Point(189, 190);
            this.mAddressLine2.MaxLength = 30;
            this.mAddressLine2.Name = "mAddressLine2";
            this.mAddressLine2.Size = new System.Drawing.Size(344, 24);
            this.mAddressLine2.TabIndex = 7;
            this.mAddressLine2.Text = "";
            // 
            // mNewPassword
            // 
            this.mNewPassword.AcceptsReturn = true;
            this.mNewPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mNewPassword.Location = new System.Drawing.Point(189, 35);
            this.mNewPassword.MaxLength = 30;
            this.mNewPassword.Name = "mNewPassword";
            this.mNewPassword.Size = new System.Drawing.Size(344, 21);
            this.mNewPassword.TabIndex = 2;
            this.mNewPassword.UseSystemPasswordChar = true;
            this.mNewPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mPasswordText_KeyPress);
            // 
            // mConfirmPassword
            // 
            this.mConfirmPassword.AcceptsReturn = true;
            this.mConfirmPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mConfirmPassword.Location = new System.Drawing.Point(189, 66);
            this.mConfirmPassword.MaxLength = 30;
            this.mConfirmPassword.Name = "mConfirmPassword";
            this.mConfirmPassword.Size = new System.Drawing.Size(344, 21);
            this.mConfirmPassword.TabIndex = 3;
            this.mConfirmPassword.UseSystemPasswordChar = true;
            this.mConfirmPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mConfirmPasswordText_KeyPress);
            // 
            // mLoginNameText
            // 
            this.mLoginNameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLoginNameText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mLoginNameText.Location = new System.Drawing.Point(189, 4);
            this.mLoginNameText.MaxLength = 45;
            this.mLoginNameText.Multiline = false;
            this.mLoginNameText.Name = "mLoginNameText";
            this.mLoginNameText.Size = new System.Drawing.Size(344, 24);
            this.mLoginNameText.TabIndex = 1;
            this.mLoginNameText.Text = "";
            // 
            // lMobile
            // 
            this.lMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lMobile.AutoSize = true;
            this.lMobile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lMobile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMobile.ForeColor = System.Drawing.Color.White;
            this.lMobile.Location = new System.Drawing.Point(4, 345);
            this.lMobile.Margin = new System.Windows.Forms.Padding(3);
            this.lMobile.Name = "lMobile";
            this.lMobile.Size = new System.Drawing.Size(178, 24);
            this.lMobile.TabIndex = 0;
            this.lMobile.Text = "Mobile";
            this.lMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lTel
            // 
            this.lTel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lTel.AutoSize = true;
            this.lTel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lTel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTel.ForeColor = System.Drawing.Color.White;
            this.lTel.Location = new System.Drawing.Point(4, 314);
            this.lTel.Margin = new System.Windows.Forms.Padding(3);
            this.lTel.Name = "lTel";
            this.lTel.Size = new System.Drawing.Size(178, 24);
            this.lTel.TabIndex = 0;
            this.lTel.Text = "Telephone";
            this.lTel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCountry
            // 
            this.lCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lCountry.AutoSize = true;
            this.lCountry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lCountry.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lCountry.ForeColor = System.Drawing.Color.White;
            this.lCountry.Location = new System.Drawing.Point(4, 283);
            this.lCountry.Margin = new System.Windows.Forms.Padding(3);
            this.lCountry.Name = "lCountry";
            this.lCountry.Size = new System.Drawing.Size(178, 24);
            this.lCountry.TabIndex = 0;
            this.lCountry.Text = "Country";
            this.lCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCounty
            // 
            this.lCounty.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lCounty.AutoSize = true;
            this.lCounty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lCounty.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lCounty.ForeColor = System.Drawing.Color.White;
            this.lCounty.Location = new System.Drawing.Point(4, 252);
            this.lCounty.Margin = new System.Windows.Forms.Padding(3);
            this.lCounty.Name = "lCounty";
            this.lCounty.Size = new System.Drawing.Size(178, 24);
            this.lCounty.TabIndex = 0;
            this.lCounty.Text = "County";
            this.lCounty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lPostCode
            // 
            this.lPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lPostCode.AutoSize = true;
            this.lPostCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lPostCode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lPostCode.ForeColor = System.Drawing.Color.White;
            this.lPostCode.Location = new System.Drawing.Point(4, 221);
            this.lPostCode.Margin = new System.Windows.Forms.Padding(3);
            this.lPostCode.Name = "lPostCode";
            this.lPostCode.Size = new System.Drawing.Size(178, 24);
            this.lPostCode.TabIndex = 0;
            this.lPostCode.Text = "Post Code";
            this.lPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lAddressLine1
            // 
            this.lAddressLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lAddressLine1.AutoSize = true;
            this.lAddressLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lAddressLine1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lAddressLine1.ForeColor = System.Drawing.Color.White;
            this.lAddressLine1.Location = new System.Drawing.Point(4, 159);
            this.lAddressLine1.Margin = new System.Windows.Forms.Padding(3);
            this.lAddressLine1.Name = "lAddressLine1";
            this.lAddressLine1.Size = new System.Drawing.Size(178, 24);
            this.lAddressLine1.TabIndex = 0;
            this.lAddressLine1.Text = "Address Line 1";
            this.lAddressLine1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCompany
            // 
            this.lCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lCompany.AutoSize = true;
            this.lCompany.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lCompany.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lCompany.ForeColor = System.Drawing.Color.White;
            this.lCompany.Location = new System.Drawing.Point(4, 128);
            this.lCompany.Margin = new System.Windows.Forms.Padding(3);
            this.lCompany.Name = "lCompany";
            this.lCompany.Size = new System.Drawing.Size(178, 24);
            this.lCompany.TabIndex = 0;
            this.lCompany.Text = "Company";
            this.lCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lRealName
            // 
            this.lRealName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lRealName.AutoSize = true;
            this.lRealName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lRealName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lRealName.ForeColor = System.Drawing.Color.White;
            this.lRealName.Location = new System.Drawing.Point(4, 97);
            this.lRealName.Margin = new System.Windows.Forms.Padding(3);
            this.lRealName.Name = "lRealName";
            this.lRealName.Size = new System.Drawing.Size(178, 24);
            this.lRealName.TabIndex = 0;
            this.lRealName.Text = "Real Name";
            this.lRealName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lConfirmPassword
            // 
            this.lConfirmPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lConfirmPassword.AutoSize = true;
            this.lConfirmPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lConfirmPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lConfirmPassword.ForeColor = System.Drawing.Color.White;
            this.lConfirmPassword.Location = new System.Drawing.Point(4, 66);
            this.lConfirmPassword.Margin = new System.Windows.Forms.Padding(3);
            this.lConfirmPassword.Name = "lConfirmPassword";
            this.lConfirmPassword.Size = new System.Drawing.Size(178, 24);
            this.lConfirmPassword.TabIndex = 0;
            this.lConfirmPassword.Text = "Confirm Password";
            this.lConfirmPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lNewPassword
            // 
            this.lNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lNewPassword.AutoSize = true;
            this.lNewPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lNewPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lNewPassword.ForeColor = System.Drawing.Color.White;
            this.lNewPassword.Location = new System.Drawing.Point(4, 35);
            this.lNewPassword.Margin = new System.Windows.Forms.Padding(3);
            this.lNewPassword.Name = "lNewPassword";
            this.lNewPassword.Size = new System.Drawing.Size(178, 24);
            this.lNewPassword.TabIndex = 0;
            this.lNewPassword.Text = "New Password";
            this.lNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lNewPassword.MouseDown += new System.Windows.Forms.MouseEventHandler(this.l_MouseDown);
            this.lNewPassword.MouseUp += new System.Windows.Forms.MouseEventHandler(this.l_MouseUp);
            // 
            // lLoginName
            // 
            this.lLoginName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lLoginName.AutoSize = true;
            this.lLoginName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lLoginName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lLoginName.ForeColor = System.Drawing.Color.White;
            this.lLoginName.Location = new System.Drawing.Point(4, 4);
            this.lLoginName.Margin = new System.Windows.Forms.Padding(3);
            this.lLoginName.Name = "lLoginName";
            this.lLoginName.Size = new System.Drawing.Size(178, 24);
            this.lLoginName.TabIndex = 0;
            this.lLoginName.Text = "Login Name";
            this.lLoginName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.51493F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.48507F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.mNewPassword, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lMobile, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.lTel, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.lCountry, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lCounty, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.mMobile, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.lPostCode, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lAddressLine1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lCompany, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lRealName, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lConfirmPassword, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lNewPassword, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lLoginName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.mTel, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.mLoginNameText, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.mCountry, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.mRealNameText, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.mCompanyText, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.mCounty, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.mAddressLine1, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.mPostCode, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.mConfirmPassword, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lAddressLine2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.mAddressLine2, 1, 6);
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 29);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(537, 373);
            this.tableLayoutPanel1.TabIndex = 29;
            // 
            // lAddressLine2
            // 
            this.lAddressLine2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lAddressLine2.AutoSize = true;
            this.lAddressLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.lAddressLine2.ForeColor = System.Drawing.Color.White;
            this.lAddressLine2.Location = new System.Drawing.Point(4, 190);
            this.lAddressLine2.Margin = new System.Windows.Forms.Padding(3);
            this.lAddressLine2.Name = "lAddressLine2";
            this.lAddressLine2.Size = new System.Drawing.Size(178, 24);
            this.lAddressLine2.TabIndex = 15;
            // 
            // mDataProtection
            // 
            this.mDataProtection.AutoSize = true;
            this.mDataProtection.ForeColor = System.Drawing.Color.White;
            this.mDataProtection.Location = new System.Drawing.Point(414, 9);
            this.mDataProtection.Name = "mDataProtection";
            this.mDataProtection.Size = new System.Drawing.Size(135, 13);
            this.mDataProtection.TabIndex = 30;
            this.mDataProtection.Text = "12345678901234 - 12345678";
            // 
            // mNotification
            // 
            this.mNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mNotification.AutoSize = true;
            this.mNotification.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mNotification.ForeColor = System.Drawing.Color.White;
            this.mNotification.Location = new System.Drawing.Point(185, 411);
            this.mNotification.Name = "mNotification";
            this.mNotification.Size = new System.Drawing.Size(361, 17);
            this.mNotification.TabIndex = 31;
            this.mNotification.Text = "Allow ZendeLor to notify me when services outside my current limits are bought.";
            this.mNotification.UseVisualStyleBackColor = true;
            // 
            // lPrivacyPolicy
            // 
            this.lPrivacyPolicy.AutoSize = true;
            this.lPrivacyPolicy.ForeColor = System.Drawing.Color.White;
            this.lPrivacyPolicy.LinkColor = System.Drawing.Color.White;
            this.lPrivacyPolicy.Location = new System.Drawing.Point(9, 9);
            this.lPrivacyPolicy.Name = "lPrivacyPolicy";
            this.lPrivacyPolicy.Size = new System.Drawing.Size(123, 13);
            this.lPrivacyPolicy.TabIndex = 32;
            this.lPrivacyPolicy.TabStop = true;
            this.lPrivacyPolicy.Text = "Click to see Privacy Policy.";
            this.lPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.cPrivacyPolicyLink_Event);
            // 
            // mMarketing
            // 
            this.mMarketing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mMarketing.AutoSize = true;
            this.mMarketing.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mMarketing.ForeColor = System.Drawing.Color.White;
            this.mMarketing.Location = new System.Drawing.Point(182, 434);
            this.mMarketing.Name = "mMarketing";
            this.mMarketing.Size = new System.Drawing.Size(364, 17);
            this.mMarketing.TabIndex = 33;
            this.mMarketing.Text = "Allow ZendeLor to send me marketing information and further updates.";
            this.mMarketing.UseVisualStyleBackColor = true;
            // 
            // UserDetailsForm
            // 
            this.AcceptButton = this.mOKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.CancelButton = this.mCancelBtn;
            this.ClientSize = new System.Drawing.Size(562, 492);
            this.Controls.Add(this.mMarketing);
            this.Controls.Add(this.lPrivacyPolicy);
            this.Controls.Add(this.mNotification);
            this.Controls.Add(this.mDataProtection);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.mOKBtn);
            this.Controls.Add(this.mCancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDetailsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "!@82870c6e-6cbb-4220-9a45-8eb51b8afe4a";
            this.Text = "Login Name";
            this.Load += new System.EventHandler(this.UserDetailsDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserDetailsForm_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Text is localised on Load rather than in the constructor, so it is applied once, just
        /// before the form first appears.
        /// </summary>
        private void UserDetailsDialog_Load(object sender, EventArgs e)
        {
            try
            {
                UpdateControlText(this, new EventArgs());
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        // Language Methods
        private void UpdateControlText(object sender, EventArgs e)
        {
            // Each lookup passes a tag name plus fallback text that repeats the designer's English
            // wording. lAddressLine2 has no designer text, so this call is its only source of a
            // caption. Tooltips are attached here too, so they follow the current language.
            try
            {
                this.Text = LanguageData.Instance.GetTagFromName("lUserLogin", "User Details");
                mCancelBtn.Text = LanguageData.Instance.GetTagFromName("bCancel", "Cancel");
                mOKBtn.Text = LanguageData.Instance.GetTagFromName("bOK", "OK");
                lLoginName.Text = LanguageData.Instance.GetTagFromName("lLoginName", "Login Name");
                lNewPassword.Text = LanguageData.Instance.GetTagFromName("lNewPassword", "New Password");
                lConfirmPassword.Text = LanguageData.Instance.GetTagFromName("lConfirmPassword", "Confirm Password");
                lMobile.Text = LanguageData.Instance.GetTagFromName("lMobile", "Mobile");
                lTel.Text = LanguageData.Instance.GetTagFromName("lTel", "Telephone");
                lCountry.Text = LanguageData.Instance.GetTagFromName("lCountry", "Country");
                lCounty.Text = LanguageData.Instance.GetTagFromName("lCounty", "County");
                lPostCode.Text = LanguageData.Instance.GetTagFromName("lPostCode", "Post Code");
                lAddressLine1.Text = LanguageData.Instance.GetTagFromName("lAddressLine1", "Address Line 1");
                lAddressLine2.Text = LanguageData.Instance.GetTagFromName("lAddressLine2", "Address Line 2");
                lCompany.Text = LanguageData.Instance.GetTagFromName("lCompany", "Company");
                lRealName.Text = LanguageData.Instance.GetTagFromName("lRealName", "Real Name");
                mDataProtection.Text = LanguageData.Instance.GetTagFromName("lDataProtection", "12345678901234 - 12345678");
                mNotification.Text = LanguageData.Instance.GetTagFromName("lNotificationAddress", "Allow ZendeLor to notify me when services outside my current limits are bought.");
                mMarketing.Text = LanguageData.Instance.GetTagFromName("lMarketingAddress", "Allow ZendeLor to send me marketing information and further updates.");
                lPrivacyPolicy.Text = LanguageData.Instance.GetTagFromName("lPrivacyPolicy", "Click to see Privacy Policy.");

                String szTooltip = LanguageData.Instance.GetTagFromName("ttEnterLoginName", "Enter your login name.");
                mToolTip.SetToolTip(mLoginNameText, szTooltip);
                String szTooltip1 = LanguageData.Instance.GetTagFromName("ttEnterPassword", "Enter your password.");
                mToolTip.SetToolTip(mNewPassword, szTooltip1);
                String szTooltip2 = LanguageData.Instance.GetTagFromName("ttReenterPassword", "Re-enter your password.");
                mToolTip.SetToolTip(mConfirmPassword, szTooltip2);
                String szTooltip3 = LanguageData.Instance.GetTagFromName("ttEnterTitleAndInitial", "Enter your title, initial and surname.");
                mToolTip.SetToolTip(mRealNameText, szTooltip3);
                String szTooltip4 = LanguageData.Instance.GetTagFromName("ttEnterCompanyName", "Enter your company name.");
                mToolTip.SetToolTip(mCompanyText, szTooltip4);
                String szTooltip5 = LanguageData.Instance.GetTagFromName("ttEnterAddressLine1", "Enter the first line of your address.");
                mToolTip.SetToolTip(mAddressLine1, szTooltip5);
                String szTooltip6 = LanguageData.Instance.GetTagFromName("ttEnterAddressLine2", "Enter the second line of your address.");
                mToolTip.SetToolTip(mAddressLine2, szTooltip6);
                String szTooltip8 = LanguageData.Instance.GetTagFromName("ttEnterPostCode", "Enter your post code.");
                mToolTip.SetToolTip(mPostCode, szTooltip8);
                String szTooltip9 = LanguageData.Instance.GetTagFromName("ttEnterCounty", "Enter your county.");
                mToolTip.SetToolTip(mCounty, szTooltip9);
                String szTooltip10 = LanguageData.Instance.GetTagFromName("ttEnterCountry", "Enter your country.");
                mToolTip.SetToolTip(mCountry, szTooltip10);
                String szTooltip11 = LanguageData.Instance.GetTagFromName("ttEnterTel", "Enter your telephone number.");
                mToolTip.SetToolTip(mTel, szTooltip11);
                String szTooltip12 = LanguageData.Instance.GetTagFromName("ttEnterMobile", "Enter your mobile number.");
                mToolTip.SetToolTip(mMobile, szTooltip12);
                mToolTip.SetToolTip(lPrivacyPolicy, LanguageData.Instance.GetTagFromName("ttPrivacyPolicy", "Open the Privacy Policy."));

                String szTooltip13 = LanguageData.Instance.GetTagFromName("ttOK", "Save your details.");
                mToolTip.SetToolTip(mOKBtn, szTooltip13);
                String szTooltip14 = LanguageData.Instance.GetTagFromName("ttCancel", "Close without saving.");
                mToolTip.SetToolTip(mCancelBtn, szTooltip14);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        // Public Methods
        public void SetUser(ref CALVERENCommon.CommonData.User user)
        {
            // Copies the record into the private fields first, then into the controls. The stored
            // password goes into both password boxes, so an unchanged password passes the match
            // check in OKBtn_Click.
            try
            {
                mLoginName = user.UserName;
                mNewPass = user.Password;
                mAccess = user.Access;

                mLoginNameText.Text = user.UserName;
                mNewPassword.Text = user.Password;
                mConfirmPassword.Text = user.Password;
                mRealNameText.Text = user.RealName;
                mCompanyText.Text = user.Company;
                mAddressLine1.Text = user.AddressLine1;
                mAddressLine2.Text = user.AddressLine2;
                mPostCode.Text = user.PostCode;
                mCounty.Text = user.County;
                mCountry.Text = user.Country;
                mTel.Text = user.Telephone;
                mMobile.Text = user.Mobile;

                // The comparison ignores case, so "TRUE" or "true" both tick the box if
                // Constants.szTrue is "True". Any other value, including null, leaves it unticked.
                if (string.Compare(user.Notification, Constants.szTrue, true) == 0)//Notifications On
                {
                    mNotification.Checked = true;
                }
                else
                {
                    mNotification.Checked = false;
                }

                if (string.Compare(user.MarketingNotification, Constants.szTrue, true) == 0)//Marketing On
                {
                    mMarketing.Checked = true;
                }
                else
                {
                    mMarketing.Checked = false;
                }

                // These values have no matching control. They are kept so OKBtn_Click can send
                // them back unchanged.
                mTotalCallerEcert = user.EcertCount;
                mPrivilege = user.Privilege;
                mUserNotification = user.Notification;
                mUserMarketingNotification = user.MarketingNotification;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        /// <summary>
        /// Must be called before the user presses OK for the parent to be told about the saved
        /// details. Each call adds another handler, so calling it twice makes the parent get the
        /// event twice.
        /// </summary>
        public void SetUpdateUserEvent(UpdateUserEventHandler updateUserEvent)
        {
            try
            {
                bNotifyParent = true;
                UpdateUserEvent += new UpdateUserEventHandler(updateUserEvent);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception unknown. Darn!", ex);
            }
        }

        //Private Methods
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // The Cancel button also carries DialogResult.Cancel, so closing here saves nothing
            // and reports Cancel to a caller using ShowDialog.
            Close();
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {      
            try
            {
                // Validation runs top to bottom and stops at the first failure. It shows a warning
                // and returns while the form stays open, so the user sees one problem at a time in
                // this order: login name, password, confirmation, match, strength, then the
                // required address fields.
                CALVERENCommon.CommonData.User user = new CALVERENCommon.CommonData.User();

                /* Validate the Details Entered */
                String message;

                //Login Name
                if (!DataValidation.IsUsernameValid(mLoginNameText.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mLoginNameIncorrect", "The login name is not valid.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                //Password
                if (!DataValidation.IsPasswordValid(mNewPassword.Text))
                {
                    // Both the new and the confirmation password are checked by the same validator
                    // before being compared. This keeps the "not valid" message separate from the
                    // "do not match" message.
                    message = LanguageData.Instance.GetTagFromName("mPasswordIncorrect", "The password is not valid.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                //Confirm Password
                if (!DataValidation.IsPasswordValid(mConfirmPassword.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mConfirmPasswordIncorrect", "The confirmation password is not valid.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                //Passwords match
                if (String.Compare(mNewPassword.Text, mConfirmPassword.Text) != 0)
                {
                    // The comparison is ordinal and case-sensitive, so "Secret!1" and "secret!1"
                    // count as different.
                    message = LanguageData.Instance.GetTagFromName("mPasswordsDontMatch", "The passwords do not match.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                //Check Password Reforcement
                if (!IsAStrongPassword(mNewPassword.Text))
                {
                    // Runs after the match check, so only one password needs testing. See
                    // IsAStrongPassword for the rules and the length exception.
                    message = LanguageData.Instance.GetTagFromName("mPasswordNotStrong", "The password is not strong enough.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(mRealNameText.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mEnterYourTitle", "Please enter your name.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(mCompanyText.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mEnterYourCompanyName", "Please enter your company name.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(mAddressLine1.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mEnterYourAddressLine1", "Please enter the first line of your address.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(mPostCode.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mEnterYourPostCode", "Please enter your post code.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(mCounty.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mEnterYourCountry", "Please enter your county.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(mCountry.Text))
                {
                    message = LanguageData.Instance.GetTagFromName("mEnterYourState", "Please enter your country.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                // Values the user cannot see (access, count, privilege) come from the private
                // fields set by the constructor or SetUser, not from controls.
                user.UserName = mLoginNameText.Text;
                user.Password = mNewPassword.Text;
                user.RealName = mRealNameText.Text;
                user.Access = mAccess;
                user.Company = mCompanyText.Text;
                user.AddressLine1 = mAddressLine1.Text;
                user.AddressLine2 = mAddressLine2.Text;
                user.PostCode = mPostCode.Text;
                user.County = mCounty.Text;
                user.Country = mCountry.Text;
                user.Telephone = mTel.Text;
                user.Mobile = mMobile.Text;
                user.EcertCount = mTotalCallerEcert;
                user.Privilege = mPrivilege;

                if (mNotification.Checked)
                {
                    user.Notification = Constants.szTrue;
                }
                else
                {
                    user.Notification = Constants.szFalse;
                }

                if (mMarketing.Checked)
                {
                    user.MarketingNotification = Constants.szTrue;
                }
                else
                {
                    user.MarketingNotification = Constants.szFalse;
                }

                //Do not allow the user to edit the LoginName, as it would corrupt the File Structure
                bool bExists = false;
                String szError = string.Empty;
                // For a new user the typed name must not already be taken. An existing user who
                // changes their name is checked further down instead.
                if (bNewUser)
                {
                    WebServiceInterface.Instance.UserNameExists(user.UserName, ref bExists);
                    if (bExists)
                    {
                        //New User Name, does Exist in the WebService
                        message = LanguageData.Instance.GetTagFromName("mUserNameInUse", "This login name is already in use.");
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                        return;
                    }
                }

                //Login Name hasn't changed (will happen if user is Editing an existing user Details)
                WebServiceInterface.Instance.UserExists(mLoginName, mNewPass, ref bExists, ref szError, false);
                // The credentials stored at load time decide the path. If the web service
                // recognises them, the existing record is edited; otherwise a new record is added.
                // This covers a new user and also an existing record that has since disappeared.
                if (bExists)
                {
                    //Do checks for New User
                    if (string.Compare(user.UserName, mLoginName) != 0)
                    {
                        // The name check is only needed when the login name was changed. Keeping
                        // the same name would otherwise match the user's own record and be
                        // reported as in use.
                        WebServiceInterface.Instance.UserNameExists(user.UserName, ref bExists);
                        if (bExists)
                        {
                            //Login Name Exists in the WebService
                            message = LanguageData.Instance.GetTagFromName("mUserNameInUse", "This login name is already in use.");
                            SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                            return;
                        }
                    }

                    szError = string.Empty;
                    // EditUserRecord returns -1 with the service's error text in szError. Any
                    // other result counts as success and is logged with the old login name plus
                    // the User's change log.
                    if (this.EditUserRecord(user, ref szError) == -1)
                    {
                        SytemMessageData.Instance.Text(szError, SytemMessageData.Message.Warning);
                    }
                    else
                    {
                        string szLog = string.Format("User {0} Updated details.\r\n{1}", mLoginName, user.Log);
                        LogWorker.Send(szLog);
                    }
                }
                else
                {
                    szError = string.Empty;
                    // After a successful add, the registration is logged. A thank-you email is
                    // then sent, with its sender address read from the web service system record
                    // "UserEmailAddress". Sending is handed to MessageWorker, and SendEmailDone
                    // reports the result later.
                    if (AddUserRecord(user, ref szError) == -1)
                    {
                        SytemMessageData.Instance.Text(szError, SytemMessageData.Message.Warning);
                    }
                    else
                    {
                        //Log
                        string szLog = string.Format("Added User.\r\n{0}", user.Log);
                        LogWorker.Send(szLog);
                        //Send Email
                        string szWebServiceEmailAddress = string.Empty;
                        WebServiceInterface.Instance.GetSystemRecord("UserEmailAddress", ref szWebServiceEmailAddress, ref szError);
                        string szSubject = string.Empty;
                        szSubject = LanguageData.Instance.GetTagFromName("lUserRegistrationThank", "Thank you for registering.");
                        String szMailBodyString = String.Empty;
                        szMailBodyString = user.RealName + Environment.NewLine + user.UserName + Environment.NewLine + LanguageData.Instance.GetTagFromName("lUserRegistrationThank1", "Thank you for registering. Please keep these details safe.");
                        // The body is built from three lines: real name, login name, then a
                        // localised thank-you sentence.
                        MessageWorker.Send(user.RealName, szWebServiceEmailAddress, new string[] { user.UserName }, szSubject, szMailBodyString, new MessageEventHandler(SendEmailDone));
                    }
                }

                // Stores the details just entered through the same User type the constructor reads
                // with ReadFromRegistry.
                user.WriteToRegistry();

                if (bNotifyParent)
                {
                    UserEventArgs args = new UserEventArgs(user);
                    // The parent receives the User just built, not a fresh copy from the web
                    // service.
                    UpdateUserEvent(this, args);
                }

                Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        /// <summary>
        /// Returns true for any string whose length equals Constants.nMaximumSHA256HashLength,
        /// without testing its content. Any other string needs at least 8 characters, one of the
        /// symbols ! " % ^ &amp; * ( ) &lt; &gt;, one ASCII upper-case letter and one ASCII
        /// lower-case letter. For example, "Abcdefg!" passes; "abcdefg!" fails on upper case, and
        /// "Abcdefgh" fails on the symbol.
        /// </summary>
        private bool IsAStrongPassword(String szString)
        {
            //8 Characters, one Special Character, one Upper Case, one Lower Case
            if (szString.Length != Constants.nMaximumSHA256HashLength)
            {
                // A string shorter than 8 characters falls through to the false return below.
                if (szString.Length >= 8)
                {
                    // The symbol list matches the extra characters that the password KeyPress
                    // handlers allow, so a typed password can always meet this rule.
                    if (szString.Contains("!") || szString.Contains("\"") || szString.Contains("%") || szString.Contains("^")
                        || szString.Contains("&") || szString.Contains("*") || szString.Contains("(") || szString.Contains(")")
                        || szString.Contains("<") || szString.Contains(">"))
                    {
                        if (PasswordContainsUpperCase(szString))
                        {
                            return PasswordContainsLowerCase(szString);
                        }
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only 'A' to 'Z' count, so an accented capital such as 'É' does not meet the rule on its
        /// own.
        /// </summary>
        private bool PasswordContainsUpperCase(String szString)
        {
            foreach (char c in szString)
            {
                if (c >= 'A' && c <= 'Z')
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only 'a' to 'z' count, so accented lower-case letters are ignored here as well.
        /// </summary>
        private bool PasswordContainsLowerCase(String szString)
        {
            foreach (char c in szString)
            {
                if (c >= 'a' && c <= 'z')
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the User's raw fields to the web service in the order its AddUserRecord expects.
        /// A -1 result is returned with the service's error text copied to szError; any other code
        /// becomes 0.
        /// </summary>
        private int AddUserRecord(CALVERENCommon.CommonData.User user, ref string szError)
        {
            string szRetError = string.Empty;
            int nRtn = WebServiceInterface.Instance.AddUserRecord(user.mszUserName, user.mszPassword, user.mszRealName, user.mszAccess, user.mszCompany,
                                                                  user.mszAddressLine1, user.mszAddressLine2, user.mszPostCode, user.mszCounty,
                                                                  user.mszCountry, user.mszTelephone, user.mszMobile, user.mszEcertCount,
                                                                  user.mszPrivilege, user.mszNotification, user.mszMarketingNotification,
                                                                  ref szRetError);
            if (nRtn == -1)
            {
                szError = szRetError;
                return nRtn;
            }
            return 0;
        }

        private int EditUserRecord(CALVERENCommon.CommonData.User user, ref string szError)
        {
            string szRetError = string.Empty;
            // The old login name and password from SetUser go first so the service can find the
            // existing record. The new values follow, which is what allows a login name change.
            // The result is reduced to -1 or 0 as in AddUserRecord.
            int nRtn = WebServiceInterface.Instance.EditUserRecord(mLoginName, mNewPass, user.mszUserName, user.mszPassword, user.mszRealName,
                                                                    user.mszAccess, user.mszCompany, user.mszAddressLine1, user.mszAddressLine2,
                                                                    user.mszPostCode, user.mszCounty, user.mszCountry, user.mszTelephone,
                                                                    user.mszMobile, user.mszEcertCount, user.mszPrivilege,
                                                                    user.mszNotification, user.mszMarketingNotification, ref szRetError);
            if (nRtn == -1)
            {
                szError = szRetError;
                return nRtn;
            }
            return 0;
        }

        /// <summary>
        /// Callback passed to MessageWorker.Send for the registration email. It only reports the
        /// outcome in the system message area and does not retry.
        /// </summary>
        private void SendEmailDone(object sender, MessageEventArgs args)
        {
            try
            {
                if (args.mbSuccess)
                {
                    //Message sent OK!
                    String szMessage = LanguageData.Instance.GetTagFromName("lSendingEmailDone", "The email has been sent.");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                }
                else
                {
                    //Message not sent
                    String szMessage = LanguageData.Instance.GetTagFromName("lSendingEmailFailure", "The email could not be sent.");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        /// <summary>
        /// Wired only to lNewPassword, which the designer underlines. Holding the mouse button on
        /// that label shows both password boxes in plain text.
        /// </summary>
        private void l_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                mNewPassword.UseSystemPasswordChar = false;
                mConfirmPassword.UseSystemPasswordChar = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        /// <summary>
        /// Releasing the button masks both boxes again. The same handler pair drives both boxes, so
        /// they never differ in visibility.
        /// </summary>
        private void l_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                mNewPassword.UseSystemPasswordChar = true;
                mConfirmPassword.UseSystemPasswordChar = true;
            }
            catch (Exception ex) 
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        private void mPasswordText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the keystroke. Letters, digits, backspace (character 8) and
            // the ten symbols accepted by IsAStrongPassword get through. Because
            // char.IsLetterOrDigit also accepts non-ASCII letters, those can be typed.
            if (!char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != (char)8 && "!\"%^&*()<>".IndexOf(e.KeyChar) < 0)
                e.Handled = true;
        }

        private void mConfirmPasswordText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as the new password box, so both boxes accept exactly the same
            // characters.
            if (!char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != (char)8 && "!\"%^&*()<>".IndexOf(e.KeyChar) < 0)
                e.Handled = true;
        }

        private void UserDetailsForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Both shortcuts need Ctrl, so F2 or F3 on their own still reach the focused
                // control.
                if (e.Control)
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        // Ctrl+F2 opens help keyed by the form's Tag string.
                        Utilities.LaunchHelp(this.Tag.ToString());
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        // Ctrl+F3 shows that same Tag string in a message box, so the help key for
                        // this form can be read off-screen.
                        MessageBox.Show(this.Tag.ToString(), "Form Identity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Unknown error.", ex);
            }
        }

        private void cPrivacyPolicyLink_Event(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string szDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
                // The file name is built by plain concatenation, so the data folder must already
                // end with a backslash. For example, a folder of C:\Data\ and language en give
                // C:\Data\help\en_Privacy_Policy.pdf.
                string szFilename = szDataFolder + "help\\" + LanguageData.Instance.CurrentLanguage + "_Privacy_Policy.pdf";

                //Open with Default Application assigned to the .pdf file extension
                System.Diagnostics.Process pdfAppProcess = new System.Diagnostics.Process();
                pdfAppProcess.StartInfo.FileName = szFilename;
                pdfAppProcess.Start();
            }
            catch (Exception ex)
            {
                // A missing file or no program to open it is logged and also reported in the
                // system message area, so the user learns the link did nothing.
                ExceptionLog.Instance.Write("Unknown error.", ex);
                String szMessage = LanguageData.Instance.GetTagFromName("mErrorOpeningPrivacyPolicy", "The Privacy Policy could not be opened.");
                SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
            }
        }
    }
}
