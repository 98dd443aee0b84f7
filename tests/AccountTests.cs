/*
 * Tests drive the program's registration, login, account page, messages, extended warranty,
 * service request and customer support forms against the web-service replacement, which runs under
 * mono as a separate process. The one-time setup writes a new data file, saves the registry values
 * it and the tests will overwrite, points WebServiceURL at a free local port, starts the service
 * and waits until a connection test passes. The one-time teardown kills the service and puts the
 * saved values back. All tests share one service and one data file, so each test uses its own user
 * names to keep its records apart. Users are signed in by writing a name and password to the
 * registry, form handlers are invoked by name through Call, and private controls are reached
 * through Field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using CALVERENCommon.CommonData;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.Event;
using static Tests.ValtaVanTests;

namespace Tests
{
    //==============================================================================
    // Sign-in, the account page, its messages and extended warranty, against the
    // web-service replacement in stubs/WebService with a fresh data file
    //==============================================================================
    [TestFixture]
    public class AccountTests
    {
        /// <summary>
        /// The web-service process started in setup; teardown kills it and waits for it to exit.
        /// </summary>
        private Process mService;
        /// <summary>
        /// Registry values of Settings as they were before the fixture ran, one per entry and in
        /// the same order. GetValue gives null for a value that is absent, and that null is handed
        /// back unchanged in teardown.
        /// </summary>
        private object[] mPrevious;
        /// <summary>
        /// The settings this fixture overwrites: WebServiceURL in setup, UserName and Password
        /// through SignIn, and DeliveryAddress in the service-request test. TimeZone and DateFormat
        /// are not listed here because their test clears them in its own finally block.
        /// </summary>
        private static readonly string[] Settings = { "WebServiceURL", "UserName", "Password", "DeliveryAddress" };

        [OneTimeSetUp]
        public void StartService()
        {
            string szData = Setup.DataFolder + "AccountService.txt";
            // The new file holds only a System section with two keys, so every run starts with no
            // users, messages or warranties left over from an earlier run.
            File.WriteAllText(szData, "[System]\nKey\tValue\nUserEmailAddress\tregister@localhost\nSerialNumberSender\twarranty@localhost\n");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.szKeyPath))
            {
                // The old values are read before StandIn.SetSetting changes any of them, so
                // teardown can restore them.
                mPrevious = Array.ConvertAll(Settings, s => key.GetValue(s));
            }
            // The trailing slash is needed because HttpListener accepts only prefixes that end in
            // '/'.
            string szURL = "http://127.0.0.1:" + StandIn.FreePort() + "/";
            StandIn.SetSetting("WebServiceURL", szURL);
            // The executable path and the data path are quoted so that folders containing spaces
            // still work.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestContext.CurrentContext.TestDirectory, "WebService.exe") +
                "\" --url " + szURL + " --data \"" + szData + "\"");
            start.UseShellExecute = false;
            // The service prints a line for each call. Reading that output through an empty
            // handler keeps the pipe drained, so the service never blocks on a full buffer.
            start.RedirectStandardOutput = true;
            mService = Process.Start(start);
            mService.OutputDataReceived += delegate { };
            mService.BeginOutputReadLine();
            string szError = string.Empty;
            // The connection test is retried up to 100 times with 100 ms between tries, which is
            // about ten seconds. Setup continues after that whether or not the test has passed.
            for (int i = 0; i < 100 && !WebServiceInterface.Instance.TestInternetConnection(ref szError); i++)
            {
                Thread.Sleep(100);
            }
        }

        [OneTimeTearDown]
        public void StopService()
        {
            // The process has ended before the settings are restored.
            mService.Kill();
            mService.WaitForExit();
            // Each setting is restored from the value saved at the same index.
            for (int i = 0; i < Settings.Length; i++)
            {
                StandIn.SetSetting(Settings[i], mPrevious[i]);
            }
        }

        #region Helpers
        /// <summary>
        /// Adds a user straight through the service, without going through the registration form,
        /// so no welcome message is sent. The real name stored is "Real " plus the login name,
        /// which the account-page test checks. The new user is then signed in.
        /// </summary>
        private static User AddUser(string szName, string szPassword)
        {
            string szError = string.Empty;
            WebServiceInterface.Instance.AddUserRecord(szName, szPassword, "Real " + szName, "Manager", "Co", "1 Road", "", "EX1", "Shire", "UK",
                "01", "07", "0", "False", "True", "True", ref szError);
            return SignIn(szName, szPassword);
        }

        /// <summary>
        /// Only writes the name and password to the registry and asks nothing of the service. Tests
        /// pass empty strings to leave no user in the registry before a form has to register or log
        /// one in.
        /// </summary>
        private static User SignIn(string szName, string szPassword)
        {
            User user = new User();
            user.UserName = szName;
            user.Password = szPassword;
            user.WriteToRegistry();
            return user;
        }

        /// <summary>
        /// Reads the user's message-to records up to 100 times, 100 ms apart, and returns as soon
        /// as there are at least nAtLeast rows; otherwise it returns the last read after about ten
        /// seconds. With nAtLeast 0 it returns after the first read, which is how tests take a
        /// current count.
        /// </summary>
        private static DataTable Inbox(string szName, int nAtLeast)
        {
            DataTable table = new DataTable("Inbox");
            string szError = string.Empty;
            for (int i = 0; i < 100; i++)
            {
                WebServiceInterface.Instance.GetAllMessageToRecordsForUser(szName, ref table, ref szError);
                if (table.Rows.Count >= nAtLeast)
                    break;
                Thread.Sleep(100);
            }
            return table;
        }

        private static void Text(object form, string szField, string szText)
        {
            ((Control)Field(form, szField)).Text = szText;
        }

        /// <summary>
        /// Returns the whole system message log. Tests take its length before an action and look
        /// only at the text after that offset, so only what the action wrote is checked.
        /// </summary>
        private static string Pad()
        {
            return File.ReadAllText(Setup.DataFolder + "SystemMessageLog.sml");
        }

        // The account page in a shown window, so its lists have handles
        private static ValtaVan.UserAccountForm.UserAccountForm Page(Form host)
        {
            ValtaVan.UserAccountForm.UserAccountForm page = new ValtaVan.UserAccountForm.UserAccountForm();
            page.Dock = DockStyle.Fill;
            host.Controls.Add(page);
            host.Show();
            return page;
        }

        // The messages tab chosen, which reads the list
        private static ListView Messages(ValtaVan.UserAccountForm.UserAccountForm page)
        {
            ((TabControl)Field(page, "mAccountTabControl")).SelectedIndex = 1;
            return (ListView)Field(page, "MessagesListView");
        }
        #endregion

        #region Sign-in and the account page
        [Test]
        public void RegisteringAUserAddsItSignsItInAndWelcomesIt()
        {
            // No user is in the registry, so the form has to register one.
            SignIn(string.Empty, string.Empty);
            using (ValtaVan.UserDetailsForm.UserDetailsForm form = new ValtaVan.UserDetailsForm.UserDetailsForm())
            {
                // The password contains an upper-case letter, a lower-case letter, a digit and
                // '!'. The other required boxes get "x".
                Text(form, "mLoginNameText", "new@example.com");
                Text(form, "mNewPassword", "Strong!pw1");
                Text(form, "mConfirmPassword", "Strong!pw1");
                Text(form, "mRealNameText", "Nia New");
                foreach (string szBox in new[] { "mCompanyText", "mAddressLine1", "mPostCode", "mCounty", "mCountry" })
                    Text(form, szBox, "x");
                Call(form, "OKBtn_Click", null, EventArgs.Empty);
            }
            // The registry now holds the newly registered name.
            User user = new User();
            user.ReadFromRegistry();
            Assert.AreEqual("new@example.com", user.UserName);
            // GetUserRecord fetches the record from the service and returns true when it is found;
            // that is what fills RealName.
            Assert.IsTrue(user.GetUserRecord());
            Assert.AreEqual("Nia New", user.RealName);
            // Registering through the form sends exactly one welcome message.
            Assert.AreEqual(1, Inbox("new@example.com", 1).Rows.Count, "the welcome message");
            using (Form host = new Form())
            {
                // The eighth column of the first listed message must not contain the password that
                // was just chosen.
                StringAssert.DoesNotContain("Strong!pw1", Messages(Page(host)).Items[0].SubItems[7].Text, "the welcome message holds no password");
            }
        }

        [Test]
        public void AnEmptyPasswordOrATakenNameIsRefused()
        {
            AddUser("taken@example.com", "Taken!pw1");
            // Signs out the taken user so the form registers rather than edits.
            SignIn(string.Empty, string.Empty);
            using (ValtaVan.UserDetailsForm.UserDetailsForm form = new ValtaVan.UserDetailsForm.UserDetailsForm())
            {
                Text(form, "mLoginNameText", "taken@example.com");
                // The offset is taken once, so both later checks look at everything written after
                // the first click.
                int nPad = Pad().Length;
                Call(form, "OKBtn_Click", null, EventArgs.Empty);
                // With only the login name filled in and the password boxes empty, the password
                // check refuses first.
                StringAssert.Contains("The password is not valid.", Pad().Substring(nPad));
                // Every remaining box, the passwords included, now holds a valid value, so the
                // taken name is the only reason left to refuse.
                foreach (string szBox in new[] { "mNewPassword", "mConfirmPassword", "mRealNameText", "mCompanyText", "mAddressLine1", "mPostCode", "mCounty", "mCountry" })
                    Text(form, szBox, "Taken!pw2");
                Call(form, "OKBtn_Click", null, EventArgs.Empty);
                StringAssert.Contains("This login name is already in use.", Pad().Substring(nPad));
            }
            // The original password still fetches the record, so the refused registration changed
            // nothing.
            Assert.IsTrue(SignIn("taken@example.com", "Taken!pw1").GetUserRecord(), "the user is not changed");
        }

        [Test]
        public void PasswordBoxesTakeTheCharactersTheStrengthRuleNeeds()
        {
            using (ValtaVan.UserDetailsForm.UserDetailsForm form = new ValtaVan.UserDetailsForm.UserDetailsForm())
            {
                // Setting Handled to true suppresses a key in WinForms, so '!' is accepted by the
                // box and a space is refused.
                KeyPressEventArgs bang = new KeyPressEventArgs('!');
                Call(form, "mPasswordText_KeyPress", null, bang);
                Assert.IsFalse(bang.Handled);
                KeyPressEventArgs space = new KeyPressEventArgs(' ');
                Call(form, "mConfirmPasswordText_KeyPress", null, space);
                Assert.IsTrue(space.Handled);
            }
        }

        [Test]
        public void LoginRefusesAWrongPasswordAndSignsInWithTheRightOne()
        {
            AddUser("login@example.com", "Login!pw1");
            SignIn(string.Empty, string.Empty);
            using (ValtaVan.LoginForm.LoginForm login = new ValtaVan.LoginForm.LoginForm())
            {
                Text(login, "tbx_Username", "login@example.com");
                // A wrong password of the same kind as a valid one (letters and digits).
                Text(login, "tbx_Password", "Wrong1pwX");
                int nPad = Pad().Length;
                Call(login, "btn_Login_Click", null, EventArgs.Empty);
                StringAssert.Contains("The username or password is not right.", Pad().Substring(nPad));
                // The forgot-password label stays hidden, so a wrong password does not trigger a
                // password reset.
                Assert.IsFalse(((Control)Field(login, "lbl_ForgotPasswordMessage")).Visible, "no reset was made");
                Text(login, "tbx_Password", "Login!pw1");
                Call(login, "btn_Login_Click", null, EventArgs.Empty);
            }
            User user = new User();
            user.ReadFromRegistry();
            // Name and password are joined with "|" so that one assertion checks both registry
            // values.
            Assert.AreEqual("login@example.com|Login!pw1", user.UserName + "|" + user.Password);
        }

        [Test]
        public void ForgotPasswordSetsANewPasswordOnTheService()
        {
            AddUser("forgot@example.com", "Forgot!pw1");
            using (ValtaVan.LoginForm.LoginForm login = new ValtaVan.LoginForm.LoginForm())
            {
                Text(login, "tbx_Username", "forgot@example.com");
                // The link uses the login name already typed into the box.
                Call(login, "lnk_ForgotPassword_LinkClicked", null, null);
            }
            string szPassword = string.Empty;
            WebServiceInterface.Instance.GetPassword("forgot@example.com", ref szPassword);
            Assert.AreNotEqual("Forgot!pw1", szPassword);
            // The new password must be exactly eight letters or digits with at least one
            // upper-case and one lower-case letter.
            StringAssert.IsMatch("^(?=.*[A-Z])(?=.*[a-z])[A-Za-z0-9]{8}$", szPassword);
        }

        [Test]
        public void TheAccountPageShowsTheSignedInUserAndFollowsAnEdit()
        {
            User user = AddUser("page@example.com", "Page!pw1");
            using (Form host = new Form())
            {
                ValtaVan.UserAccountForm.UserAccountForm page = Page(host);
                User updated = null;
                // The first handler captures the user carried by the update event, so the test can
                // check the main window would receive it.
                page.SetEvents((s, e) => updated = e.mUser, (s, e) => { });
                page.Open();
                page.Close();
                Assert.AreEqual("Real page@example.com", ((Label)Field(page, "UserNameLabel")).Text);
                // A user added through AddUser has no messages, so the count is 0 of 0.
                StringAssert.EndsWith("0 unread of 0 messages)", ((Label)Field(page, "labelInbox")).Text);

                user.GetUserRecord();
                user.Company = "Edited Ltd";
                // The update event is raised directly with the edited user; the label and the
                // first handler must both follow it.
                page.UpdateUserEvent(null, new UserEventArgs(user));
                Assert.AreEqual("Edited Ltd", ((Label)Field(page, "CompanyLabel")).Text);
                Assert.AreSame(user, updated, "the main window hears of it");
            }
        }

        [Test]
        public void DeleteAccountRemovesTheUserAtTheServiceAndTheLoginRefusesIt()
        {
            AddUser("gone@example.com", "Gone!pw12");
            // A message is sent first so the test can check that deleting the account also removes
            // the user's messages.
            MessageWorker.Send("Sender", "s@example.com", new[] { "gone@example.com" }, "Hi", "Body", null);
            Inbox("gone@example.com", 1);
            string szShown = null, szRefused = null;
            // Deleting an account opens dialogs while the click handler is still running. This
            // WinForms timer ticks inside their message loops and answers them.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                // OpenForms is copied into a list first, because closing a form while enumerating
                // the live collection would change it.
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    // Each confirmation box is answered Yes.
                    if (open.GetType().Name == "MessageBoxForm")
                        open.DialogResult = DialogResult.Yes;
                    else if (open is ValtaVan.LoginForm.LoginForm && open.Visible)
                    {
                        // When the login form appears, the timer stops so this branch runs only
                        // once. The branch records what the account page shows, tries to log in as
                        // the deleted user, keeps the log text written by that attempt and closes
                        // the form.
                        answer.Stop();
                        szShown = ((Label)Field(Field(open.Owner, "mUserAccountForm"), "EmailLabel")).Text;
                        Text(open, "tbx_Username", "gone@example.com");
                        Text(open, "tbx_Password", "Gone!pw12");
                        int nPad = Pad().Length;
                        Call(open, "btn_Login_Click", null, EventArgs.Empty);
                        szRefused = Pad().Substring(nPad);
                        open.Close();
                    }
                }
            };
            using (ValtaVan.ValtaVanForm form = new ValtaVan.ValtaVanForm())
            {
                ValtaVan.UserAccountForm.UserAccountForm page = (ValtaVan.UserAccountForm.UserAccountForm)Field(form, "mUserAccountForm");
                // Open and Close are called on the page before the delete link is clicked.
                page.Open();
                page.Close();
                answer.Start();
                Call(page, "DeleteAccount_LinkClicked", null, null);
            }
            answer.Dispose();
            // Starts at true, so the assertion fails unless the service reports the name as
            // absent.
            bool bExists = true;
            WebServiceInterface.Instance.UserNameExists("gone@example.com", ref bExists);
            Assert.IsFalse(bExists, "the user is gone from the service");
            // With nAtLeast 0 the helper reads once, so an empty inbox is not waited on.
            Assert.AreEqual(0, Inbox("gone@example.com", 0).Rows.Count, "and so are its messages");
            Assert.AreEqual(string.Empty, szShown, "the page shows nobody behind the login");
            StringAssert.Contains("The username or password is not right.", szRefused);
        }

        [Test]
        public void ADateFormatOrTimeZoneChangeSeenByTheMainWindowRewritesTheMessageDates()
        {
            // Starts in UTC with day-first dates, matching the rows added below.
            StandIn.SetSetting("TimeZone", "UTC");
            StandIn.SetSetting("DateFormat", "DayMonthYear");
            try
            {
                using (ValtaVan.ValtaVanForm form = new ValtaVan.ValtaVanForm())
                {
                    ListView list = (ListView)Field(Field(form, "mUserAccountForm"), "MessagesListView");
                    list.Items.Add(new ListViewItem(new[] { "", "a@b", "s", "18/12/2026 23:30:00", "Read", "1", "1", "b" }));
                    ListView warranty = (ListView)Field(Field(form, "mUserAccountForm"), "ExtWarListView");
                    warranty.Items.Add(new ListViewItem(new[] { "C-700123", "01/12/2026", "18/12/2026" }));
                    ValtaVanTests.Call(form, "mFormatTimer_Tick", null, EventArgs.Empty);
                    // The timer tick with unchanged settings leaves the text as it was.
                    Assert.AreEqual("18/12/2026 23:30:00", list.Items[0].SubItems[3].Text, "nothing changed");
                    StandIn.SetSetting("DateFormat", "YearMonthDay");
                    StandIn.SetSetting("TimeZone", "Europe/Berlin");
                    ValtaVanTests.Call(form, "mFormatTimer_Tick", null, EventArgs.Empty);
                    // 23:30 UTC on 18 December is 00:30 on 19 December in Berlin, which is UTC+1
                    // in winter, and the date is rewritten year first.
                    Assert.AreEqual("2026/12/19 00:30:00", list.Items[0].SubItems[3].Text);
                    // Warranty dates carry no time, so only their order changes: 01/12/2026
                    // becomes 2026/12/01.
                    Assert.AreEqual("2026/12/01|2026/12/18", warranty.Items[0].SubItems[1].Text + "|" + warranty.Items[0].SubItems[2].Text);
                }
            }
            finally
            {
                // The settings are cleared even if an assertion fails, so other tests do not
                // inherit them.
                StandIn.SetSetting("DateFormat", null);
                StandIn.SetSetting("TimeZone", null);
            }
        }
        #endregion

        #region Messages
        [Test]
        public void AMessageOneUserSendsIsListedForTheOtherAndReadingMarksItRead()
        {
            AddUser("to@example.com", "To!pw1234");
            AddUser("from@example.com", "From!pw12");
            using (ValtaVan.WriteMessageForm.WriteMessageForm write = new ValtaVan.WriteMessageForm.WriteMessageForm("to@example.com", "Hello", "Body text"))
            {
                Call(write, "Window_Load", null, EventArgs.Empty);
                Call(write, "buttonSend_Click", null, EventArgs.Empty);
            }
            // The recipient is signed in before the page is built, and the page lists the
            // signed-in user's messages.
            User to = SignIn("to@example.com", "To!pw1234");
            Inbox("to@example.com", 1);
            using (Form host = new Form())
            {
                ValtaVan.UserAccountForm.UserAccountForm page = Page(host);
                ListView list = Messages(page);
                Assert.AreEqual(1, list.Items.Count);
                Assert.AreEqual("from@example.com|Hello|Unread", list.Items[0].SubItems[1].Text + "|" + list.Items[0].SubItems[2].Text + "|" + list.Items[0].SubItems[4].Text);
                ListViewItem item = list.Items[0];
                // The read form is built from columns 1 to 7 of the listed item and disposed
                // straight away; building it is enough to mark the message Read on the service.
                new ValtaVan.ReadMessageForm.ReadMessageForm(to.UserName, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text,
                    item.SubItems[4].Text, Convert.ToInt32(item.SubItems[5].Text), Convert.ToInt32(item.SubItems[6].Text), item.SubItems[7].Text).Dispose();
                Assert.AreEqual("Read", Inbox("to@example.com", 1).Rows[0]["Status"]);
            }
        }

        [Test]
        public void MarkingDeletingAndPrintingWorkOnTheSelectedMessage()
        {
            AddUser("mark@example.com", "Mark!pw12");
            MessageWorker.Send("Sender", "s@example.com", new[] { "mark@example.com" }, "Print me", "Line one", null);
            Inbox("mark@example.com", 1);
            using (Form host = new Form())
            {
                ValtaVan.UserAccountForm.UserAccountForm page = Page(host);
                ListView list = Messages(page);
                // The message is selected again before each action, because each action works on
                // the selected message.
                list.Items[0].Selected = true;
                Call(page, "ReadToolStripMenuItemClick", null, EventArgs.Empty);
                Assert.AreEqual("Read", Inbox("mark@example.com", 1).Rows[0]["Status"]);

                list.Items[0].Selected = true;
                Call(page, "PrintFile");
                // There is no printer here, so printing writes a -1.png page and, beside it, a
                // .txt file with the same base name that holds the printed text.
                string[] pages = Directory.GetFiles(Setup.DataFolder, "MessageToPrint*-1.png");
                Assert.AreEqual(1, pages.Length, "no printer here: the page is printed to a file");
                StringAssert.Contains("Result Message: Print me", File.ReadAllText(pages[0].Replace("-1.png", ".txt")));

                list.Items[0].Selected = true;
                Call(page, "DeleteToolStripMenuItemClick", null, EventArgs.Empty);
                // Deleting only sets the record's status to "Delete" on the service. The record is
                // still returned by the service, but it leaves the list and can be recovered.
                Assert.AreEqual("Delete", Inbox("mark@example.com", 1).Rows[0]["Status"]);
                Assert.AreEqual(0, list.Items.Count);
                Assert.IsTrue(((Button)Field(page, "recoverButton")).Enabled, "there is a message to recover");
            }
        }
        #endregion

        #region Extended warranty, service request, customer support
        [Test]
        public void ExtendedWarrantyTakesAValidSerialOnceAndListsIt()
        {
            AddUser("warranty@example.com", "Warr!pw12");
            using (Form host = new Form())
            {
                ValtaVan.UserAccountForm.UserAccountForm page = Page(host);
                // "C-700123" is accepted. "C700123" and "B-" are refused, and the repeated
                // "C-700123" is refused as already registered, so one item remains.
                foreach (string szSerial in new[] { "C-700123", "C700123", "B-", "C-700123" })
                    Call(page, "RegisterForExtendedWarrant_Event", null, new RegisterEventArgs(szSerial, "2026-12-18", "2026-12-01"));
                ListView list = (ListView)Field(page, "ExtWarListView");
                Assert.AreEqual(1, list.Items.Count);
                // The list shows the date given as the third argument before the one given as the
                // second, in the format Shown produces.
                Assert.AreEqual("C-700123|" + Shown(1, 12, 2026) + "|" + Shown(18, 12, 2026), list.Items[0].Text + "|" + list.Items[0].SubItems[1].Text + "|" + list.Items[0].SubItems[2].Text);
            }
            // The accepted registration sends one message to the user.
            Assert.AreEqual(1, Inbox("warranty@example.com", 1).Rows.Count, "the registration message");
        }

        [Test]
        public void AServiceRequestSavesTheAddressAndIsNotSentFromARestrictedSession()
        {
            User user = AddUser("service@example.com", "Serv!pw12");
            // Clears the saved delivery address so that the check below sees only what this test
            // saves.
            StandIn.SetSetting("DeliveryAddress", string.Empty);
            using (ValtaVan.ServiceRequestForm.ServiceRequestForm form = new ValtaVan.ServiceRequestForm.ServiceRequestForm())
            {
                Call(form, "ServiceRequestForm_Load", null, EventArgs.Empty);
                Text(form, "deliveryAddressRichTextBox", "Dock 4");
                // The session mode is restored in finally, so a failure here leaves the next tests
                // in Normal mode.
                ValtaVan.ServiceRequestForm.Global.Session.Mode = ValtaVan.ServiceRequestForm.Global.SessionMode.Restricted;
                try
                {
                    Call(form, "BTopLevelFunctionClick", null, EventArgs.Empty);
                }
                finally
                {
                    ValtaVan.ServiceRequestForm.Global.Session.Mode = ValtaVan.ServiceRequestForm.Global.SessionMode.Normal;
                }
                string szAddress = string.Empty;
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDeliveryAddress(ref szAddress);
                // A click in restricted mode must not save the typed address.
                Assert.AreNotEqual("Dock 4", szAddress, "a restricted session sends and keeps nothing");
                Call(form, "BTopLevelFunctionClick", null, EventArgs.Empty);
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDeliveryAddress(ref szAddress);
                // A click in normal mode saves it.
                Assert.AreEqual("Dock 4", szAddress);
            }
        }

        [Test]
        public void ACustomerSupportRequestGoesToTheSupportAddress()
        {
            AddUser("help@example.com", "Help!pw12");
            string szSupport = string.Empty;
            // The support address is read from the registry.
            CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetSupportEmail(ref szSupport);
            // Earlier tests may already have sent mail to this address, so the test counts it
            // first and expects exactly one more message afterwards.
            int nBefore = Inbox(szSupport, 0).Rows.Count;
            using (ValtaVan.CustomerSupportForm.CustomerSupportForm form = new ValtaVan.CustomerSupportForm.CustomerSupportForm())
            {
                Call(form, "CustomerSupportForm_Load", null, EventArgs.Empty);
                Text(form, "mSubjectText", "Cannot print");
                Call(form, "mSendBtn_Click", null, EventArgs.Empty);
            }
            Assert.AreEqual(nBefore + 1, Inbox(szSupport, nBefore + 1).Rows.Count);
        }
        #endregion
    }
}
