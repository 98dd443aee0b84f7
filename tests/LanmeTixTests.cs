using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.SelectionData;
using LanmeTix;
using ValtaVan;
using ValtaVan.ConnectionManager;
using ValtaVan.DataLogForm;

namespace Tests
{
    //==============================================================================
    // The data viewer on two units' logging files that ValtaVan's data-log
    // transfer wrote from the device stand-in: loading, the filters, the
    // options, the exports, the reference write-back and the watchdog
    //==============================================================================
    [TestFixture]
    public class LanmeTixTests
    {
        private static readonly string[] Units = { "LMX-100001", "LMX-100002" };

        //===========================================================================
        // Each unit's two logged days (3 and 4 records) through the data-log page
        //===========================================================================
        [OneTimeSetUp]
        public void TransferTwoUnits()
        {
            foreach (string szSerial in Units)
            {
                string szState = Setup.DataFolder + szSerial + "-state.txt";
                Device.DeviceState state = new Device.DeviceState(szState);
                state.Seed(szSerial, 1);
                state.Save();
                StandIn device = StandIn.Device(szState);
                Form host = new Form();
                try
                {
                    ProductTypeInfo.Instance.InitConnectedState();
                    ProductTypeInfo.Instance.UnitHeader.SerialNumber = szSerial;
                    object identify = Activator.CreateInstance(typeof(ValtaVanForm).Assembly.GetType("ValtaVan.ConnectionManager.IdentifyThread"),
                                                               new ManualResetEvent(false), new ManualResetEvent(false), null);
                    ValtaVanTests.Call(identify, "ReadLogDataFromPcm", 0x3A0000u, 22u, false);
                    DataLogForm page = new DataLogForm();
                    host.Controls.Add(page);
                    host.Show();
                    page.Open();
                    ListView computer = (ListView)ValtaVanTests.Field(page, "mComputerListView");
                    Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page)));
                    ValtaVanTests.Call(page, "mTransferAllButton_Click", null, EventArgs.Empty);
                    Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page) && computer.Items.Count == 2, 30000));
                }
                finally
                {
                    host.Dispose();
                    device.StopAndRestore();
                }
            }
        }

        private static bool Idle(DataLogForm page)
        {
            Thread populate = (Thread)ValtaVanTests.Field(page, "mPopulateThread");
            return !(bool)ValtaVanTests.Field(page, "mbTransferRunning") && (populate == null || !populate.IsAlive);
        }

        private static List<UnitLoggingData> Records(string szSerial)
        {
            CALVERENLoggingData data = null;
            Assert.IsTrue(CALVERENLoggingData.Read(CALVERENLoggingData.FileName(szSerial, false), ref data));
            return data.UnitLoggingData;
        }

        private static string Day(UnitLoggingData record)
        {
            return record.RtcData.Date.ConvertDateToString(CALVERENCommon.CommonData.DateFormat.ddMMMyy);
        }

        //===========================================================================
        // The selection: the first unit's days, the second unit's later day, and a
        // unit whose logging file is missing
        //===========================================================================
        private static void Select()
        {
            List<Selection> selections = new List<Selection>();
            foreach (string szSerial in Units)
            {
                Selection selection = new Selection(szSerial);
                foreach (UnitLoggingData record in Records(szSerial))
                {
                    if (!selection.Dates.Contains(Day(record)) && (szSerial == Units[0] || record.RtcData.Date.Day == Records(szSerial)[3].RtcData.Date.Day))
                        selection.Dates.Add(Day(record));
                }
                selections.Add(selection);
            }
            Selection missing = new Selection("LMX-100009");
            missing.Dates.AddRange(selections[0].Dates);
            selections.Add(missing);
            SelectionData.Write(selections);
        }

        private static DataGridView Grid(CALVERENDataForm form)
        {
            return (DataGridView)ValtaVanTests.Field(form, "dgvDataSpreadSheet");
        }

        private static CALVERENDataForm Open()
        {
            Select();
            File.Delete(Setup.DataFolder + "Collection.xml");
            LanmeTix.DataCollectionData.DataCollectionData.Instance.Reset();
            CALVERENDataForm form = new CALVERENDataForm(false);
            form.Show();
            return form;
        }

        [Test]
        public void LoadsTheSelectedDaysOfTwoUnitsWithoutTheMissingOne()
        {
            using (CALVERENDataForm form = Open())
            {
                DataGridView grid = Grid(form);
                Assert.AreEqual(7 + 4, grid.Rows.Count);
                Assert.AreEqual(Units[1], grid.Rows[10].Cells["SerialNumber"].Value);
                UnitLoggingData first = Records(Units[0])[0];
                DateTime local = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(first.RtcData.Date.Year, first.RtcData.Date.Month, first.RtcData.Date.Day, 9, 0, 0), TimeZoneInfo.Local);
                Assert.AreEqual(local.ToString("HH:mm:ss"), grid.Rows[0].Cells["TimeOffset"].Value);
                Assert.AreEqual("8", grid.Rows[0].Cells["GpsSatellite"].Value);
            }
        }
    }
}
