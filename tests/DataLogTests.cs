/*
 * Tests the data-log page and its DataLogFormPcm subclass. Private state is read by reflection on
 * DataLogForm, and the tests pump until Idle finds no transfer running and no live populate
 * thread. One test writes index files directly and checks that each page lists its own index when
 * both open together. The other seeds a device state with a BadLogSector and runs the
 * identification's log read. It then transfers all days, the later day, and that day again, and
 * reads the saved records back. Files and devices created by a test are deleted or restored in its
 * finally block.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using ValtaVan;
using ValtaVan.CALVERENData;
using ValtaVan.ConnectionManager;
using ValtaVan.DataLogForm;

namespace Tests
{
    //==============================================================================
    // The data-log page: the unit's logged days, their transfer from the device
    // stand-in into the unit's logging and index files, and the days listed
    // from the index
    //==============================================================================
    [TestFixture]
    public class DataLogTests
    {
        /// <summary>
        /// The serial behind every file name and the unit header in both tests.
        /// </summary>
        private const string szSerial = "PCM-700123";

        // a field of the page, also of the PCM page that derives from it
        private static object PageField(DataLogForm page, string szName)
        {
            // The lookup uses typeof(DataLogForm) rather than page.GetType() because GetField with
            // NonPublic does not return private fields declared in a base class, so on a
            // DataLogFormPcm it would find nothing.
            return typeof(DataLogForm).GetField(szName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
        }

        private static bool Idle(DataLogForm page)
        {
            Thread populate = (Thread)PageField(page, "mPopulateThread");
            // Idle only when mbTransferRunning is false and the populate thread is either not yet
            // assigned (null) or has ended.
            return !(bool)PageField(page, "mbTransferRunning") && (populate == null || !populate.IsAlive);
        }

        [Test]
        public void EachPageListsItsOwnIndexWhenTheMainWindowOpensBothTogether()
        {
            // The index and logging files of the serial in both the false and true variants of
            // FileName; all four are deleted in finally.
            string[] files = { CALVERENLoggingIndexData.FileName(szSerial, false), CALVERENLoggingIndexData.FileName(szSerial, true),
                               CALVERENLoggingData.FileName(szSerial, false), CALVERENLoggingData.FileName(szSerial, true) };
            // The false-variant index gets one date and the true-variant index two, so the counts
            // below show which index each page read.
            File.WriteAllText(files[0], "2026-01-05\r\n");
            File.WriteAllText(files[1], "2026-02-07\r\n2026-02-08\r\n");
            ProductTypeInfo.Instance.InitConnectedState();
            // No device is started; only the serial is set, matching the file names above.
            ProductTypeInfo.Instance.UnitHeader.SerialNumber = szSerial;
            Form host = new Form();
            try
            {
                DataLogForm page = new DataLogForm();
                DataLogForm pcmPage = new DataLogFormPcm();
                host.Controls.Add(page);
                host.Controls.Add(pcmPage);
                host.Show();
                // as the main window does after an identification: both pages open
                // at once, and both reads end before the window lists either
                page.Open();
                pcmPage.Open();
                // The sleep lets both opens start their populate threads before polling, since
                // Idle is already true while a thread is still null.
                Thread.Sleep(1000);
                Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page) && Idle(pcmPage)));
                ListView computer = (ListView)PageField(page, "mComputerListView");
                ListView pcmComputer = (ListView)PageField(pcmPage, "mComputerListView");
                Assert.AreEqual(1, computer.Items.Count);
                // The plain page lists its single date in the registry's date format, and the PCM
                // page lists the two dates of the true-variant index.
                Assert.AreEqual(new Date(new DateTime(2026, 1, 5)).ConvertDateToString(CALVERENRegistry.Instance.GetDateFormat()), computer.Items[0].Text);
                Assert.AreEqual(2, pcmComputer.Items.Count);
            }
            finally
            {
                host.Dispose();
                foreach (string szFile in files)
                {
                    File.Delete(szFile);
                }
            }
        }

        [Test]
        public void TransferSavesNothingOfARunWithABadBlockThenTheGoodDayOnce()
        {
            string szState = Setup.DataFolder + "datalog-state.txt";
            // The state is seeded and given a BadLogSector, then saved, before StandIn.Device
            // starts from the same file.
            Device.DeviceState state = new Device.DeviceState(szState);
            state.Seed(szSerial, 1);
            state.BadLogSector = 0x700001;
            state.Save();
            StandIn device = StandIn.Device(szState);
            Form host = new Form();
            try
            {
                // what the identification finds: the unit and its logging markers
                ProductTypeInfo.Instance.InitConnectedState();
                ProductTypeInfo.Instance.UnitHeader.SerialNumber = szSerial;
                // IdentifyThread is looked up by name in the application assembly and built with
                // two unsignalled ManualResetEvents and null; only its ReadLogDataFromPcm step is
                // run, and it must return 0.
                object identify = Activator.CreateInstance(typeof(ValtaVanForm).Assembly.GetType("ValtaVan.ConnectionManager.IdentifyThread"),
                                                           new ManualResetEvent(false), new ManualResetEvent(false), null);
                Assert.AreEqual(0, ValtaVanTests.Call(identify, "ReadLogDataFromPcm", 0x3A0000u, 22u, false));

                DataLogForm page = new DataLogForm();
                page.Dock = DockStyle.Fill;
                host.Controls.Add(page);
                host.Show();
                page.Open();
                ListView unit = (ListView)ValtaVanTests.Field(page, "mUnitListView");
                ListView computer = (ListView)ValtaVanTests.Field(page, "mComputerListView");
                // The unit list shows the two days found by that read; the test waits for idle
                // before any transfer.
                Assert.AreEqual(2, unit.Items.Count);
                Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page)));

                // the earlier day has a bad block: the run fails and saves nothing
                ValtaVanTests.Call(page, "mTransferAllButton_Click", null, EventArgs.Empty);
                Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page)));
                Assert.IsFalse(LoggingData.Instance.Status);
                // The empty computer list shows that nothing from the good day was kept either.
                Assert.AreEqual(0, computer.Items.Count);

                // the later day alone
                unit.Items[1].Selected = true;
                ValtaVanTests.Call(page, "mTransferSelectedButton_Click", null, EventArgs.Empty);
                Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page) && computer.Items.Count > 0));
                Assert.IsTrue(LoggingData.Instance.Status);
                Assert.AreEqual(1, computer.Items.Count);
                Assert.AreEqual(unit.Items[1].Text, computer.Items[0].Text);

                // the same day again adds no record twice
                ValtaVanTests.Call(page, "mTransferSelectedButton_Click", null, EventArgs.Empty);
                // The wait allows the repeated transfer to finish before the saved file is read.
                Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page) && computer.Items.Count > 0));

                // the records as the data viewer reads them
                CALVERENLoggingData data = null;
                Assert.IsTrue(CALVERENLoggingData.Read(CALVERENLoggingData.FileName(szSerial, false), ref data));
                // The false-variant logging file holds 4 records after the day was transferred
                // twice.
                Assert.AreEqual(4, data.UnitLoggingData.Count);
                // The second record is checked field by field: RTC time, record number, locator
                // log ID as ASCII, latitude within 1e-9, and the compass angle that Convert
                // decodes from the additional data bytes.
                UnitLoggingData second = data.UnitLoggingData[1];
                Assert.AreEqual("09:00:37", second.RtcData.Time.AsString());
                Assert.AreEqual(0x100402u, second.logRecordNumber);
                Assert.AreEqual("LG1A", System.Text.Encoding.ASCII.GetString(second.LocatorData.LogID));
                Assert.AreEqual(51.5001, second.GpsData.Latitude, 1e-9);
                UnitLoggingAdditionalData additional = new UnitLoggingAdditionalData();
                additional.Convert(second.LocatorData.AdditionalData);
                Assert.AreEqual(45u, additional.CompassAngle);
                // SerialNumberFiles(false) lists exactly one logging file for this serial.
                CollectionAssert.AreEqual(new string[] { CALVERENLoggingData.FileName(szSerial, false) },
                                          CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingData.SerialNumberFiles(false));
            }
            finally
            {
                host.Dispose();
                device.StopAndRestore();
            }
        }
    }
}
