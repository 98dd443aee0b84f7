/*
 * Drives the menu-option editor (MenuForm), hosted in a plain form, and checks several things: the
 * widgets it builds from config.xml, how unit settings and saved named settings load into it,
 * offline menu data and menu data downloaded from the web service, the disclaimer dialogs, and
 * what SettingWriteThread writes to the unit's EEPROM. Each test starts from a fresh copy of
 * config.xml, with no options.xml and the configuration-upgrade flag cleared. The host form is
 * disposed after every test. Device.exe is started by the first test that needs it and shared
 * through mDevice until the fixture ends. Dialogs are answered by a timer queued before the call
 * that opens them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using NUnit.Framework;
using CALVERENCommon.CALVERENOptionData;
using CALVERENCommon.USBInterface;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;
using ValtaVan.CALVERENThread;
using ValtaVan.ConnectionManager;
using ValtaVan.MenuForm;
using ValtaVan.MenuEditorForm;
using CALVERENData = CALVERENCommon.CALVERENData.CALVERENData;
using CALVERENRegistry = CALVERENCommon.CALVERENRegistry.CALVERENRegistry;
using static Tests.ValtaVanTests;

namespace Tests
{
    //==============================================================================
    // The menu-option editor over the shipped config.xml, the named settings,
    // the disclaimers and the settings written to the unit's stand-in
    //==============================================================================
    [TestFixture]
    public class MenuSettingsTests
    {
        /// <summary>
        /// Form hosting the MenuForm under test; set by ShowMenu or the download test and disposed
        /// by CloseHost after every test.
        /// </summary>
        private Form mHost;
        /// <summary>
        /// Device.exe process shared by the whole fixture; null until PlugInUnit first runs, so
        /// StopDevice kills it only if some test used it.
        /// </summary>
        private Process mDevice;

        [SetUp]
        public void FreshDataFiles()
        {
            // Overwrite with the shipped config.xml from the test output's Data folder, so a
            // download made by an earlier test cannot carry over into this one.
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Data", "config.xml"), Setup.DataFolder + "config.xml", true);
            // File.Delete does nothing when the file is absent; without options.xml no named
            // settings from an earlier test exist.
            File.Delete(Setup.DataFolder + "options.xml");
            // The download test sets this flag to True to make a new MenuForm fetch the
            // configuration; clearing it keeps every other test on the local config.xml.
            CALVERENRegistry.Instance.SetConfigurationUpgrade("False");
        }

        [TearDown]
        public void CloseHost()
        {
            // Disposing the form also disposes the MenuForm it contains; the field is cleared so
            // the next test starts without a host.
            if (mHost != null)
                mHost.Dispose();
            mHost = null;
        }

        [OneTimeTearDown]
        public void StopDevice()
        {
            if (mDevice != null)
            {
                mDevice.Kill();
                // Removing DevicePort means no later code connects to the port of the killed
                // process.
                StandIn.SetSetting("DevicePort", null);
            }
        }

        #region Helpers
        /// <summary>
        /// Hosts a new MenuForm at 800 by 600 and pumps messages once so it is laid out. It then
        /// picks the product (index 0 online, 1 offline) and the model index. The product comes
        /// first because switching product replaces the MenuEditorData singleton the model
        /// selection works on.
        /// </summary>
        private MenuForm ShowMenu(bool bOnline, int nModel = 0)
        {
            mHost = new Form();
            mHost.Size = new System.Drawing.Size(800, 600);
            MenuForm menu = new MenuForm();
            mHost.Controls.Add(menu);
            mHost.Show();
            Application.DoEvents();
            menu.MenuEditorSelectProductComboBox.SelectedIndex = bOnline ? 0 : 1;
            menu.MenuEditorSelectModelComboBox.SelectedIndex = nModel;
            return menu;
        }

        private static T Find<T>(MenuForm menu, string szName) where T : Control
        {
            // Searches recursively below the control named panel2, obtained through Field, and
            // takes the first match; a missing name throws IndexOutOfRangeException instead of
            // returning null.
            return (T)((Control)Field(menu, "panel2")).Controls.Find(szName, true)[0];
        }

        private static int Count<T>(MenuForm menu, string szOption)
        {
            // Each option's widgets sit in a panel named after the option ID plus "Panel"; only
            // its direct children of type T are counted, e.g. two RadioButtons for
            // MENUSETUP.POWER_FREQUENCY.
            return Find<Panel>(menu, szOption + "Panel").Controls.OfType<T>().Count();
        }

        private static Process Start(string szExe, string szArguments)
        {
            // Runs the executable under mono from the test output folder, quoting its path so
            // spaces in it survive.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestContext.CurrentContext.TestDirectory, szExe) + "\" " + szArguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process process = Process.Start(start);
            // Output is redirected and read asynchronously into an empty handler so the child
            // process never blocks on a full pipe.
            process.OutputDataReceived += delegate { };
            process.BeginOutputReadLine();
            return process;
        }

        // A fresh unit (the device stand-in) on a free port, the product type as identified
        private void PlugInUnit(uint nProductType)
        {
            // Only the first call starts the process and connects; later calls reuse the
            // connection and change only the identified product type.
            if (mDevice == null)
            {
                int nPort = StandIn.FreePort();
                // The unit keeps its state in unit.txt in the data folder, shared by every test
                // that plugs in the unit.
                mDevice = Start("Device.exe", "--port " + nPort + " --state \"" + Setup.DataFolder + "unit.txt\"");
                // DevicePort must be set before USBInterface.New so the new interface looks for
                // this port.
                StandIn.SetSetting("DevicePort", nPort.ToString());
                USBInterface.New();
                // Polls up to 100 times at 100 ms, about ten seconds, for the connection.
                for (int i = 0; i < 100 && !USBInterface.GetConnected(); i++)
                    Thread.Sleep(100);
            }
            // Set on every call, since tests identify different product types (2 for the offline
            // tracker test, 1 for the online one).
            ProductTypeInfo.Instance.UnitHeader.ProductType = nProductType;
        }

        private static uint Eeprom(uint nAddress)
        {
            uint nValue = 0;
            EepromMessage.Read(nAddress, ref nValue);
            return nValue;
        }

        // Click a button of the next dialog of type T once it is showing
        private static void Answer<T>(string szButton) where T : Form
        {
            // A WinForms timer ticks on the UI thread's message loop, so it still fires while a
            // modal dialog runs its own loop; it checks every 100 ms for a visible dialog of type
            // T.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog != null && dialog.Visible)
                {
                    // Stopped before clicking, so each Answer answers exactly one dialog.
                    timer.Stop();
                    ((Button)Field(dialog, szButton)).PerformClick();
                }
            };
            timer.Start();
        }
        #endregion

        [Test]
        public void EditorShowsEachModelWithOneWidgetPerOption()
        {
            MenuForm menu = ShowMenu(true);

            // The shipped config.xml defines these two models, in this order.
            CollectionAssert.AreEqual(new[] { "PCM Locator", "Tracker Locator" }, menu.MenuEditorSelectModelComboBox.Items);
            Assert.AreEqual(1, Count<ComboBox>(menu, "MENUSETUP.BATTERY_TYPE"));
            Assert.AreEqual(2, Count<RadioButton>(menu, "MENUSETUP.POWER_FREQUENCY"));
            Assert.AreEqual(3, Count<RadioButton>(menu, "MENUSETUP.GPS"));
            Assert.AreEqual(2, Count<CheckBox>(menu, "MENUSETUP.ENABLE_WATER"));
            Assert.IsTrue(Find<Panel>(menu, "ANTENNA.PEAKPanel").Controls.OfType<CheckBox>().Single().Checked, "the default");
            Assert.AreEqual(1, Count<CustomFrequenciesControl.CustomFrequencies>(menu, "CUSTOM.FREQUENCIES"));
            Panel panel = Find<Panel>(menu, "CUSTOM.FREQUENCIESPanel");
            // Each check-all box must lie fully inside both the custom-frequencies control and its
            // option panel on screen, i.e. none is clipped by the layout.
            foreach (string szBox in new[] { "checkBoxCheckAll", "checkBoxCheckAllCD1", "checkBoxCheckAllCD2", "checkBoxCheckAllCD3", "checkBoxCheckAllCD4" })
            {
                CheckBox box = (CheckBox)Field(menu.customFrequenciesControl, szBox);
                System.Drawing.Rectangle bounds = box.RectangleToScreen(box.ClientRectangle);
                Assert.IsTrue(menu.customFrequenciesControl.RectangleToScreen(menu.customFrequenciesControl.ClientRectangle).Contains(bounds), szBox + " in the control");
                Assert.IsTrue(panel.RectangleToScreen(panel.ClientRectangle).Contains(bounds), szBox + " in its panel");
            }

            // Checking a radio button stores its index as the option value: 60 Hz is the second
            // button, giving 1, while 50 Hz gives 0.
            Find<RadioButton>(menu, "60 HzRadioButton").Checked = true;
            Assert.AreEqual(1, MenuEditorData.Instance.MenuConfigurationValue.GetOptionValue("MENUSETUP.POWER_FREQUENCY"));
        }

        [Test]
        public void IdentifiedUnitsSettingsAreShownOnItsModel()
        {
            // Starts on model index 1 so the test can see Open switch to the unit's model named in
            // RDMDisplay.
            MenuForm menu = ShowMenu(true, 1);
            LocatorSettingData unit = ProductTypeInfo.Instance.ConfigureSettings;
            // Thirteen mode flags; the second is 0, which must leave POWER.RADIO unchecked.
            unit.ModeEnabledFlags = new System.Collections.Generic.List<uint> { 1, 0, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0 };
            // The first antenna flag is 0, which must leave ANTENNA.PEAK unchecked even though its
            // default is checked.
            unit.AntennaEnabledFlags = new System.Collections.Generic.List<uint> { 0, 1, 1, 1 };
            unit.GlobalModeData.PowerFrequency = 1;
            unit.CustomFrequencies.Clear();
            // Five custom channels, each at 500, so channel 1 must show 500.
            for (int i = 0; i < 5; i++)
                unit.CustomFrequencies.Add(new ValtaVan.CALVERENThread.CustomFrequency { frequency = 500 });
            // Marks the settings as read from the unit; Open is expected to show them.
            unit.ReadLocatorSetting = true;
            MenuEditorData.Instance.MenuSettingValue.RDMDisplay = "PCM Locator";

            menu.Open();

            Assert.AreEqual("PCM Locator", menu.MenuEditorSelectModelComboBox.Text);
            Assert.IsFalse(Find<Panel>(menu, "POWER.RADIOPanel").Controls.OfType<CheckBox>().Single().Checked, "mode flag 2");
            Assert.IsFalse(Find<Panel>(menu, "ANTENNA.PEAKPanel").Controls.OfType<CheckBox>().Single().Checked);
            Assert.IsTrue(Find<RadioButton>(menu, "60 HzRadioButton").Checked);
            Assert.IsTrue(menu.customFrequenciesControl.IsEnabled(1), "the flag after the modes");
            Assert.AreEqual(500, menu.customFrequenciesControl.GetFrequency(1));
        }

        [Test]
        public void ConfigurationIsDownloadedAtStartWhenTheRegistryAsksForIt()
        {
            // the web service holds the shipped menu records, the battery type as three radio buttons, and a marker and its mode
            XElement config = XElement.Load(Setup.DataFolder + "config.xml");
            // The service data is tab-separated sections: a [Version] header and row with the
            // display text "Menus 2.5", the [Menu] rows, one [Marker] row and one [MarkerMode]
            // row.
            string szData = Setup.DataFolder + "service.txt";
            // Each [Menu] row is a MenuData element of config.xml with its attribute values in
            // order; only the record with ID 3 has its WidgetID replaced by 3.
            File.WriteAllText(szData, "[Version]\nFilter\tStatus\tTree\tTotal\tIndex\tSort\tBuild\tDisplay\tTime\tText\n" +
                "Mobile Device\t0\t1\t1\t2\t5\t9\tMenus 2.5\t2026-03-04 10:00\t\n[Menu]\nID\tPageID\tOptionID\tWidgetID\n" +
                string.Concat(config.Elements("MenuData").Select(m => string.Join("\t", m.Attributes().Select(a => a.Name == "WidgetID" && (string)m.Attribute("ID") == "3" ? "3" : a.Value)) + "\n")) +
                "[Marker]\nID\tMarker\tValue\n7\tWater\t83\n[MarkerMode]\nID\tModeID\tMarkerID\tAdcSample\tRepeatControl\n4\t2\t7\t64\t3\n");
            // A free port with nothing listening yet, so the first MenuForm finds the service
            // unreachable.
            string szURL = "http://127.0.0.1:" + StandIn.FreePort() + "/";
            StandIn.SetSetting("WebServiceURL", szURL);

            // while the service is not there, the stored configuration is kept
            string szStored = File.ReadAllText(Setup.DataFolder + "config.xml");
            // Upgrade requested while no service runs: a form is built and dropped, and config.xml
            // must be byte for byte unchanged.
            CALVERENRegistry.Instance.SetConfigurationUpgrade("True");
            using (Form down = new Form())
            {
                down.Controls.Add(new MenuForm());
                down.Show();
                Application.DoEvents();
            }
            Assert.AreEqual(szStored, File.ReadAllText(Setup.DataFolder + "config.xml"));

            // Only now is the service started on that URL.
            Process service = Start("WebService.exe", "--url " + szURL + " --data \"" + szData + "\"");
            try
            {
                string szError = string.Empty;
                // Polls up to about ten seconds until the connection test succeeds.
                for (int i = 0; i < 100 && !WebServiceInterface.Instance.TestInternetConnection(ref szError); i++)
                    Thread.Sleep(100);
                // The upgrade is requested again before the second form is built.
                CALVERENRegistry.Instance.SetConfigurationUpgrade("True");
                // With this serial number the form is expected to select Tracker Locator.
                ProductTypeInfo.Instance.UnitHeader.SerialNumber = "Tracker-0001";

                mHost = new Form();
                MenuForm menu = new MenuForm();
                mHost.Controls.Add(menu);
                mHost.Show();
                Application.DoEvents();

                Assert.AreEqual("Tracker Locator", menu.MenuEditorSelectModelComboBox.Text, "the unit's model");
                // Three radio buttons instead of the shipped single combo box show the downloaded
                // menu records replaced the stored ones.
                Assert.AreEqual(3, Count<RadioButton>(menu, "MENUSETUP.BATTERY_TYPE"));
                string szUpgrade = string.Empty;
                CALVERENRegistry.Instance.GetConfigurationUpgrade(ref szUpgrade);
                // A successful download clears the upgrade flag, and config.xml then holds the
                // version text and both marker rows.
                Assert.AreEqual("False", szUpgrade);
                string szConfig = File.ReadAllText(Setup.DataFolder + "config.xml");
                StringAssert.Contains("Menus 2.5", szConfig);
                StringAssert.Contains("<MarkerData ID=\"7\" Marker=\"Water\" Value=\"83\" />", szConfig);
                StringAssert.Contains("<MarkerModeData ID=\"4\" ModeID=\"2\" MarkerID=\"7\" AdcSample=\"64\" RepeatControl=\"3\" />", szConfig);
            }
            finally
            {
                // Runs even when an assertion fails, so later tests see no service, no service URL
                // and no serial number.
                service.Kill();
                StandIn.SetSetting("WebServiceURL", null);
                ProductTypeInfo.Instance.UnitHeader.SerialNumber = string.Empty;
            }
        }

        [Test]
        public void DownloadLinkShowsTheDefaultsAgain()
        {
            MenuForm menu = ShowMenu(true);
            // 60 Hz is chosen first so the reset back to 50 Hz, value 0, is visible.
            Find<RadioButton>(menu, "60 HzRadioButton").Checked = true;

            // The click handler is invoked by name with a null sender.
            Call(menu, "WebServiceDownloadToolStripLabel_Click", null, EventArgs.Empty);

            Assert.IsTrue(Find<RadioButton>(menu, "50 HzRadioButton").Checked);
            Assert.AreEqual(0, MenuEditorData.Instance.MenuConfigurationValue.GetOptionValue("MENUSETUP.POWER_FREQUENCY"));
        }

        [Test]
        public void OfflineSwitchesToTheOfflineMenuData()
        {
            MenuForm menu = ShowMenu(true);
            MenuEditorData online = MenuEditorData.Instance;

            // Index 1 is the offline product: the web service counts as not connected and
            // MenuEditorData is a new instance holding two menu configurations.
            menu.MenuEditorSelectProductComboBox.SelectedIndex = 1;

            Assert.AreEqual(WebServiceInterface.WebServiceConnectedEnum.NotConnected, WebServiceInterface.WebServiceConnected);
            Assert.AreNotSame(online, MenuEditorData.Instance);
            Assert.AreEqual(2, MenuEditorData.Instance.MenuConfiguration.Count);
            Assert.AreEqual(1, Count<ComboBox>(menu, "MENUSETUP.BATTERY_TYPE"));
        }

        [Test]
        public void OfflineTrackerSettingsAreWrittenToTheUnitWithAllModesAndMarkers()
        {
            // Product type 2 with model index 1 (Tracker Locator), offline.
            PlugInUnit(2);
            MenuForm menu = ShowMenu(false, 1);
            Find<RadioButton>(menu, "60 HzRadioButton").Checked = true;
            // Battery type index 2, expected back as EEPROM value 2 at address 7.
            Find<ComboBox>(menu, "MENUSETUP.BATTERY_TYPEComboBox").SelectedIndex = 2;

            // Runs the write thread's work synchronously on the test thread; both events are
            // created unsignalled.
            new SettingWriteThread(new ManualResetEvent(false), new ManualResetEvent(false), menu).Run();

            // Power frequency at address 3 is the chosen radio index, 1 for 60 Hz.
            Assert.AreEqual(1, Eeprom(3), "power frequency");
            Assert.AreEqual(2, Eeprom(7), "battery type");
            Assert.AreEqual(new uint[] { 1, 1, 1, 1 }, new uint[] { Eeprom(0x580), Eeprom(0x581), Eeprom(0x582), Eeprom(0x583) }, "the four modes");
            // The value at 0x609 is checked as the sum of the marker values before it: 1 + 1 + 0 =
            // 2.
            Assert.AreEqual(new uint[] { 1, 1, 0, 2 }, new uint[] { Eeprom(0x600), Eeprom(0x601), Eeprom(0x603), Eeprom(0x609) }, "markers and their sum");
            // The online test checks the same address with an 11-byte menu and log block, so the
            // compass value is expected at 0x81B for both block sizes.
            Assert.AreEqual(1, Eeprom(0x81B), "compass in the 14-byte menu and log block");
        }

        [Test]
        public void OnlineSettingsWriteTheCustomFrequenciesAndKeepTheCompass()
        {
            // Product type 1 with model index 0 (PCM Locator), online.
            PlugInUnit(1);
            MenuForm menu = ShowMenu(true, 0);
            // Channel 2 is enabled at 300 with CD.
            menu.customFrequenciesControl.Enable(2, true);
            menu.customFrequenciesControl.SetFrequency(2, 300);
            menu.customFrequenciesControl.EnableCD(2, true);

            new SettingWriteThread(new ManualResetEvent(false), new ManualResetEvent(false), menu).Run();

            uint nWord = 0;
            // ReadUInt32 reads a whole 32-bit word, unlike Eeprom; the word at 0x900 must be 5.
            EepromMessage.ReadUInt32(0x900, ref nWord);
            Assert.AreEqual(5, nWord, "channel count");
            EepromMessage.ReadUInt32(0x908, ref nWord);
            // Channel 2's word combines 300 with the 0x20000000 bit: 0x12C | 0x20000000 =
            // 0x2000012C.
            Assert.AreEqual(300u | 0x20000000u, nWord, "channel 2 with CD");
            Assert.AreEqual(1, Eeprom(0x81B), "compass after the 11-byte menu and log block");
        }

        [Test]
        public void SettingsManagerAddsRenamesAndDeletesNamedSettings()
        {
            MenuForm menu = ShowMenu(true);
            menu.customFrequenciesControl.SetFrequency(1, 300);
            menu.customFrequenciesControl.EnableCD(1, true);

            // Steps run in this order, each in a new editor: New saves Site A, Rename renames it
            // Site B, Delete removes it; each step works on what the previous one saved.
            foreach (string szStep in new[] { "toolStripButtonBrowseNew_Click", "toolStripButtonBrowseRename_Click", "toolStripButtonBrowseDelete_Click" })
            {
                using (MenuEditorForm editor = new MenuEditorForm())
                {
                    editor.Initialise("PCM Locator");
                    editor.Show();
                    ListView list = (ListView)Field(editor, "listView");
                    // The New step finds the list empty because options.xml was deleted; Rename
                    // and Delete select the one saved setting.
                    if (list.Items.Count > 0)
                        list.Items[0].Selected = true;
                    Call(editor, szStep, null, EventArgs.Empty);
                    ((RichTextBox)Field(editor, "textBoxName")).Text = szStep.Contains("New") ? "Site A" : "Site B";
                    Call(editor, "buttonOkay_Click", null, EventArgs.Empty);
                }
                // Re-reads options.xml so the assertions see what was actually written to disk.
                CALVERENData.Instance.ReadOptionFile();
                if (szStep.Contains("New"))
                {
                    MenuConfigurationValue saved = CALVERENData.Instance.OptionData.MenuData.Single();
                    Assert.AreEqual("Site A", saved.Name);
                    Assert.AreEqual("PCM Locator", saved.RDMDisplay);
                    // Channel 1 at 300 with CD is saved as 300 | 0x20000000.
                    Assert.AreEqual(300u | 0x20000000u, saved.CustomFrequencies[0].frequency, "the CD flag is saved");
                }
                else if (szStep.Contains("Rename"))
                    Assert.AreEqual("Site B", CALVERENData.Instance.OptionData.MenuData.Single().Name);
                else
                    Assert.IsEmpty(CALVERENData.Instance.OptionData.MenuData);
            }
        }

        [Test]
        public void OpeningASavedSettingShowsItsValuesAndCD()
        {
            MenuForm menu = ShowMenu(true);
            // A setting for Tracker Locator with POWER_FREQUENCY value 1 and one enabled channel
            // whose frequency carries the 0x20000000 bit.
            MenuConfigurationValue setting = new MenuConfigurationValue();
            setting.Name = "Site C";
            setting.RDMDisplay = "Tracker Locator";
            setting.AddOption(new MenuOptionValue(1, "MENUSETUP.POWER_FREQUENCY", "MENUSETUP", 1, 0));
            CALVERENCommon.CALVERENOptionData.CustomFrequency channel = new CALVERENCommon.CALVERENOptionData.CustomFrequency();
            channel.enabled = true;
            channel.frequency = 400 | 0x20000000;
            setting.CustomFrequencies.Add(channel);

            // Delivered as if the settings manager had completed with this setting.
            Call(menu, "menuEditorForm_MenuEditorCompletedEvent", null, new ValtaVan.Event.SettingEventArgs(setting));

            Assert.AreEqual("Tracker Locator", menu.MenuEditorSelectModelComboBox.Text);
            Assert.IsTrue(Find<RadioButton>(menu, "60 HzRadioButton").Checked);
            Assert.IsTrue(menu.customFrequenciesControl.IsEnabled(1));
            // The bit is taken off into the CD check, leaving 400 as the shown frequency.
            Assert.IsTrue(menu.customFrequenciesControl.IsCheckedCD(1));
            Assert.AreEqual(400, menu.customFrequenciesControl.GetFrequency(1));
        }

        [Test]
        public void MarkerDisclaimerDecidesWhetherTheMarkerIsAvailable()
        {
            MenuForm menu = ShowMenu(true);
            Panel water = Find<Panel>(menu, "MENUSETUP.ENABLE_WATERPanel");
            // The water option's second check box is the availability box; its Tag holds the
            // MenuOption whose ID keys the configuration value.
            CheckBox available = (CheckBox)water.Controls["_checkBox2"];
            int nID = ((MenuOption)available.Tag).ID;

            // With no answer queued the first call shows no dialog and leaves the box unchecked.
            Call(menu, "Checkbox2_Click", available, EventArgs.Empty);
            Assert.IsFalse(available.Checked, "withdrawn without asking");
            // Each answer is queued before the call that shows the disclaimer; Cancel keeps the
            // marker unavailable.
            Answer<ValtaVan.MarkerDisclaimerForm.MarkerDisclaimerForm>("cancelButton");
            Call(menu, "Checkbox2_Click", available, EventArgs.Empty);
            Assert.IsFalse(available.Checked, "cancelled");
            // OK makes the marker available, stored as availability 1 for its ID.
            Answer<ValtaVan.MarkerDisclaimerForm.MarkerDisclaimerForm>("OkButton");
            Call(menu, "Checkbox2_Click", available, EventArgs.Empty);
            Assert.IsTrue(available.Checked);
            Assert.AreEqual(1, MenuEditorData.Instance.MenuConfigurationValue.GetOptionAvailable(nID));

            // The disclaimer link is expected to log its text to SystemMessageLog.sml in the data
            // folder.
            Call(menu, "DisclaimerLinkLabel_LinkClicked", water.Controls.OfType<LinkLabel>().Single(), null);
            StringAssert.Contains("Water markers of other makers", File.ReadAllText(Setup.DataFolder + "SystemMessageLog.sml"));
        }

        [Test]
        public void OperatorDetailsAreSavedOnOkButNotOnCancel()
        {
            string[] names = { "OperatorName", "OperatorTitle", "OperatorID" };
            // Starts and ends with no stored operator details so the saved title comes only from
            // this test.
            foreach (string szName in names)
                StandIn.SetSetting(szName, null);
            try
            {
                // Cancel runs first, so the title is still empty when checked; OK then stores the
                // typed text.
                foreach (string szButton in new[] { "ResolutionCancelButton", "ResolutionOKButton" })
                {
                    using (ValtaVan.EcertDisclaimerForm.EcertDisclaimerForm form = new ValtaVan.EcertDisclaimerForm.EcertDisclaimerForm())
                    {
                        form.Show();
                        foreach (string szName in names)
                            ((RichTextBox)Field(form, szName + "TextBox")).Text = szButton + szName;
                        // With all three fields filled the OK button must be enabled.
                        Assert.IsTrue(((Button)Field(form, "ResolutionOKButton")).Enabled);
                        ((Button)Field(form, szButton)).PerformClick();
                    }
                    string szSaved = string.Empty;
                    CALVERENRegistry.Instance.GetOperatorTitle(ref szSaved);
                    Assert.AreEqual(szButton == "ResolutionOKButton" ? szButton + "OperatorTitle" : string.Empty, szSaved);
                }
            }
            finally
            {
                foreach (string szName in names)
                    StandIn.SetSetting(szName, null);
            }
        }

        [Test]
        public void CDLimitsTheLineFrequencyAndIsKeptInTheCurrentSettings()
        {
            MenuForm menu = ShowMenu(true);
            // Channel 3 at 100, below the minimum CD allows.
            menu.customFrequenciesControl.SetFrequency(3, 100);

            menu.customFrequenciesControl.EnableCD(3, true);

            // The current settings keep channel 3 at index 2.
            Assert.IsTrue(SetupFormData.Instance.mCustomFrequenciesSection.CustomFrequencies[2].cd_enabled);
            // Turning CD on raises 100 to 220.
            Assert.AreEqual(220, SetupFormData.Instance.mCustomFrequenciesSection.CustomFrequencies[2].frequency, "raised to the CD minimum");
            // Switching channel 3 to a sonde turns CD off again.
            menu.customFrequenciesControl.SetLineOrSonde(3, CustomFrequenciesControl.CustomFrequencies.LineOrSonde.sonde);
            Assert.IsFalse(menu.customFrequenciesControl.IsCheckedCD(3), "no CD for a sonde");
        }
    }
}
