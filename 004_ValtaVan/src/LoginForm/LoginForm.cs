/*
 * A login dialog that checks a username and password in three stages: a local format check, a web
 * service lookup, and then the registry. The local check requires at least eight characters with
 * an ASCII uppercase and an ASCII lowercase letter. If the check passes, the web service is asked
 * whether the user exists, the full record is fetched and written to the registry, and the form
 * closes. The forgot-password path gets a new random password, saves it through the web service
 * and emails the details. The form then switches from login mode to message mode by toggling
 * control visibility, and Login again switches it back. Every handler logs its exceptions through
 * ExceptionLog and does not rethrow them.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ComponentModel;

using CALVERENCommon;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.Email;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.Utilities;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.SystemMessageData;
using ValtaVan.UserDetailsForm;
using CALVERENCommon.Event;


namespace ValtaVan.LoginForm
{
    /// <summary>
    /// Login dialog
    /// </summary>
    public class LoginForm : Form
    {
        #region --------------------------------------------------------------------------Constructor/Dispose

        /// <summary>
        /// If InitializeComponent throws, the error is only logged, so the form can still be shown
        /// with only some of its controls built.
        /// </summary>
        public LoginForm()
        {
            try
            {
                InitializeComponent(); 
            }
            catch(Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within default constructor",ex); 
            }
        }

        /// <summary>
        /// Disposing the components container also disposes the tooltip, which was created inside
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 
        #endregion
       
        #region --------------------------------------------------------------------------Controls declaration

        /// <summary>
        /// This container owns the ToolTip so that Dispose can release it along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbl_WelcomeMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_Login;
        private System.Windows.Forms.Label lblUsernameTitle;
        private System.Windows.Forms.Label lbl_passwordTitle;
        private System.Windows.Forms.TextBox tbx_Username;
        private System.Windows.Forms.TextBox tbx_Password;
        private System.Windows.Forms.ToolTip tipUsername;
        private System.Windows.Forms.LinkLabel lnk_WebsiteLink;
        private System.Windows.Forms.Label lbl_RegisterMessage;
        private System.Windows.Forms.Panel pnlMessage;
        private System.Windows.Forms.Panel pnlTableLayout;     
        private System.Windows.Forms.Label lbl_ForgotPasswordMessage;
        private System.Windows.Forms.Button btn_LoginAgain;
        private System.Windows.Forms.LinkLabel lnk_ForgotPassword;

        #endregion

        #region --------------------------------------------------------------------------Initialise the form

        /// <summary>
        /// Builds the two-panel layout. Setting AcceptButton to btn_Login makes Enter start a
        /// login, and KeyPreview lets LoginForm_KeyDown see keys before the focused control does.
        /// The Tag value "LG01" is what the Ctrl+F2 and Ctrl+F3 handlers read.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.label1 = new System.Windows.Forms.Label();
            this.tbx_Password = new System.Windows.Forms.TextBox();
            this.tbx_Username = new System.Windows.Forms.TextBox();
            this.lblUsernameTitle = new System.Windows.Forms.Label();
            this.lbl_passwordTitle = new System.Windows.Forms.Label();
            this.btn_Login = new System.Windows.Forms.Button();
            this.lbl_WelcomeMessage = new System.Windows.Forms.Label();
            this.tipUsername = new System.Windows.Forms.ToolTip(this.components);
            this.lnk_WebsiteLink = new System.Windows.Forms.LinkLabel();
            this.lbl_RegisterMessage = new System.Windows.Forms.Label();
            this.pnlMessage = new System.Windows.Forms.Panel();
            this.pnlTableLayout = new System.Windows.Forms.Panel();
            this.lnk_ForgotPassword = new System.Windows.Forms.LinkLabel();
            this.btn_LoginAgain = new System.Windows.Forms.Button();
            this.lbl_ForgotPasswordMessage = new System.Windows.Forms.Label();
            this.pnlMessage.SuspendLayout();
            this.pnlTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(19)))), ((int)(((byte)(26)))));
            this.label1.Location = new System.Drawing.Point(25, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Welcome.";
            // 
            // tbx_Password
            // 
            this.tbx_Password.Location = new System.Drawing.Point(107, 67);
            this.tbx_Password.MaxLength = 30;
            this.tbx_Password.Name = "tbx_Password";
            this.tbx_Password.Size = new System.Drawing.Size(171, 20);
            this.tbx_Password.TabIndex = 2;
			this.tbx_Password.UseSystemPasswordChar = true;
            // 
            // tbx_Username
            // 
            this.tbx_Username.Location = new System.Drawing.Point(107, 40);
            this.tbx_Username.MaxLength = 45;
            this.tbx_Username.Name = "tbx_Username";
            this.tbx_Username.Size = new System.Drawing.Size(171, 20);
            this.tbx_Username.TabIndex = 1;
            // 
            // lblUsernameTitle
            // 
            this.lblUsernameTitle.AutoSize = true;
            this.lblUsernameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsernameTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUsernameTitle.Location = new System.Drawing.Point(16, 70);
            this.lblUsernameTitle.Name = "lblUsernameTitle";
            this.lblUsernameTitle.Size = new System.Drawing.Size(53, 13);
            this.lblUsernameTitle.TabIndex = 0;
            this.lblUsernameTitle.Text = "Password";
            this.lblUsernameTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label3_MouseDown);
            this.lblUsernameTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label3_MouseUp);
            // 
            // lbl_passwordTitle
            // 
            this.lbl_passwordTitle.AutoSize = true;
            this.lbl_passwordTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_passwordTitle.Location = new System.Drawing.Point(16, 43);
            this.lbl_passwordTitle.Name = "lbl_passwordTitle";
            this.lbl_passwordTitle.Size = new System.Drawing.Size(55, 13);
            this.lbl_passwordTitle.TabIndex = 0;
            this.lbl_passwordTitle.Text = "Username";
            // 
            // btn_Login
            // 
            this.btn_Login.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Login.Location = new System.Drawing.Point(180, 99);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.Size = new System.Drawing.Size(100, 23);
            this.btn_Login.TabIndex = 4;
            this.btn_Login.Text = "Login";
            this.btn_Login.UseVisualStyleBackColor = true;
            this.btn_Login.Click += new System.EventHandler(this.btn_Login_Click);
            // 
            // lbl_WelcomeMessage
            // 
            this.lbl_WelcomeMessage.AutoSize = true;
            this.lbl_WelcomeMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_WelcomeMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_WelcomeMessage.Location = new System.Drawing.Point(111, 15);
            this.lbl_WelcomeMessage.Name = "lbl_WelcomeMessage";
            this.lbl_WelcomeMessage.Size = new System.Drawing.Size(73, 13);
            this.lbl_WelcomeMessage.TabIndex = 0;
            this.lbl_WelcomeMessage.Text = "Please login:";
            // 
            // lnk_WebsiteLink
            // 
            this.lnk_WebsiteLink.AutoSize = true;
            this.lnk_WebsiteLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(19)))), ((int)(((byte)(26)))));
            this.lnk_WebsiteLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(19)))), ((int)(((byte)(26)))));
            this.lnk_WebsiteLink.Location = new System.Drawing.Point(159, 18);
            this.lnk_WebsiteLink.Name = "lnk_WebsiteLink";
            this.lnk_WebsiteLink.Size = new System.Drawing.Size(71, 13);
            this.lnk_WebsiteLink.TabIndex = 8;
            this.lnk_WebsiteLink.TabStop = true;
            this.lnk_WebsiteLink.Text = "www.support-site.example";
            this.lnk_WebsiteLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lbl_RegisterMessage
            // 
            this.lbl_RegisterMessage.AutoSize = true;
            this.lbl_RegisterMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RegisterMessage.ForeColor = System.Drawing.Color.White;
            this.lbl_RegisterMessage.Location = new System.Drawing.Point(21, 158);
            this.lbl_RegisterMessage.Name = "lbl_RegisterMessage";
            this.lbl_RegisterMessage.Size = new System.Drawing.Size(110, 13);
            this.lbl_RegisterMessage.TabIndex = 11;
            this.lbl_RegisterMessage.Text = "No user account?";
            // 
            // pnlMessage
            // 
            this.pnlMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.pnlMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMessage.Controls.Add(this.label1);
            this.pnlMessage.Controls.Add(this.lnk_WebsiteLink);
            this.pnlMessage.Location = new System.Drawing.Point(16, 177);
            this.pnlMessage.Name = "pnlMessage";
            this.pnlMessage.Size = new System.Drawing.Size(262, 50);
            this.pnlMessage.TabIndex = 16;
            // 
            // pnlTableLayout
            // 
            this.pnlTableLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlTableLayout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTableLayout.Controls.Add(this.lnk_ForgotPassword);
            this.pnlTableLayout.Controls.Add(this.btn_LoginAgain);
            this.pnlTableLayout.Controls.Add(this.lbl_WelcomeMessage);
            this.pnlTableLayout.Controls.Add(this.lbl_ForgotPasswordMessage);
            this.pnlTableLayout.Controls.Add(this.pnlMessage);
            this.pnlTableLayout.Controls.Add(this.lblUsernameTitle);
            this.pnlTableLayout.Controls.Add(this.lbl_RegisterMessage);
            this.pnlTableLayout.Controls.Add(this.lbl_passwordTitle);
            this.pnlTableLayout.Controls.Add(this.tbx_Username);
            this.pnlTableLayout.Controls.Add(this.tbx_Password);
            this.pnlTableLayout.Controls.Add(this.btn_Login);
            this.pnlTableLayout.ForeColor = System.Drawing.Color.White;
            this.pnlTableLayout.Location = new System.Drawing.Point(12, 12);
            this.pnlTableLayout.Name = "pnlTableLayout";
            this.pnlTableLayout.Size = new System.Drawing.Size(296, 275);
            this.pnlTableLayout.TabIndex = 17;
            // 
            // lnk_ForgotPassword
            // 
            this.lnk_ForgotPassword.AutoSize = true;
            this.lnk_ForgotPassword.Location = new System.Drawing.Point(177, 158);
            this.lnk_ForgotPassword.Name = "lnk_ForgotPassword";
            this.lnk_ForgotPassword.Size = new System.Drawing.Size(84, 13);
            this.lnk_ForgotPassword.TabIndex = 19;
            this.lnk_ForgotPassword.TabStop = true;
            this.lnk_ForgotPassword.Text = "Forgot Password?";
            this.lnk_ForgotPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_ForgotPassword_LinkClicked);
            // 
            // btn_LoginAgain
            // 
            this.btn_LoginAgain.ForeColor = System.Drawing.Color.Black;
            this.btn_LoginAgain.Location = new System.Drawing.Point(110, 99);
            this.btn_LoginAgain.Name = "btn_LoginAgain";
            this.btn_LoginAgain.Size = new System.Drawing.Size(75, 23);
            this.btn_LoginAgain.TabIndex = 18;
            this.btn_LoginAgain.Text = "Login again";
            this.btn_LoginAgain.UseVisualStyleBackColor = true;
            this.btn_LoginAgain.Click += new System.EventHandler(this.btn_LoginAgain_Click);
            // 
            // lbl_ForgotPasswordMessage
            // 
            this.lbl_ForgotPasswordMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ForgotPasswordMessage.AutoSize = true;
            this.lbl_ForgotPasswordMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ForgotPasswordMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(19)))), ((int)(((byte)(26)))));
            this.lbl_ForgotPasswordMessage.Location = new System.Drawing.Point(55, 134);
            this.lbl_ForgotPasswordMessage.Name = "lbl_ForgotPasswordMessage";
            this.lbl_ForgotPasswordMessage.Size = new System.Drawing.Size(185, 39);
            this.lbl_ForgotPasswordMessage.TabIndex = 17;
            this.lbl_ForgotPasswordMessage.Text = "An email has been sent to your support email address with your details.";
            this.lbl_ForgotPasswordMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btn_Login;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.ClientSize = new System.Drawing.Size(318, 270);
            this.Controls.Add(this.pnlTableLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "LG01";
            this.Text = "CALVEREN Login";
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LoginForm_KeyDown);
            this.pnlMessage.ResumeLayout(false);
            this.pnlMessage.PerformLayout();
            this.pnlTableLayout.ResumeLayout(false);
            this.pnlTableLayout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region --------------------------------------------------------------------------Events

        /// <summary>
        /// Localises the captions first, so that the stored username written below is not
        /// overwritten by the caption pass.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            
            try
            {
                SetStrings(this, new EventArgs());
                //Set the username field to the value stored in the registry
                string userName = string.Empty;
                // When no username is stored, the string stays empty and the box keeps whatever
                // the designer gave it.
                CALVERENRegistry.Instance.GetUsername(ref userName);
                if (!string.IsNullOrEmpty(userName))
                {
                    tbx_Username.Text = userName;
                }
                // Starts the form in login mode; lnk_ForgotPassword_LinkClicked and
                // btn_LoginAgain_Click flip these same controls later.
                lbl_ForgotPasswordMessage.Visible = false;
                btn_LoginAgain.Visible = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within LoginForm_Load method", ex);
            }
        }

        /// <summary>
        /// Each lookup pairs a language tag with the English text the designer uses, so the
        /// captions and tooltips follow the loaded language data.
        /// </summary>
        private void SetStrings(object sender, EventArgs e)
        {
            try
            {
                //captions
                this.Text = LanguageData.Instance.GetTagFromName("LG01", "CALVEREN Login");
                lnk_WebsiteLink.Text = LanguageData.Instance.GetTagFromName("LGCTL13", "www.support-site.example");
                label1.Text = LanguageData.Instance.GetTagFromName("LGCTL00", "Welcome.");
                // This label shows the password caption, and its mouse handlers unmask the
                // password box.
                lblUsernameTitle.Text = LanguageData.Instance.GetTagFromName("LGCTL01", "Password");
                lbl_passwordTitle.Text = LanguageData.Instance.GetTagFromName("LGCTL02", "Username");
                btn_Login.Text = LanguageData.Instance.GetTagFromName("LGCTL03", "Login");
                lbl_WelcomeMessage.Text = LanguageData.Instance.GetTagFromName("LGCTL04", "Please login:");
                lbl_RegisterMessage.Text = LanguageData.Instance.GetTagFromName("LGCTL12", "No user account? Click the link below to register.");
                btn_LoginAgain.Text = LanguageData.Instance.GetTagFromName("LGCTL08", "Login again");
                lbl_ForgotPasswordMessage.Text = LanguageData.Instance.GetTagFromName("LGCTL09", "Password reset." + 
                    Environment.NewLine + Environment.NewLine + 
                    "Please check your support email inbox.");

                //tips
                //---------------------------------------
                string tip = LanguageData.Instance.GetTagFromName("LGTTP0", "Enter your username");
                // One ToolTip component holds the tips for all four controls, each one keyed by
                // its control.
                tipUsername.SetToolTip(tbx_Username, tip);
                
                tip = LanguageData.Instance.GetTagFromName("LGTTP1", "Enter your password");
                tipUsername.SetToolTip(tbx_Password, tip);
                
                tip = LanguageData.Instance.GetTagFromName("LGTTP2", "Login to the application");
                tipUsername.SetToolTip(btn_Login, tip);
                
                tip = LanguageData.Instance.GetTagFromName("LGTTP3", "www.support-site.example");
                tipUsername.SetToolTip(lnk_WebsiteLink, tip);
                //---------------------------------------
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within SetStrings method", ex);
            }
        }

        /// <summary>
        /// The registry is written before the details dialog opens, so the dialog starts from an
        /// empty user.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                //register a new user: nobody is signed in while the details are entered
                new User().WriteToRegistry();
                ValtaVan.UserDetailsForm.UserDetailsForm frm = new ValtaVan.UserDetailsForm.UserDetailsForm();
                // ShowDialog blocks until the details form closes, and only then does the login
                // box close.
                frm.ShowDialog();
                //close login box
                Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within linkLabel1_LinkClicked method", ex);
            }
        }

        /// <summary>
        /// The local format check runs before the web service call, so a password with a bad format
        /// never reaches the server.
        /// </summary>
        private void btn_Login_Click(object sender, EventArgs e)
        {
            try
            {
                //Fields are filled
                User checkUser = new User();
                checkUser.UserName = tbx_Username.Text;
                checkUser.Password = tbx_Password.Text;

                //Check that the password is valid
                string message = string.Empty;
                bool userExists = false;
                bool checkPassword = false;
                bool passwordValid = false;
                // Example: "Password1" has 9 characters, the uppercase 'P' and the lowercase 'a',
                // so it is valid; "password" fails because it has no uppercase letter.
                if (checkUser.Password.Length >= 8)
                {
                    if (checkUpper(checkUser.Password))
                    {
                        checkPassword = checkLower(checkUser.Password);
                    }
                    else
                    {
                        checkPassword = false;
                    }
                }
                else
                {
                    checkPassword = false;
                }
                passwordValid = checkPassword;
                
                //If the password is not valid, inform the user
                if (!passwordValid)
                {
                    message = "Your password either does not match the required format, or you have not changed your password since upgrading to this version of the PCM Manager Software. Please press the Forgot Password? link for your details to be sent to your support email, and try again.";
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);   
                    return;
                }

                //Check User against webservice
                WebServiceInterface.Instance.UserExists(checkUser.UserName, checkUser.Password, ref userExists, ref message,false);
                // The message here is the text UserExists returned by ref, and it is reused below
                // if the record fetch fails.
                if (userExists && passwordValid != false)
                {
                    //Get the rest of the details for the user
                    if (!checkUser.GetUserRecord())
                    {
                        // Shows the web service's message and still falls through to Close, so the
                        // dialog closes even when the record could not be read.
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);   
                    }
                    else //write to registry
                    {
                        // Only a record that was fetched successfully is written to the registry.
                        checkUser.WriteToRegistry();
                    }
                    //close login box
                    Close();

                }
                else //Username/password not found
                {
                    // The form stays open here so the user can correct the fields.
                    message = LanguageData.Instance.GetTagFromName("LGCTL05", "The username or password is not right. Press the Forgot Password? link for a new password to be sent to you.");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within btn_Login_Click method", ex);
            }
        }

        /// <summary>
        /// Only the ASCII range 'A' to 'Z' counts, so an accented capital such as 'É' does not
        /// satisfy the rule. An empty string returns false.
        /// </summary>
        private bool checkUpper(string str)
        { 
            foreach (var character in str)
            {
                if ((character >= 65 && character <= 90))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the ASCII range 'a' to 'z' counts. The method returns at the first match, so a long
        /// string costs nothing once a lowercase letter is found.
        /// </summary>
        private bool checkLower(string str)
        {
            foreach (var character in str)
            {
                if ((character >= 97 && character <= 122))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Undoes the hiding done in lnk_ForgotPassword_LinkClicked. Both lists of controls must
        /// stay in step, or a control will stay hidden after a reset.
        /// </summary>
        private void btn_LoginAgain_Click(object sender, EventArgs e)
        {
            try
            {
                lbl_WelcomeMessage.Visible = true;
                lblUsernameTitle.Visible = true;
                lbl_passwordTitle.Visible = true;
                tbx_Username.Visible = true;
                tbx_Password.Visible = true;
                btn_Login.Visible = true;
                lbl_RegisterMessage.Visible = true;
                pnlMessage.Visible = true;
                //hide Forgot password stuff
                lbl_ForgotPasswordMessage.Visible = false;
                btn_LoginAgain.Visible = false;
                // Focus goes to the password box because the username is still filled in from
                // before.
                tbx_Password.Focus();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within btn_LoginAgain_Click method", ex);
            }
        }

        /// <summary>
        /// The password stays readable only while the mouse button is held down on the password
        /// caption.
        /// </summary>
        private void label3_MouseDown(object sender, MouseEventArgs e)
        {
            tbx_Password.UseSystemPasswordChar = false;
        }

        /// <summary>
        /// Releasing the button masks the password again.
        /// </summary>
        private void label3_MouseUp(object sender, MouseEventArgs e)
        {
            tbx_Password.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// Other keys, and any key pressed without Ctrl, are left unhandled so they still reach the
        /// focused control.
        /// </summary>
        private void LoginForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Check whether the CTRL key was also pressed.
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        //Help launch
                        case Keys.F2:
                            // Passes the form's Tag so the help system can open the page for this
                            // dialog.
                            Utilities.LaunchHelp(this.Tag.ToString());
                            e.Handled = true;
                            break;
                        //Current Page Information
                        case Keys.F3:
                            // Shows the Tag as an information message so the user can tell which
                            // screen is open.
                            SytemMessageData.Instance.Text(this.Tag.ToString(), SytemMessageData.Message.Information);
                            SytemMessageData.Instance.Divider(SytemMessageData.Message.Information); 
                            e.Handled = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within LoginForm_KeyDown method", ex);
            }
        }

        #endregion

        #region --------------------------------------------------------------------------Private Functions

        /// <summary>
        /// The event's success flag decides whether the common group's CMNMSG01 is shown as
        /// information or CMNMSG00 is shown as an error.
        /// </summary>
        private void Register(object sender, CALVERENCommon.Event.MessageEventArgs e)
        {
            try
            {
                if (e.mbSuccess)
                {
                    string message = LanguageData.Instance.GetTagFromName(LanguageGroup.CommonGroup, "CMNMSG01");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                }
                else
                {
                    string message = LanguageData.Instance.GetTagFromName(LanguageGroup.CommonGroup, "CMNMSG00");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within Register method", ex);
            }
        }

        /// <summary>
        /// Keeps drawing 8-character strings from the 62 letters and digits until one has both an
        /// uppercase and a lowercase letter. If an exception is thrown, it is logged and the ref
        /// argument keeps whatever value it last had.
        /// </summary>
        private void CreatePassword(ref string password)
        {
            try
            {
                bool checkPassword = false;
                bool checkUpper = false;
                bool checkLower = false;
                // A cryptographic generator is used, and the using block disposes it after the
                // loop.
                using (var random = new RNGCryptoServiceProvider())
                {
                    do
                    {
                        const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                        // Each of the 8 positions gets its own independent index from
                        // NextRandomIndex over the same alphabet.
                        password = new string(Enumerable.Repeat(chars, 8)
                            .Select(s => s[NextRandomIndex(random, s.Length)]).ToArray());
                        //no lower case character present
                        checkLower = password[0] < '[' && password[1] < '[' && password[2] < '[' && password[3] < '[' &&
                            password[4] < '[' && password[5] < '[' && password[6] < '[' && password[7] < '[';
                        //no upper case character present
                        checkUpper = (password[0] > '`' || password[0] < 'A') && (password[1] > '`' || password[1] < 'A') &&
                            (password[2] > '`' || password[2] < 'A') && (password[3] > '`' || password[3] < 'A') && (password[4] > '`' || password[4] < 'A') &&
                            (password[5] > '`' || password[5] < 'A') && (password[6] > '`' || password[6] < 'A') && (password[7] > '`' || password[7] < 'A');
                        // Uppercase letters and digits are all below '[', so "no lowercase" means
                        // every character is below '['. "No uppercase" means no character falls
                        // between 'A' and '`'. Example: "AB123456" sets checkLower, so the string
                        // is redrawn.
                        checkPassword = checkUpper || checkLower;

                    } while (checkPassword);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within CreatePassword method", ex);
            }
        }

        /// <summary>
        /// Returns an unbiased index in the range 0 to max-1 by rejecting raw values in the uneven
        /// tail. max must be greater than zero, or the modulo divides by zero.
        /// </summary>
        private static int NextRandomIndex(RandomNumberGenerator random, int max)
        {
            byte[] buffer = new byte[4];
            // For max 62, uint.MaxValue % 62 is 3, so the limit is 4294967292. That is an exact
            // multiple of 62, and only the four values at or above it are drawn again.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
            uint value;
            do
            {
                random.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            // Below the limit, every residue appears the same number of times, so each of the 62
            // characters is equally likely.
            return (int)(value % (uint)max);
        }

        /// <summary>
        /// The order matters: fetch the stored password, load the record, generate a new password,
        /// save it, then email it. If either early return is taken, the form stays in login mode
        /// and nothing is sent.
        /// </summary>
        private void lnk_ForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                String message = string.Empty;
                String Password = string.Empty;
                User checkUser = new User();
                checkUser.UserName = checkUser.mszUserName = tbx_Username.Text;
                // The current password comes back by ref and is placed in mszPassword before
                // GetUserRecord runs.
                WebServiceInterface.Instance.GetPassword(tbx_Username.Text, ref Password);
                checkUser.mszPassword = Password;
                // When the record cannot be read, nothing is changed and the method returns with
                // no message.
                if (!checkUser.GetUserRecord())
                {
                    return;
                }
                // This overwrites the fetched password in the same variable with the new random
                // one.
                CreatePassword(ref Password);

                // A result of -1 means the server did not accept the edit, so no email is sent and
                // the screen is not switched.
                if (WebServiceInterface.Instance.EditUserRecord(checkUser.mszUserName, checkUser.Password, checkUser.mszUserName, Password,
                    checkUser.mszRealName, checkUser.mszAccess, checkUser.mszCompany, checkUser.mszAddressLine1, checkUser.mszAddressLine2,
                    checkUser.mszPostCode, checkUser.mszCounty, checkUser.mszCountry, checkUser.mszTelephone, checkUser.mszMobile,
                    checkUser.mszEcertCount, checkUser.mszPrivilege, checkUser.mszNotification, checkUser.mszMarketingNotification, ref message) == -1)
                {
                    return;
                }
                // From here on checkUser.Password and Password hold the same new value.
                checkUser.Password = Password;
            

                //send new password and details to user BODY
                string body = @"<a href='CALVEREN Contact Details'><img src='cid:CALVERENLogo' title='CALVEREN Contact Details'/></a>" +Environment.NewLine + 
                    "The following user password has been resent at the request of the maintainer." + Environment.NewLine + Environment.NewLine +
                    "CALVEREN Username: {0}" + Environment.NewLine +
                    "First Access Password: LOCKED" + Environment.NewLine +
                    "Current Password: {1}" + Environment.NewLine  +
                    "New User Password: {2}" + Environment.NewLine + Environment.NewLine +
                    "All new users should change their password at first access." + Environment.NewLine + Environment.NewLine +
                    "NOTE: All password strings are at least eight characters long and contain the characters A-Z, a-z or 0-9." + Environment.NewLine + Environment.NewLine +
                    "DO NOT ATTEMPT TO LOG IN WITH THE FIRST ACCESS PASSWORD." 
                    + Environment.NewLine + Environment.NewLine + "Fault Reporting System" + Environment.NewLine +
                    "Sample Components Ltd" + Environment.NewLine +
                    "Unit 1 Example Business Park" + Environment.NewLine +
                    "Example Road" + Environment.NewLine +
                    "Exampletown, EX1 1AA, UK" + Environment.NewLine + Environment.NewLine;
                // Placeholder {0} is the username from the box; {1} and {2} both receive the new
                // password because of the assignment above.
                string message1 = string.Format(body, tbx_Username.Text,checkUser.Password, Password);
                string supportEmail = string.Empty;
                // The support address and the mail server both come from the registry, and an
                // empty value is passed on unchecked.
                CALVERENRegistry.Instance.GetSupportEmail(ref supportEmail);
                string mailServer = string.Empty;
                CALVERENRegistry.Instance.GetMailServer(ref mailServer);
                // The text of the username box is passed to the mail call along with the registry
                // values.
                EmailWorker.Send(mailServer, supportEmail, tbx_Username.Text, "PCM Manager - User Login Request - Password Recovery", message1, string.Empty);        

                //cloak everything
                lbl_WelcomeMessage.Visible = false;
                // Hides the login controls so that only the reset message and the Login again
                // button stay visible.
                lblUsernameTitle.Visible = false;
                lbl_passwordTitle.Visible = false;
                tbx_Username.Visible = false;
                tbx_Password.Visible = false;
                btn_Login.Visible = false;
                lbl_RegisterMessage.Visible = false;
                pnlMessage.Visible = false;
                //show Forgot password stuff
                lbl_ForgotPasswordMessage.Visible = true;
                btn_LoginAgain.Visible = true;
                // Selecting the button lets Enter or Space return to login mode straight away.
                btn_LoginAgain.Select();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception within lnk_ForgotPassword_LinkClicked method", ex);
            }
        }


        #endregion

    }
}
