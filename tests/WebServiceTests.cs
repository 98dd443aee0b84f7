/*
 * Runs the WebServiceInterface client, MessageWorker and LogWorker against a WebService.exe
 * process that is started once for the fixture. StartService writes a tab-separated data file,
 * points the WebServiceURL setting at a free local port and waits for the service to answer;
 * StopService kills the process and puts the earlier URL back. All tests share the one service and
 * its data, so records added in one test are still there in later ones.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using NUnit.Framework;
using CALVERENCommon.Event;
using CALVERENCommon.WebServiceInterface;

namespace Tests
{
    //==============================================================================
    // The web-service client against the replacement in stubs/WebService, started
    // on a free port with a data file in which the system, version and menu
    // records are written as a person would
    //==============================================================================
    [TestFixture]
    public class WebServiceTests
    {
        private Process mService;
        private string mszDataFile;
        private string mszURL;
        /// <summary>
        /// The setting's value before the fixture, which may be null; StopService writes it back.
        /// </summary>
        private object mPreviousURL;

        [OneTimeSetUp]
        public void StartService()
        {
            mszDataFile = Setup.DataFolder + "WebServiceData.txt";
            // Each section is a "[Name]" line, a header row and data rows; the values in a data
            // row line up with the header row above it.
            File.WriteAllText(mszDataFile,
                "[System]\nKey\tValue\nUserEmailAddress\tregister@localhost\n" +
                "[Version]\nFilter\tStatus\tTree\tTotal\tIndex\tSort\tBuild\tDisplay\tTime\tText\n" +
                "Mobile Device\t0\t3\t4\t1\t2\t17\t3.1.17\t2026-03-04 10:00\tLocator menus\n" +
                "[Menu]\nID\tPageID\tOptionID\tWidgetID\n1\t2\t3\t4\n" +
                "[Marker]\nID\tMarker\tValue\n5\tBall\t7\n" +
                "[MarkerMode]\nID\tModeID\tMarkerID\tAdcSample\tRepeatControl\n8\t9\t5\t11\t12\n");
            mszURL = "http://127.0.0.1:" + StandIn.FreePort() + "/";
            // The earlier value is read straight from the registry key, so StopService can restore
            // it.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.szKeyPath))
            {
                mPreviousURL = key.GetValue("WebServiceURL");
            }
            StandIn.SetSetting("WebServiceURL", mszURL);

            string szExe = Path.Combine(TestContext.CurrentContext.TestDirectory, "WebService.exe");
            // The paths are quoted because they may contain spaces; the URL and the data file are
            // the only two arguments.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + szExe + "\" --url " + mszURL + " --data \"" + mszDataFile + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            mService = Process.Start(start);
            // Redirected output has to be read, or the child process blocks once the pipe buffer
            // fills; the empty handler reads it and throws it away.
            mService.OutputDataReceived += delegate { };
            mService.BeginOutputReadLine();

            string szError = string.Empty;
            // Up to 100 tries, 100 ms apart, about ten seconds in all. The result is not asserted,
            // so a service that never starts shows up as failures in the tests.
            for (int i = 0; i < 100 && !WebServiceInterface.Instance.TestInternetConnection(ref szError); i++)
            {
                Thread.Sleep(100);
            }
        }

        [OneTimeTearDown]
        public void StopService()
        {
            mService.Kill();
            mService.WaitForExit();
            StandIn.SetSetting("WebServiceURL", mPreviousURL);
        }

        private static bool SendMessage(string[] szTo, string szBody)
        {
            bool bSuccess = false;
            // The completion handler sets this event; the wait gives up after 10 s and fails the
            // test.
            ManualResetEvent done = new ManualResetEvent(false);
            MessageWorker.Send("Ann Smith", "ann@example.com", szTo, "Unit 7", szBody,
                delegate(object sender, MessageEventArgs e) { bSuccess = e.mbSuccess; done.Set(); });
            Assert.IsTrue(done.WaitOne(10000), "the handler is raised");
            return bSuccess;
        }

        [Test]
        public void UsersAreAddedFoundEditedAndListed()
        {
            string szError = string.Empty;
            // 1 means the user was added; szError is shown if the add fails.
            Assert.AreEqual(1, WebServiceInterface.Instance.AddUserRecord("bob@example.com", "Secret1x", "Bob", "Standard", "Acme",
                "1 Road", "", "EX1", "Shire", "UK", "01", "07", "3", "User", "True", "False", ref szError), szError);

            bool bExists = false;
            // A password that differs only in case gives 0 and bExists false.
            Assert.AreEqual(0, WebServiceInterface.Instance.UserExists("BOB@example.com", "secret1x", ref bExists, ref szError, false));
            Assert.IsFalse(bExists, "the password is compared with its case");
            WebServiceInterface.Instance.UserExists("BOB@example.com", "Secret1x", ref bExists, ref szError, false);
            Assert.IsTrue(bExists, "the name is compared without case");

            string szName = "", szAccess = "", szCompany = "", szAddress1 = "", szAddress2 = "", szPostCode = "", szCounty = "",
                szCountry = "", szTelephone = "", szMobile = "", szEcerts = "", szPrivilege = "", szNotification = "", szMarketing = "";
            Assert.AreEqual(1, WebServiceInterface.Instance.GetUserRecord("bob@example.com", "Secret1x", ref szName, ref szAccess, ref szCompany,
                ref szAddress1, ref szAddress2, ref szPostCode, ref szCounty, ref szCountry, ref szTelephone, ref szMobile, ref szEcerts,
                ref szPrivilege, ref szNotification, ref szMarketing, ref szError));
            // The fields come back in the order they were added, including the empty second
            // address line.
            Assert.AreEqual("Bob|Standard|Acme|1 Road||EX1|Shire|UK|01|07|3|User|True|False", string.Join("|", szName, szAccess, szCompany,
                szAddress1, szAddress2, szPostCode, szCounty, szCountry, szTelephone, szMobile, szEcerts, szPrivilege, szNotification, szMarketing));

            // Renames the user and changes the password and the eCert count; later tests see only
            // the new name.
            Assert.AreEqual(1, WebServiceInterface.Instance.EditUserRecord("bob@example.com", "Secret1x", "rob@example.com", "Secret2x", "Rob",
                "Standard", "Acme", "1 Road", "", "EX1", "Shire", "UK", "01", "07", "2", "User", "True", "False", ref szError), szError);
            WebServiceInterface.Instance.UserNameExists("bob@example.com", ref bExists);
            Assert.IsFalse(bExists, "the old name is gone");
            string szPassword = string.Empty;
            Assert.AreEqual(1, WebServiceInterface.Instance.GetPassword("rob@example.com", ref szPassword));
            Assert.AreEqual("Secret2x", szPassword);

            DataTable users = new DataTable("AllUserTable");
            Assert.That(WebServiceInterface.Instance.GetAllUserRecords(ref users, ref szError), Is.GreaterThan(0));
            DataRow[] rob = users.Select("UserName = 'rob@example.com'");
            // Column 13 holds the eCert count, which is now 2 after the edit.
            Assert.AreEqual("2", rob[0][13], "eCert count");
        }

        [Test]
        public void ATakenUserNameOrAWrongPasswordIsRefusedWithTheReason()
        {
            string szError = string.Empty;
            WebServiceInterface.Instance.AddUserRecord("eve@example.com", "Secret1x", "Eve", "", "", "", "", "", "", "", "", "", "0", "", "", "", ref szError);
            // Names are matched without case, so this second add is refused with -1.
            Assert.AreEqual(-1, WebServiceInterface.Instance.AddUserRecord("EVE@example.com", "Other1xx", "Eve", "", "", "", "", "", "", "", "", "", "9", "", "", "", ref szError));
            StringAssert.Contains("already in use", szError);

            szError = string.Empty;
            // A wrong password gives -1, and the error names the user.
            Assert.AreEqual(-1, WebServiceInterface.Instance.EditUserRecord("eve@example.com", "Wrong1xx", "eve@example.com", "Wrong1xx", "Eve",
                "", "", "", "", "", "", "", "", "", "9", "", "", "", ref szError));
            StringAssert.Contains("eve@example.com", szError);
        }

        [Test]
        public void MessageWorkerStoresTheMessageForEachRecipientWhoCanDeleteAndRecoverIt()
        {
            // The body holds CRLF, a tab and a non-ASCII letter, to check that all three come back
            // unchanged.
            Assert.IsTrue(SendMessage(new string[] { "kim@example.com", "lee@example.com" }, "Line 1\r\nZeile\t2 ü"));

            string szError = string.Empty;
            DataTable messages = new DataTable("MessageList");
            // Each recipient has its own To-record. Column 0 is that record's ID, column 1 the
            // shared message ID and column 3 its status.
            Assert.AreEqual(1, WebServiceInterface.Instance.GetAllMessageToRecordsForUser("kim@example.com", ref messages, ref szError));
            Assert.AreEqual("Unread", messages.Rows[0][3]);
            int nID = Convert.ToInt32(messages.Rows[0][0]);
            int nMessageID = Convert.ToInt32(messages.Rows[0][1]);

            string szTo = "", szFrom = "", szSubject = "", szBody = "";
            int nDay = 0, nMonth = 0, nYear = 0, nHour = 0, nMinute = 0, nSecond = 0;
            Assert.AreEqual(1, WebServiceInterface.Instance.GetMessageRecordForID(nMessageID, ref szTo, ref szFrom, ref nDay, ref nMonth, ref nYear,
                ref nHour, ref nMinute, ref nSecond, ref szSubject, ref szBody, ref szError));
            // The recipients come back joined by "; ".
            Assert.AreEqual("kim@example.com; lee@example.com|ann@example.com|Unit 7|Line 1\r\nZeile\t2 ü", string.Join("|", szTo, szFrom, szSubject, szBody));
            // The stored time must be within a minute of the local clock.
            Assert.That(new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond), Is.EqualTo(DateTime.Now).Within(TimeSpan.FromMinutes(1)));

            // Marks this recipient's copy deleted; recovering it brings it back as Read, not
            // Unread.
            Assert.AreEqual(1, WebServiceInterface.Instance.EditMessageToRecord(nID, nMessageID, "kim@example.com", "Delete", ref szError));
            Assert.AreEqual(1, WebServiceInterface.Instance.RecoverMessageToRecordsForUser("kim@example.com", ref szError));
            WebServiceInterface.Instance.GetAllMessageToRecordsForUser("kim@example.com", ref messages, ref szError);
            Assert.AreEqual("Read", messages.Rows[0][3]);
            WebServiceInterface.Instance.GetAllMessageToRecordsForUser("lee@example.com", ref messages, ref szError);
            Assert.AreEqual("Unread", messages.Rows[0][3], "the other recipient's copy is untouched");
        }

        [Test]
        public void SystemVersionAndMenuRecordsComeFromTheDataFile()
        {
            string szValue = string.Empty, szError = string.Empty;
            Assert.AreEqual(1, WebServiceInterface.Instance.GetSystemRecord("UserEmailAddress", ref szValue, ref szError));
            Assert.AreEqual("register@localhost", szValue);
            // A key missing from the [System] section gives -1, and the key is named in szError.
            Assert.AreEqual(-1, WebServiceInterface.Instance.GetSystemRecord("ls_threshold_standard", ref szValue, ref szError));
            StringAssert.Contains("ls_threshold_standard", szError);

            int nTree = 0, nTotal = 0, nIndex = 0, nSort = 0, nBuild = 0;
            string szDisplay = "", szTime = "", szText = "";
            // "Mobile Device" and 0 match the row's Filter and Status columns; the outputs take
            // the columns that follow, in order.
            Assert.AreEqual(1, WebServiceInterface.Instance.GetVersionRecord("Mobile Device", 0, ref nTree, ref nTotal, ref nIndex, ref nSort,
                ref nBuild, ref szDisplay, ref szTime, ref szText));
            Assert.AreEqual("3 4 1 2 17 3.1.17 2026-03-04 10:00 Locator menus",
                string.Join(" ", nTree, nTotal, nIndex, nSort, nBuild, szDisplay, szTime, szText));

            DataTable menus = new DataTable("Menus"), markers = new DataTable("Markers"), modes = new DataTable("MarkerModes");
            Assert.AreEqual(1, WebServiceInterface.Instance.GetAllMenuRecords(ref menus, ref szError));
            Assert.AreEqual(1, WebServiceInterface.Instance.GetAllMarkerRecords(ref markers, ref szError));
            Assert.AreEqual(1, WebServiceInterface.Instance.GetAllMarkerModeRecords(ref modes, ref szError));
            // The first row of each table holds the values of its section's data row, in column
            // order.
            Assert.AreEqual("1 2 3 4|5 Ball 7|8 9 5 11 12", string.Join(" ", menus.Rows[0].ItemArray) + "|" +
                string.Join(" ", markers.Rows[0].ItemArray) + "|" + string.Join(" ", modes.Rows[0].ItemArray));
        }

        [Test]
        public void AWarrantyIsRegisteredOnceListedWithItsDatesAndDeleted()
        {
            string szError = string.Empty;
            bool bExists = false;
            Assert.AreEqual(1, WebServiceInterface.Instance.AddExtendedWarrantyRecord("sam@example.com", "B-Pro-123", "2026-01-02", "2026-02-03", ref szError), szError);
            // The check is made by a different user with the serial in lower case, and the
            // registration is still found.
            WebServiceInterface.Instance.RegistrationExists("ann@example.com", "b-pro-123", ref bExists, ref szError);
            Assert.IsTrue(bExists, "a serial number is registered once, whoever asks");

            DataTable warranties = new DataTable("SerialNumberList");
            WebServiceInterface.Instance.GetAllExtendedWarrantyRecords(ref warranties, ref szError);
            DataRow row = warranties.Rows[0];
            Assert.AreEqual("sam@example.com B-Pro-123", row[1] + " " + row[2]);
            // Column 4 holds the second date given, as month/day/year text with 12-hour time.
            Assert.AreEqual(new DateTime(2026, 2, 3), DateTime.ParseExact(row[4].ToString(), "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture));

            Assert.AreEqual(1, WebServiceInterface.Instance.DeleteExtendedWarrantyRecord(Convert.ToInt32(row[0]), "sam@example.com", "B-Pro-123",
                "2026-01-02", "2026-02-03", ref szError));
            // After the delete the list call returns 0, so no warranty is left.
            Assert.AreEqual(0, WebServiceInterface.Instance.GetAllExtendedWarrantyRecords(ref warranties, ref szError));
        }

        [Test]
        public void LogWorkerAddsItsLineToTheServiceLog()
        {
            LogWorker.Send("User bob@example.com Updated details.");
            // The line may reach the file after Send returns, so the test reads the data file up
            // to 100 times, 100 ms apart.
            for (int i = 0; i < 100 && !File.ReadAllText(mszDataFile).Contains("bob@example.com Updated details."); i++)
            {
                Thread.Sleep(100);
            }
            StringAssert.Contains("bob@example.com Updated details.", File.ReadAllText(mszDataFile));
        }

        [Test]
        public void WhenTheServiceIsDownCallsFailWithTheReason()
        {
            // A new free port has nothing listening on it, so every call fails to connect.
            StandIn.SetSetting("WebServiceURL", "http://127.0.0.1:" + StandIn.FreePort() + "/");
            try
            {
                string szError = string.Empty;
                Assert.IsFalse(WebServiceInterface.Instance.TestInternetConnection(ref szError));
                Assert.IsNotEmpty(szError);

                bool bExists = false;
                szError = string.Empty;
                Assert.AreEqual(-1, WebServiceInterface.Instance.UserExists("rob@example.com", "Secret2x", ref bExists, ref szError, false));
                Assert.IsNotEmpty(szError);

                DataTable menus = null;
                Assert.AreEqual(-1, WebServiceInterface.Instance.GetAllMenuRecords(ref menus, ref szError));
                // A failed call returns -1 and leaves the table null.
                Assert.IsNull(menus);
                Assert.IsFalse(SendMessage(new string[] { "kim@example.com" }, "lost"));
            }
            finally
            {
                // The URL is put back so later tests reach the running service.
                StandIn.SetSetting("WebServiceURL", mszURL);
            }
        }
    }
}
