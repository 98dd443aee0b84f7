/*
 * Tests the LanmeTix data viewer CALVERENDataForm on logging files that are made once for the
 * whole fixture. For each of two serial numbers, a device state is seeded and started, the log is
 * read with IdentifyThread.ReadLogDataFromPcm, and ValtaVan's DataLogForm transfers it to the
 * computer. Before each test, Select writes a selection file, Collection.xml is deleted,
 * DataCollectionData is reset and a new form is opened, so the grid starts with the first unit's
 * seven records followed by the second unit's four. Tests call handlers through ValtaVanTests.Call
 * and check the grid, the selection file, export files, logging files and the form's thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// A third serial, LMX-100009, appears only in the selection and has no logging file.
        /// </summary>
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
                // The state is seeded for this serial and saved before a device is started from
                // the file.
                state.Seed(szSerial, 1);
                state.Save();
                StandIn device = StandIn.Device(szState);
                Form host = new Form();
                try
                {
                    // The connected state is set up and given this unit's serial before its log is
                    // read and transferred.
                    ProductTypeInfo.Instance.InitConnectedState();
                    ProductTypeInfo.Instance.UnitHeader.SerialNumber = szSerial;
                    // IdentifyThread is created by its type name with two unsignalled events and a
                    // null third argument. ReadLogDataFromPcm is then called directly with start
                    // 0x3A0000, count 22 and false, the same numbers the eMMC erase in DeviceTests
                    // uses.
                    object identify = Activator.CreateInstance(typeof(ValtaVanForm).Assembly.GetType("ValtaVan.ConnectionManager.IdentifyThread"),
                                                               new ManualResetEvent(false), new ManualResetEvent(false), null);
                    ValtaVanTests.Call(identify, "ReadLogDataFromPcm", 0x3A0000u, 22u, false);
                    DataLogForm page = new DataLogForm();
                    host.Controls.Add(page);
                    host.Show();
                    page.Open();
                    ListView computer = (ListView)ValtaVanTests.Field(page, "mComputerListView");
                    // The transfer starts only after Idle reports no transfer running and no live
                    // populate thread. The second wait then allows 30 seconds for the transfer to
                    // finish with two items in the computer list.
                    Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page)));
                    ValtaVanTests.Call(page, "mTransferAllButton_Click", null, EventArgs.Empty);
                    Assert.IsTrue(DeviceTests.PumpUntil(() => Idle(page) && computer.Items.Count == 2, 30000));
                }
                finally
                {
                    // Disposing the host also disposes the page added to it. StopAndRestore runs
                    // even when a wait times out.
                    host.Dispose();
                    device.StopAndRestore();
                }
            }
        }

        /// <summary>
        /// The page counts as idle when mbTransferRunning is false and mPopulateThread either has
        /// not been created or has finished.
        /// </summary>
        private static bool Idle(DataLogForm page)
        {
            Thread populate = (Thread)ValtaVanTests.Field(page, "mPopulateThread");
            return !(bool)ValtaVanTests.Field(page, "mbTransferRunning") && (populate == null || !populate.IsAlive);
        }

        private static List<UnitLoggingData> Records(string szSerial)
        {
            CALVERENLoggingData data = null;
            // An unreadable file fails the test here, so callers never get a null list.
            Assert.IsTrue(CALVERENLoggingData.Read(CALVERENLoggingData.FileName(szSerial, false), ref data));
            return data.UnitLoggingData;
        }

        private static string Day(UnitLoggingData record)
        {
            // Days are compared as ddMMMyy strings, the same form in which Select stores them.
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
                    // Each day is added once. The first unit gets every day, while the second gets
                    // only days whose day of the month matches its record at index 3, the first
                    // record of its later day, since its earlier day has three records.
                    if (!selection.Dates.Contains(Day(record)) && (szSerial == Units[0] || record.RtcData.Date.Day == Records(szSerial)[3].RtcData.Date.Day))
                        selection.Dates.Add(Day(record));
                }
                selections.Add(selection);
            }
            // The missing unit takes the first unit's dates, so it would add seven rows if its
            // file existed. The grid count in the tests shows that it is skipped.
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
            // Each form opens without a Collection.xml left by an earlier test and with the
            // collection data reset.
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
                // The first unit's seven rows come first and the second unit's four follow, so row
                // 10 is the second unit's last. Row 0's TimeOffset must be 09:00 UTC on the first
                // record's date, shown in local time: for example, 10:00:00 at UTC+1.
                Assert.AreEqual(7 + 4, grid.Rows.Count);
                Assert.AreEqual(Units[1], grid.Rows[10].Cells["SerialNumber"].Value);
                UnitLoggingData first = Records(Units[0])[0];
                DateTime local = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(first.RtcData.Date.Year, first.RtcData.Date.Month, first.RtcData.Date.Day, 9, 0, 0), TimeZoneInfo.Local);
                Assert.AreEqual(local.ToString("HH:mm:ss"), grid.Rows[0].Cells["TimeOffset"].Value);
                Assert.AreEqual("8", grid.Rows[0].Cells["GpsSatellite"].Value);
                form.Close();
            }
        }

        [Test]
        public void QuickFilterThatMatchesNothingEmptiesTheGridAndRemovingItRestoresIt()
        {
            using (CALVERENDataForm form = Open())
            {
                ToolStripComboBox column = (ToolStripComboBox)ValtaVanTests.Field(form, "cbFilterOn");
                column.SelectedItem = "Date";
                ((ToolStripTextBox)ValtaVanTests.Field(form, "tbFilterValue")).Text = "1*%[";
                ValtaVanTests.Call(form, "mApplyFilterStyleButton_Click", null, EventArgs.Empty);
                Assert.AreEqual(0, Grid(form).Rows.Count);
                ValtaVanTests.Call(form, "mRemoveFilterStyleButton_Click", null, EventArgs.Empty);
                Assert.AreEqual(11, Grid(form).Rows.Count);
                form.Close();
            }
        }

        [Test]
        public void FieldChooserUncheckAllKeepsOnlyTheMandatoryFields()
        {
            using (CALVERENDataForm form = Open())
            {
                // Populate is called before Show so the chooser's list holds the grid's fields.
                Form chooser = (Form)ValtaVanTests.Field(form, "mFieldChooserForm");
                ValtaVanTests.Call(chooser, "Populate");
                chooser.Show();
                // Answers No to any message box while Restore Defaults waits on it. Enumerating a
                // copy of the list lets setting DialogResult close a form without changing the
                // collection being walked.
                using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer())
                {
                    answer.Interval = 100;
                    answer.Tick += delegate
                    {
                        foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                            if (open.GetType().Name == "MessageBoxForm")
                                open.DialogResult = DialogResult.No;
                    };
                    answer.Start();
                    ValtaVanTests.Call(chooser, "buttonRestoreDefaults_Click", null, EventArgs.Empty);
                }
                Assert.IsTrue(chooser.Visible, "declining the defaults keeps the chooser open");
                ValtaVanTests.Call(chooser, "toolStripUncheckAll_Click", null, EventArgs.Empty);
                ValtaVanTests.Call(chooser, "buttonOk_Click", null, EventArgs.Empty);
                // With every field unchecked, OK leaves only the six mandatory columns, in any
                // order, and all 11 rows.
                CollectionAssert.AreEquivalent(new string[] { "Sequence", "SerialNumber", "LogSchema", "Time", "Date", "TimeOffset" },
                                               Grid(form).Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
                Assert.AreEqual(11, Grid(form).Rows.Count);
                form.Close();
            }
        }

        [Test]
        public void FieldChooserMovedFieldsStayShownInTheirNewOrder()
        {
            using (CALVERENDataForm form = Open())
            {
                Form chooser = (Form)ValtaVanTests.Field(form, "mFieldChooserForm");
                ValtaVanTests.Call(chooser, "Populate");
                chooser.Show();
                CheckedListBox list = (CheckedListBox)ValtaVanTests.Field(chooser, "extCheckedListBoxFields");
                string[] names = Grid(form).Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray();
                // Moving field 10 to the top shifts fields 0 to 9 down by one, so index 7 then
                // holds original field 6. Moving it down puts it at index 8, and OK must show
                // every field in that new order.
                list.SelectedIndex = 10;
                ValtaVanTests.Call(chooser, "toolStripMoveTop_Click", null, EventArgs.Empty);
                list.SelectedIndex = 7;
                ValtaVanTests.Call(chooser, "toolStripMoveDown_Click", null, EventArgs.Empty);
                ValtaVanTests.Call(chooser, "buttonOk_Click", null, EventArgs.Empty);
                string[] shown = Grid(form).Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray();
                Assert.AreEqual(names[10], shown[0]);
                Assert.AreEqual(names[6], shown[8]);
                Assert.AreEqual(names.Length, shown.Length);
                form.Close();
            }
        }

        [Test]
        public void DataFilterDialogWritesTheCheckedDaysAndReloads()
        {
            using (CALVERENDataForm form = Open())
            {
                Form filter = (Form)ValtaVanTests.Field(form, "mDataFilterForm");
                filter.Show();
                TreeView tree = (TreeView)ValtaVanTests.Field(filter, "mTreeView");
                // Nodes under the first root are keyed by serial number. Checking only the second
                // unit makes OK write a selection of that unit with both of its days, and the grid
                // reloads with its 3 + 4 = 7 records.
                tree.Nodes[0].Nodes[Units[1]].Checked = true;
                tree.Nodes[0].Nodes[Units[0]].Checked = false;
                ValtaVanTests.Call(filter, "mOkButton_Click", null, EventArgs.Empty);
                List<Selection> selections;
                SelectionData.Read(out selections);
                Assert.AreEqual(Units[1], selections[0].SerialNumber);
                Assert.AreEqual(2, selections[0].Dates.Count);
                Assert.AreEqual(7, Grid(form).Rows.Count);
                form.Close();
            }
        }

        [Test]
        public void OptionsShowTheLocateCurrentInDecibels()
        {
            try
            {
                using (CALVERENDataForm form = Open())
                {
                    Form options = (Form)ValtaVanTests.Field(form, "mOptionsForm");
                    options.Show();
                    ((ComboBox)ValtaVanTests.Field(options, "mLocateCurrentComboBox")).SelectedIndex = 1;
                    ValtaVanTests.Call(options, "mOkButton_Click", null, EventArgs.Empty);
                    // 0.05 A logged: 50 mA, 20 log10(50) dB
                    Assert.AreEqual(20 * Math.Log10(50), double.Parse((string)Grid(form).Rows[0].Cells["Current"].Value), 1e-3);
                    form.Close();
                }
            }
            finally
            {
                // Each named setting is set back to null afterwards, so later tests do not see the
                // options chosen here.
                foreach (string szName in new string[] { "DateFormat", "TimeZone", "DepthFormat", "LocateCurrent", "PcmCurrent" })
                    StandIn.SetSetting(szName, null);
            }
        }

        [Test]
        public void ExportsTheSelectedRowsAndReadsThemBack()
        {
            using (CALVERENDataForm form = Open())
            {
                Grid(form).SelectAll();
                // The .semi lines are split on the first character of the current culture's list
                // separator, while the .csv lines are split on a comma and the .txt lines on a
                // tab.
                string szSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                foreach (string szExtension in new string[] { ".semi", ".csv", ".txt", ".xlsx", ".kml" })
                {
                    string szFile = Setup.DataFolder + "export" + szExtension;
                    // m_ConfigurationFilename is a non-public field that is set to each target in
                    // turn, and the file's extension picks the format. No .tmp file may remain
                    // after any export.
                    typeof(CALVERENDataForm).GetField("m_ConfigurationFilename", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, szFile);
                    ValtaVanTests.Call(form, "ExportToExcelData");
                    Assert.IsFalse(File.Exists(Path.ChangeExtension(szFile, ".tmp")));
                }
                string[] semi = File.ReadAllLines(Setup.DataFolder + "export.semi");
                Assert.AreEqual(12, semi.Length);
                Assert.AreEqual(53, semi[0].Split(szSeparator[0]).Length);
                Assert.AreEqual(53, File.ReadAllLines(Setup.DataFolder + "export.csv")[1].Split(',').Length);
                Assert.AreEqual(53, File.ReadAllLines(Setup.DataFolder + "export.txt")[11].Split('\t').Length);
                // An upper-case .CSV extension must still produce the comma format.
                typeof(CALVERENDataForm).GetField("m_ConfigurationFilename", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, Setup.DataFolder + "upper.CSV");
                ValtaVanTests.Call(form, "ExportToExcelData");
                Assert.AreEqual(53, File.ReadAllLines(Setup.DataFolder + "upper.CSV")[1].Split(',').Length, "an upper-case extension");
                using (FileStream stream = File.OpenRead(Setup.DataFolder + "export.xlsx"))
                {
                    NPOI.SS.UserModel.ISheet sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(stream).GetSheetAt(0);
                    // LastRowNum is zero-based, so 11 means a first row plus 11 data rows. Row 11
                    // comes from the second unit, and column 4 of row 1 must carry a date format.
                    Assert.AreEqual(11, sheet.LastRowNum);
                    Assert.AreEqual(Units[1], sheet.GetRow(11).GetCell(1).StringCellValue);
                    Assert.IsTrue(NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(sheet.GetRow(1).GetCell(4)));
                }
                System.Xml.XmlDocument kml = new System.Xml.XmlDocument();
                kml.Load(Setup.DataFolder + "export.kml");
                // One Placemark per grid row, plus one more.
                Assert.AreEqual(11 + 1, kml.GetElementsByTagName("Placemark").Count);
                // blue 0 of the default yellow icon colour written as two digits
                Assert.AreEqual("bb00FFFF", kml.GetElementsByTagName("color")[0].InnerText);
                StringAssert.Contains("Signal Strength: 50%", kml.GetElementsByTagName("ExternalData")[0].InnerText);
                form.Close();
            }
        }

        [Test]
        public void ReferenceOfTheSelectedRowsGoesIntoTheirUnitsLoggingFile()
        {
            using (CALVERENDataForm form = Open())
            {
                DataGridView grid = Grid(form);
                grid.ClearSelection();
                // Rows 7 to 10 are the second unit's four records of its later day.
                for (int i = 7; i < 11; i++)
                    grid.Rows[i].Selected = true;
                // The reference is written as the Description of the selected records in the
                // second unit's logging file, so its first three records keep an empty
                // description. The grid's Time cell of row 7 must then show Ref B.
                ValtaVanTests.Call(form, "mReferenceDropDownButton_DropDownReferenceSelectedEvent", null, new ValtaVan.Event.ReferenceEventArgs("Ref B"));
                List<UnitLoggingData> records = Records(Units[1]);
                Assert.AreEqual(new string[] { "", "", "", "Ref B", "Ref B", "Ref B", "Ref B" }, records.ConvertAll(r => r.UserData.Description).ToArray());
                Assert.AreEqual("Ref B", Grid(form).Rows[7].Cells["Time"].Value);
                form.Close();
            }
        }

        [Test]
        public void WatchdogReloadsNewRecordsWhenAskedAndStopsWithTheForm()
        {
            string szFile = CALVERENLoggingData.FileName(Units[0], false);
            // The first unit's file is kept as text and written back in finally, since the test
            // appends a record to it.
            string szKept = File.ReadAllText(szFile);
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (open.GetType().Name == "MessageBoxForm")
                        open.DialogResult = DialogResult.Yes;
            };
            try
            {
                using (CALVERENDataForm form = Open())
                {
                    // The file is read twice so the record comes from an independent copy. That
                    // record, the first unit's last (index 6), is given 10:00:00 and appended,
                    // which makes eight records for the first unit and twelve rows in all.
                    CALVERENLoggingData data = null, copy = null;
                    CALVERENLoggingData.Read(szFile, ref data);
                    CALVERENLoggingData.Read(szFile, ref copy);
                    copy.UnitLoggingData[6].RtcData.Time = new CALVERENCommon.CommonData.Time(10, 0, 0);
                    data.Add(copy.UnitLoggingData[6]);
                    data.Write(szFile);
                    // The answer timer starts only after the write, then answers Yes to any
                    // message box, and the grid must reach 12 rows within 20 seconds.
                    answer.Start();
                    Assert.IsTrue(DeviceTests.PumpUntil(() => Grid(form).Rows.Count == 12, 20000));
                    Thread watchdog = (Thread)ValtaVanTests.Field(form, "mLoggAnalysisThread");
                    // The watchdog thread is taken before Close, and closing the form must end it
                    // within two seconds.
                    form.Close();
                    Assert.IsTrue(watchdog.Join(2000));
                }
            }
            finally
            {
                answer.Dispose();
                File.WriteAllText(szFile, szKept);
            }
        }
    }
}
