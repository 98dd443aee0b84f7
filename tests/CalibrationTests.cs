/*
 * Drives the calibration page and the software page against a device started by StandIn.Device.
 * Each page is hosted in a shown Form, its private handlers are invoked through
 * ValtaVanTests.Call, and its private controls are read through ValtaVanTests.Field. The
 * device-backed tests first run Identify, which fills the ProductTypeInfo singleton that the pages
 * then read. The tests share that singleton with CalibrationData, SoftwareData and the calibration
 * history instance. For that reason, each test that starts a device restores it and sets the USB
 * status back to Disconnected in its finally block.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using CALVERENCommon.CALVERENCalibrationData;
using CALVERENCommon.CommonData;
using CALVERENCommon.USBInterface;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;
using ValtaVan.ConnectionManager;
using ValtaVan.ValidationForm;
using ValtaVan.SoftwareForm;
using CALVERENHistory = CALVERENCommon.CALVERENData.CALVERENData;

namespace Tests
{
    //==============================================================================
    // The calibration page (factory calibration download, history, eCert
    // validation) and the software page (firmware upgrade) against the device
    // stand-in
    //==============================================================================
    [TestFixture]
    public class CalibrationTests
    {
        // what the identification reads of the unit
        private static void Identify()
        {
            // Sets the shared USB status and resets ProductTypeInfo before any read; callers
            // restore Disconnected in their own finally block.
            ConnectionStatusData.USBConnectionStatus = ConnectionStatus.Connected;
            ProductTypeInfo.Instance.InitConnectedState();
            ConfigurationHeader header = new ConfigurationHeader();
            // The factory configuration sector is read into a ConfigurationHeader and converted
            // into the UnitHeader the pages use; a nonzero return code fails the test here, before
            // any page is touched.
            Assert.AreEqual(0, new ConfigurationMessage().ReadSector(SectorMessage.Sector.FactoryConfiguration, ref header));
            ProductTypeInfo.Instance.UnitHeader = header.ConvertToUnitHeader();
            // CertData and Version are passed by ref, so these reads fill the singleton's own
            // fields directly rather than a copy.
            Assert.AreEqual(0, CommonMessage.ReadCalSafe(ref ProductTypeInfo.Instance.CertData));
            Assert.AreEqual(0, new FirmwareMessage().ReadFirmwareVersion(ref ProductTypeInfo.Instance.Version));
        }

        /// <summary>
        /// Docks the page to fill the form, adds it and shows the form, so its controls exist and
        /// are visible before the test drives them; the page is returned typed as T so callers need
        /// no cast.
        /// </summary>
        private static T Host<T>(Form host, T page) where T : Control
        {
            page.Dock = DockStyle.Fill;
            host.Controls.Add(page);
            host.Show();
            return page;
        }

        /// <summary>
        /// Rereads the calibration file into the shared history before searching, so the result
        /// reflects what was written to disk; Find gives the first history entry with that serial.
        /// </summary>
        private static UnitCalibrationHistoryData Unit(string szSerial)
        {
            CALVERENHistory.Instance.ReadCalibrationFile();
            return CALVERENHistory.Instance.CalibrationData.CalibrationHistory.Find(u => u.SerialNumber == szSerial);
        }

        [Test]
        public void FactoryCalibrationIsDownloadedIntoTheHistoryButNotFromAMainUnit()
        {
            // The device starts from calibration-state.txt with the serial PCM-700901 as its
            // argument, the same serial the history is searched for below.
            StandIn device = StandIn.Device(Setup.DataFolder + "calibration-state.txt", "--serial PCM-700901");
            Form host = new Form();
            try
            {
                Identify();
                ValidationForm page = Host(host, new ValidationForm());
                // Open runs before FactoryCalibration is invoked by reflection, and Status
                // afterwards holds the outcome of that download.
                page.Open();
                ValtaVanTests.Call(page, "FactoryCalibration");
                Assert.IsTrue(CalibrationData.Instance.Status);
                UnitCalibrationData calibration = Unit("PCM-700901").UnitCalibrationData[0];
                // The expected issue date treats DispatchDate as seconds since 1970-01-01, e.g.
                // 86400 gives 1970/01/02; the invariant culture keeps "/" as the separator
                // whatever the machine's date settings.
                DateTime dispatch = new DateTime(1970, 1, 1).AddSeconds(ProductTypeInfo.Instance.CertData.DispatchDate);
                Assert.AreEqual(dispatch.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture), calibration.IssueDate);
                Assert.AreEqual(2, calibration.FlashCalibrationData.Instrument.Count);
                Assert.AreEqual(7, calibration.MarkerCalibrationData.Count);
                Assert.AreEqual(1000f, calibration.MagnetometerFrequency);
                // After a successful download the page selects the downloaded serial and lists
                // exactly one calibration for it.
                Assert.AreEqual("PCM-700901", page.CalibrationSerialNumberToolStripComboBox.SelectedItem);
                Assert.AreEqual(1, ((ListView)ValtaVanTests.Field(page, "CalibrationListView")).Items.Count);

                // a main unit is refused: nothing is added
                ProductTypeInfo.Instance.UnitHeader.ProductType = DeviceState.ProductTypeMainUnit;
                // Only the in-memory product type is changed here, without another Identify,
                // before the handler is called a second time.
                ValtaVanTests.Call(page, "FactoryCalibration");
                Assert.IsFalse(CalibrationData.Instance.Status);
                // Unit rereads the file, so a count of 1 shows the refused call wrote no second
                // entry to disk.
                Assert.AreEqual(1, Unit("PCM-700901").UnitCalibrationData.Count);
            }
            finally
            {
                // Close the form first, then restore the device and the shared USB status so the
                // next test starts disconnected.
                host.Close();
                device.StopAndRestore();
                ConnectionStatusData.USBConnectionStatus = ConnectionStatus.Disconnected;
            }
        }

        [Test]
        public void HistoryOfTwoUnitsIsListedAndFiltered()
        {
            // Each unit is added by rereading the file, adding one validation and writing it back,
            // so the second write keeps the first unit.
            foreach (string szSerial in new string[] { "PCM-700111", "PCM-800222" })
            {
                CALVERENHistory.Instance.ReadCalibrationFile();
                // Only IssueDate is set on the validation; with its other fields left at defaults,
                // the list shows its result as Failed.
                UnitValidationData validation = new UnitValidationData { IssueDate = "2026/03/04" };
                CALVERENHistory.Instance.CalibrationData.Add(new UnitHeader { SerialNumber = szSerial }, validation);
                CALVERENHistory.Instance.CalibrationData.Write();
            }
            Form host = new Form();
            try
            {
                // No device and no Identify: the page is filled from the history file alone.
                ValidationForm page = Host(host, new ValidationForm());
                page.Open();
                ToolStripComboBox serials = page.CalibrationSerialNumberToolStripComboBox;
                Assert.IsTrue(serials.Items.Contains("PCM-700111") && serials.Items.Contains("PCM-800222"));
                ListView list = (ListView)ValtaVanTests.Field(page, "CalibrationListView");
                serials.SelectedItem = "PCM-800222";
                // Choosing PCM-800222 refreshes the list; its first row shows the issue date as
                // ValtaVanTests.Shown formats day 4, month 3, year 2026.
                Assert.AreEqual(ValtaVanTests.Shown(4, 3, 2026), list.Items[0].Text);
                Assert.AreEqual("Failed", list.Items[0].SubItems[2].Text);

                // A filter text matching neither serial empties the combo box and disables it.
                ValtaVanTests.Call(page, "FilterEventHandler", null, new ValtaVan.Event.FilterEventArgs("nothing-like-it"));
                Assert.AreEqual(0, serials.Items.Count);
                Assert.IsFalse(serials.Enabled);
                // "800" matches PCM-800222 only, so exactly one serial comes back.
                ValtaVanTests.Call(page, "FilterEventHandler", null, new ValtaVan.Event.FilterEventArgs("800"));
                Assert.AreEqual(1, serials.Items.Count);
            }
            finally
            {
                host.Close();
            }
        }

        [Test]
        public void OnlineEcertValidationIsRefusedWithoutALicence()
        {
            Form host = new Form();
            try
            {
                ValidationForm page = Host(host, new ValidationForm());
                // RunEcert is called without Open and without a device; the refusal shows both in
                // a false Status and in the message identifier logged to SystemMessageLog.sml in
                // the data folder.
                ValtaVanTests.Call(page, "RunEcert");
                Assert.IsFalse(CalibrationData.Instance.Status);
                StringAssert.Contains("information_identification_000077", File.ReadAllText(Setup.DataFolder + "SystemMessageLog.sml"));
            }
            finally
            {
                host.Close();
            }
        }

        [Test]
        public void FirmwareIsWrittenOnlyWhenNewerThanTheUnits()
        {
            StandIn device = StandIn.Device(Setup.DataFolder + "firmware-state.txt");
            Form host = new Form();
            // The images go in a folder named by the product number 700, which is also written as
            // <Product> in version.txt below.
            string szFolder = Setup.DataFolder + "700" + Path.DirectorySeparatorChar;
            try
            {
                Identify();
                Directory.CreateDirectory(szFolder);
                foreach (string szImage in new string[] { "PCMAPP_240.bin", "PCMTSK2_240.bin", "I2MCLASSES_240.bin", "PCM_TASK_LIST.data", "I18N_240.bin", "PCMBL_SPARC_240.bin" })
                {
                    // Each image is 300 pseudo-random bytes seeded by the name's length, so
                    // contents repeat between runs, e.g. I2MCLASSES_240.bin and
                    // PCM_TASK_LIST.data, both 18 characters, get the same bytes.
                    byte[] image = new byte[300];
                    new Random(szImage.Length).NextBytes(image);
                    File.WriteAllBytes(szFolder + "700_" + szImage, image);
                }
                SoftwareForm page = Host(host, new SoftwareForm());
                // The page is reopened for a latest version of 150 and then 250 against the unit's
                // 200, so the write button is enabled only in the second round.
                foreach (uint uVersion in new uint[] { 150, 250 })
                {
                    // Only OverAllVersion changes between rounds; PRD1_App_Version stays 220, the
                    // value read back from the unit after the write.
                    File.WriteAllText(szFolder + "version.txt", "<Version><Product>700</Product><OverAllVersion>" + uVersion + "</OverAllVersion><USB1Version>105</USB1Version>" +
                        "<USB2Version>105</USB2Version><BootLoaderVersion>101</BootLoaderVersion><RD8K1_App_Version>130</RD8K1_App_Version>" +
                        "<PRD3_App_Version>120</PRD3_App_Version><PRD1_App_Version>220</PRD1_App_Version><BLE_Version>11</BLE_Version></Version>");
                    ProductTypeInfo.Instance.LatestVersion.Read(szFolder + "version.txt");
                    page.Open();
                    Assert.AreEqual("200", page.SoftwareCurrentVersionValueLabel.Text);
                    Assert.AreEqual(uVersion > 200, page.WriteSoftwareToolStripButton.Enabled);
                }
                // The boot loader image is hidden by renaming it, then moved back under its 700_
                // name before the second write.
                File.Move(szFolder + "700_PCMBL_SPARC_240.bin", szFolder + "bootloader");
                ValtaVanTests.Call(page, "WriteSoftwareData");
                Assert.IsFalse(SoftwareData.Instance.Status, "no marker without the boot loader image");
                Assert.AreEqual("200", page.SoftwareCurrentVersionValueLabel.Text);
                File.Move(szFolder + "bootloader", szFolder + "700_PCMBL_SPARC_240.bin");
                // After this write the label shows 250, and a fresh ReadFirmwareVersion from the
                // unit gives 250 overall and 220 for PRD1, so the version file's values reached
                // the device.
                ValtaVanTests.Call(page, "WriteSoftwareData");
                Assert.IsTrue(SoftwareData.Instance.Status);
                Assert.AreEqual("250", page.SoftwareCurrentVersionValueLabel.Text);
                FirmwareVersion unit = new FirmwareVersion();
                Assert.AreEqual(0, new FirmwareMessage().ReadFirmwareVersion(ref unit));
                Assert.AreEqual(250u, unit.OverallVersion);
                Assert.AreEqual(220u, unit.PRD1_PCM_App_Version);

                // a marker whose sum word no longer matches is not read as valid
                USBInterface.ResetMessageBuffers();
                // The buffers are reset first, then words 0 to 6 are set and sent as one command
                // that must return 0; the version read that follows must then return nonzero.
                foreach (uint[] word in new uint[][] { new uint[] { 0, 7 }, new uint[] { 1, 3 }, new uint[] { 2, 412 }, new uint[] { 3, 1 },
                                                       new uint[] { 4, 0x3000 }, new uint[] { 5, 38 }, new uint[] { 6, 0 } })
                    USBInterface.SetCommandMessage((int)word[0], word[1]);
                Assert.AreEqual(0, USBInterface.SendCommand());
                Assert.AreNotEqual(0, new FirmwareMessage().ReadFirmwareVersion(ref unit));
            }
            finally
            {
                host.Close();
                device.StopAndRestore();
                ConnectionStatusData.USBConnectionStatus = ConnectionStatus.Disconnected;
            }
        }
    }
}
