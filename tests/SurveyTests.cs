/*
 * Drives the survey page inside a plain host form and checks what reaches each unit's survey store
 * on disk, reading the store back through CALVERENSurveyData.Read. Page writes a five-point store
 * for a serial and shows it, while Host docks a fresh page and can select a list entry. Private
 * controls and handlers are reached by name through F and C, so a renamed member fails at run time
 * with a null-reference error, not at compile time. Dialogs the page opens are answered by
 * WhenShown, a timer that polls the open forms every 100 ms. The time zone is held at UTC for the
 * whole fixture, and TearDown disposes the host and the timer after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using CALVERENCommon.CALVERENSurveyData;
using CALVERENCommon.CommonData;
using ValtaVan.ConnectionManager;
using ValtaVan.Event;
using ValtaVan.SurveyForm;

namespace Tests
{
    //==============================================================================
    // The survey page: reading the unit's surveys, the certificate import, the
    // edits of the rows, the filters, the format changes and the exports
    //==============================================================================
    [TestFixture]
    public class SurveyTests
    {
        /// <summary>
        /// The form holding the page under test; each Host call replaces it, and TearDown disposes
        /// the one held.
        /// </summary>
        private Form mHost;
        /// <summary>
        /// The polling timer from the latest WhenShown call; a later call replaces it, and TearDown
        /// disposes the one held.
        /// </summary>
        private Timer mTimer;

        [OneTimeSetUp]
        public void UtcTimeZone()
        {
            // With the zone at UTC, the grid shows the stored times unchanged unless a test
            // changes the zone itself.
            StandIn.SetSetting("TimeZone", "Etc/UTC");
        }

        [OneTimeTearDown]
        public void RestoreSettings()
        {
            // Each setting these tests may write is set back to null, whether or not a test wrote
            // it.
            foreach (string szName in new[] { "TimeZone", "DeleteSurveyData", "SurveyExportFormat" })
                StandIn.SetSetting(szName, null);
        }

        [TearDown]
        public void CloseHost()
        {
            // mTimer stays null in a test that opened no dialog; disposing a WinForms timer also
            // stops it, so a dialog that never appeared does not leave it polling.
            if (mTimer != null)
                mTimer.Dispose();
            if (mHost != null)
                mHost.Dispose();
        }

        /// <summary>
        /// Shorthands over ValtaVanTests.Field and Call, which look members up by exact name on the
        /// object's runtime type.
        /// </summary>
        private static object F(object owner, string szName) { return ValtaVanTests.Field(owner, szName); }
        private static object C(object owner, string szName, params object[] args) { return ValtaVanTests.Call(owner, szName, args); }
        /// <summary>
        /// dgSurveyData is the grid of the shown unit's points, and cmbSurveys is the list of
        /// stored units by display name.
        /// </summary>
        private static DataGridView Grid(SurveyForm page) { return (DataGridView)F(page, "dgSurveyData"); }
        private static ToolStripComboBox Surveys(SurveyForm page) { return (ToolStripComboBox)F(page, "cmbSurveys"); }

        // Run an action on the next shown form of type T (of the type named, when given)
        private void WhenShown<T>(Action<T> action, string szType = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread, so the action may touch the dialog's
            // controls directly, and it also ticks while a dialog's own message loop runs.
            mTimer = new Timer();
            mTimer.Interval = 100;
            mTimer.Tick += delegate
            {
                // Only a visible form matches; szType compares the runtime type name, which is how
                // the "MessageBoxForm" boxes are picked out without naming their type.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (szType == null || f.GetType().Name == szType));
                if (form != null)
                {
                    // The timer is stopped before the action, so the action runs once; if no form
                    // ever shows, it keeps polling until TearDown disposes it.
                    mTimer.Stop();
                    action(form);
                }
            };
            mTimer.Start();
        }

        // A store of five points a minute apart along a line (on the days given in turn), and the page showing it
        private SurveyForm Page(string szSerial, params Date[] days)
        {
            // For example, point 2 gets LogIndex 2, time 23:32:00, latitude -33.852 and longitude
            // 151.202.
            CALVERENSurveyData store = new CALVERENSurveyData();
            List<UnitSurveyData> points = new List<UnitSurveyData>();
            for (int i = 0; i < 5; i++)
            {
                UnitSurveyData point = new UnitSurveyData();
                point.LogIndex = (uint)i;
                // Days are taken in turn: with two days given, points 0, 2 and 4 get the first and
                // points 1 and 3 the second.
                point.RtcData.Date = days.Length > 0 ? days[i % days.Length] : new Date(14, 3, 2026);
                point.RtcData.Time = new Time(23, (byte)(30 + i), 0);
                point.GpsData.Latitude = -33.85 - 0.001 * i;
                point.GpsData.Longitude = 151.2 + 0.001 * i;
                // Fix, satellites and dilution are the same on every point, so only the index,
                // date, time and position tell the points apart.
                point.GpsData.GpsFix = 1;
                point.GpsData.NumberSatellites = 8;
                point.GpsData.HorizontalDilution = 1.1f;
                points.Add(point);
            }
            // The store is written to the serial's file before the page is built, so the serial's
            // entry is already in the list that Host selects from.
            store.Add(points, "Line A", DateTime.UtcNow);
            store.Write(CALVERENSurveyData.FileName(szSerial));
            // SurveyName gives the list entry for the serial, for example "PC:M-800001" for
            // "PCM-800001", as the asserts expect.
            return Host(CALVERENSurveyData.SurveyName(szSerial));
        }

        private SurveyForm Host(string szItem)
        {
            mHost = new Form();
            mHost.Size = new System.Drawing.Size(1000, 700);
            SurveyForm page = new SurveyForm();
            page.Dock = DockStyle.Fill;
            mHost.Controls.Add(page);
            mHost.Show();
            // A null item leaves the list untouched, which the unit-read test needs because no
            // store exists yet for its serial.
            if (szItem != null)
            {
                Surveys(page).SelectedItem = szItem;
            }
            return page;
        }

        private static List<UnitSurveyData> Stored(string szSerial)
        {
            CALVERENSurveyData store = null;
            // Asserting the return value fails the test here, instead of letting a null store fail
            // on the next line.
            Assert.IsTrue(CALVERENSurveyData.Read(CALVERENSurveyData.FileName(szSerial), ref store));
            return store.UnitSurveyData;
        }

        private static void Select(SurveyForm page, params int[] rows)
        {
            // The selection is cleared first, so rows selected by the page or by an earlier call
            // do not add to the rows given.
            Grid(page).ClearSelection();
            foreach (int i in rows)
                Grid(page).Rows[i].Selected = true;
        }

        private void Read(SurveyForm page, string szName, bool bDelete)
        {
            // The answer is armed before the click because the details form appears during
            // btnSaveSurvey_Click; the answer types the name, sets the delete box and presses OK.
            WhenShown<ValtaVan.EditSurveyDetailsForm.EditSurveyDetailsForm>(details =>
            {
                ((RichTextBox)F(details, "m_richTextBoxSurveyName")).Text = szName;
                ((CheckBox)F(details, "m_deleteSurveyCheck")).Checked = bDelete;
                ((Button)F(details, "m_okButton")).PerformClick();
            });
            C(page, "btnSaveSurvey_Click", null, EventArgs.Empty);
        }

        [Test]
        public void ReadingTwoUnitsStoresEachOnceAndDeleteClearsTheUnitsIndex()
        {
            // The finally block calls StopAndRestore even when an assert fails, and also on
            // whichever device is current after the switch to the second unit.
            StandIn device = StandIn.Device(Setup.DataFolder + "survey-a.txt");
            try
            {
                // The store file is named after this serial, so the serial is set before the read.
                ProductTypeInfo.Instance.UnitHeader.SerialNumber = "PCM-700123";
                SurveyForm page = Host(null);
                page.ReadSurveyMeasurementsToolStripButton.Enabled = true;
                Read(page, "Line, one", true);

                List<UnitSurveyData> stored = Stored("PCM-700123");
                Assert.AreEqual(5, stored.Count);
                // The comma typed in the name is stored as a full stop, so "Line, one" becomes
                // "Line. one".
                Assert.AreEqual("Line. one", stored[0].UserData.Description);
                // This latitude comes from the points in survey-a.txt, not from Page, so it shows
                // that the read points were stored as read.
                Assert.AreEqual(51.5001, stored[1].GpsData.Latitude, 1e-9);
                Assert.AreEqual("PC:M-700123", Surveys(page).SelectedItem);
                Assert.AreEqual(5, Grid(page).Rows.Count);
                // The value starts at 99, so a read that leaves it untouched cannot pass for the
                // zero that deleting is expected to leave at 0x200.
                uint uIndex = 99;
                ValtaVan.CALVERENMessage.EepromMessage.Read(0x200, ref uIndex, false);
                Assert.AreEqual(0u, uIndex);

                // the second unit, kept: its points go to its own store
                device.StopAndRestore();
                device = StandIn.Device(Setup.DataFolder + "survey-b.txt", "--serial PCM-700124");
                ProductTypeInfo.Instance.UnitHeader.SerialNumber = "PCM-700124";
                // The same unit is read twice with delete unticked; both stores still hold five
                // points, so a second read of the same points adds nothing.
                Read(page, "Line two", false);
                Read(page, "Line two", false);
                Assert.AreEqual(5, Stored("PCM-700124").Count);
                Assert.AreEqual(5, Stored("PCM-700123").Count);
                // IsSubsetOf is used because the list may also hold stores left by earlier tests.
                CollectionAssert.IsSubsetOf(new[] { "PC:M-700123", "PC:M-700124" }, Surveys(page).Items);
            }
            finally
            {
                device.StopAndRestore();
            }
        }

        [Test]
        public void DetailsCancelledSendNothing()
        {
            // Only the handler passed to Initialise sets this flag.
            bool bSent = false;
            using (ValtaVan.EditSurveyDetailsForm.EditSurveyDetailsForm details = new ValtaVan.EditSurveyDetailsForm.EditSurveyDetailsForm())
            {
                details.Initialise(false, (s, e) => bSent = true);
                details.Show();
                ((Button)F(details, "cancelButton")).PerformClick();
            }
            Assert.IsFalse(bSent);
        }

        [Test]
        public void CertificateImportReadsAGoodFileAndNothingOfAFileWithABadLine()
        {
            // The fourth field of this row is 150. The bad file repeats the row with that field as
            // "deep", and the good file repeats it with the time one minute later, so its two rows
            // differ.
            string szRow = "1,2,3,150,250,10,20,80,40,33000,7,90,1,2,1,0,3,2,0,1,1.5,0,0,0,03/04/2026,10:20:30,1,x,0,33.85,S,151.2,E,1,8,1.1,35";
            string szGood = Setup.DataFolder + "cert-good.csv";
            string szBad = Setup.DataFolder + "cert-bad.csv";
            File.WriteAllLines(szGood, new[] { "Certificate", "Columns", szRow, szRow.Replace("10:20:30", "10:21:30") });
            File.WriteAllLines(szBad, new[] { "Certificate", "Columns", szRow, szRow.Replace("150", "deep") });
            // The bad file runs first, so a store found for PCM-4211 after the good run can only
            // come from the good import.
            foreach (string szFile in new[] { szBad, szGood })
            {
                bool bWarned = false;
                if (szFile == szBad)
                    WhenShown<Form>(box => { bWarned = true; box.DialogResult = DialogResult.OK; }, "MessageBoxForm");
                using (ValtaVan.SurveyCertImportForm.SurveyCertImportForm import = new ValtaVan.SurveyCertImportForm.SurveyCertImportForm())
                {
                    import.Show();
                    ((TextBox)F(import, "tbSerialNumber")).Text = "PCM-4211";
                    ((TextBox)F(import, "tbSite")).Text = "Bridge";
                    // csvFilePath is set directly, in place of the file the form would otherwise
                    // be given.
                    typeof(ValtaVan.SurveyCertImportForm.SurveyCertImportForm).GetField("csvFilePath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(import, szFile);
                    C(import, "btnOk_Click", null, EventArgs.Empty);
                }
                // One bad line keeps the whole file out of the store, not just that row.
                Assert.AreEqual(szFile == szGood, File.Exists(CALVERENSurveyData.FileName("PCM-4211")));
                Assert.AreEqual(szFile == szBad, bWarned, "a failed import is told");
            }
            List<UnitSurveyData> stored = Stored("PCM-4211");
            Assert.AreEqual(2, stored.Count);
            // The day-first date field and the time field of the row end up in RtcData, and the
            // "S" after 33.85 makes the latitude negative.
            Assert.AreEqual("2026-03-04 10:20:30", stored[0].RtcData.Date.ToDateTime().ToString("yyyy-MM-dd") + " " + stored[0].RtcData.Time.AsString());
            Assert.AreEqual(-33.85, stored[0].GpsData.Latitude, 1e-9);
            Assert.AreEqual(1.5f, stored[0].LocatorData.Depth);
            // The site typed into tbSite becomes each point's description.
            Assert.AreEqual("Bridge", stored[1].UserData.Description);

            SurveyForm page = Page("PCM-100007");
            // The page shows another unit when the import event arrives, and the event switches
            // its list to the imported unit.
            C(page, "SurveyCertImport", null, new SurveyImportEventArgs("Bridge", "PCM-4211", DateTime.Now));
            Assert.AreEqual("PC:M-4211", Surveys(page).SelectedItem, "the page shows the imported unit");
        }

        [Test]
        public void ReferenceDistanceAndDeleteKeepTheirResultsInTheStore()
        {
            SurveyForm page = Page("PCM-800001");
            Select(page, 0, 1, 2);
            // Only the three selected rows take "Valve 7"; row 3 keeps "Line A".
            C(page, "OnReferenceEvent", null, new ReferenceEventArgs("Valve 7"));
            C(page, "OnGpsDistanceEvent", null, new GpsDistanceEventArgs(true));
            List<UnitSurveyData> stored = Stored("PCM-800001");
            CollectionAssert.AreEqual(new[] { "Valve 7", "Valve 7", "Valve 7", "Line A" }, stored.Take(4).Select(p => p.UserData.Description));
            // Each selected point is measured from the one before it, and the first gets 0. 0.001°
            // of latitude is about 111.2 m and 0.001° of longitude at 33.85° S about 92.3 m, so
            // sqrt(111.2² + 92.3²) ≈ 144.5 m.
            Assert.AreEqual(0.0, stored[0].GpsDistance);
            Assert.AreEqual(144.5, stored[1].GpsDistance, 0.1);
            Assert.AreEqual(144.5, stored[2].GpsDistance, 0.1);

            Select(page, 1);
            // Answers Yes to the confirmation box that cmPleaseRemove_Click opens.
            WhenShown<Form>(box => box.DialogResult = DialogResult.Yes, "MessageBoxForm");
            C(page, "cmPleaseRemove_Click", null, EventArgs.Empty);
            // Only the selected row 1 leaves the file, and the remaining points keep their own log
            // indexes.
            CollectionAssert.AreEqual(new uint[] { 0, 2, 3, 4 }, Stored("PCM-800001").Select(p => p.LogIndex));
        }

        [Test]
        public void ListFilterMatchingNothingEmptiesThePageAndRowFilterNarrowsTheGrid()
        {
            SurveyForm page = Page("PCM-800002");
            ((ToolStripComboBox)F(page, "cmbSearchField")).SelectedItem = "Log Record";
            ((ToolStripTextBox)F(page, "txtSearch")).Text = "3";
            // Only point 3 has log record 3.
            Assert.AreEqual(1, Grid(page).Rows.Count);
            ((ToolStripComboBox)F(page, "cmbSearchField")).SelectedItem = "GPS Fix";
            ((ToolStripTextBox)F(page, "txtSearch")).Text = "F*";
            // The test expects this wildcard to match the GPS fix text of all five points.
            Assert.AreEqual(5, Grid(page).Rows.Count);
            ((ToolStripTextBox)F(page, "txtSearch")).Text = "2";
            C(page, "OnButtonReset", null, EventArgs.Empty);
            Assert.AreEqual(5, Grid(page).Rows.Count, "the reset shows every row again");

            // A list filter that matches no unit empties both the list and the grid, and brings up
            // the clear-filter button.
            C(page, "OnApplyFilter", null, new FilterEventArgs("ZZZ"));
            Assert.AreEqual(0, Surveys(page).Items.Count);
            Assert.AreEqual(0, Grid(page).Rows.Count);
            Assert.IsTrue(((ToolStripButton)F(page, "btnClearFilter")).Available);
            C(page, "OnButtonClearFilter", null, EventArgs.Empty);
            Assert.Contains("PC:M-800002", Surveys(page).Items);
        }

        [Test]
        public void DateFormatAndTimeZoneChangeReformatTheGrid()
        {
            SurveyForm page = Page("PCM-800003");
            Assert.AreEqual(ValtaVanTests.Shown(14, 3, 2026), Grid(page).Rows[0].Cells["Date"].Value.ToString());
            // Worked example: 23:30 UTC on the 14th is 08:30 on the 15th in Tokyo (UTC+9), so both
            // the date and the time of the first row move.
            page.DateTimeEvent(null, new DateTimeEventArgs(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDateFormat(), DateFormat.YearMonthDay, "Etc/UTC", "Asia/Tokyo"));
            Assert.AreEqual("2026/03/15", Grid(page).Rows[0].Cells["Date"].Value.ToString());
            Assert.AreEqual("08:30:00", Grid(page).Rows[0].Cells["Time"].Value.ToString());
        }

        private string Export(SurveyForm page, string szExtension)
        {
            string szFile = Setup.DataFolder + "export" + szExtension;
            // mAutoExportFile takes the place of a save dialog, and its extension chooses the
            // writer.
            typeof(SurveyForm).GetField("mAutoExportFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(page, szFile);
            C(page, "ExportFile");
            return szFile;
        }

        [Test]
        public void ExportsWriteTheSelectedRowsToCsvExcelAndValidKml()
        {
            SurveyForm page = Page("PCM-800004");
            Select(page, 1, 2, 3);
            string[] csv = File.ReadAllLines(Export(page, ".csv"));
            // Four lines: one header and the three selected rows. The first data line starts with
            // log index 1, the first selected row, followed by the culture's list separator.
            Assert.AreEqual(4, csv.Length);
            StringAssert.StartsWith("1" + System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator, csv[1]);
            StringAssert.StartsWith("1" + System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator, File.ReadAllLines(Export(page, ".CSV"))[1], "an upper-case extension");

            foreach (string szExtension in new[] { ".xls", ".xlsx" })
            {
                using (FileStream stream = File.OpenRead(Export(page, szExtension)))
                {
                    // WorkbookFactory detects the format from the content, so .xls must give the
                    // binary HSSF workbook and .xlsx must not.
                    NPOI.SS.UserModel.IWorkbook book = NPOI.SS.UserModel.WorkbookFactory.Create(stream);
                    Assert.AreEqual(szExtension == ".xls", book is NPOI.HSSF.UserModel.HSSFWorkbook);
                    // LastRowNum is zero based, so 3 means a header and three rows.
                    Assert.AreEqual(3, book.GetSheetAt(0).LastRowNum);
                }
            }

            XmlDocument kml = new XmlDocument();
            kml.Load(Export(page, ".kml"));
            XmlNamespaceManager ns = new XmlNamespaceManager(kml.NameTable);
            ns.AddNamespace("k", "http://www.opengis.net/kml/2.2");
            // Each styleUrl holds "#id" and must name an element with that id; Substring(1) drops
            // the '#'.
            foreach (XmlNode url in kml.SelectNodes("//k:styleUrl", ns))
                Assert.IsNotNull(kml.SelectSingleNode("//*[@id='" + url.InnerText.Substring(1) + "']"), url.InnerText);
            XmlNodeList points = kml.SelectNodes("//k:Placemark/k:Point/k:coordinates", ns);
            Assert.AreEqual(3, points.Count);
            // The first placemark is point 1: longitude 151.201, then latitude -33.851, the order
            // KML uses.
            StringAssert.StartsWith("151.201,-33.851,", points[0].InnerText);
            StringAssert.Contains("Master Mode", kml.SelectSingleNode("//k:Placemark/k:description", ns).InnerText);

            // no row selected: the menu says so and the file holds no placemark
            Grid(page).ClearSelection();
            // The menu text is refreshed directly after the selection change.
            C(page, "UpdateExportMenuText", null, EventArgs.Empty);
            Assert.IsFalse(((ToolStripDropDownButton)F(page, "btnExportSurvey")).Enabled);
            kml.Load(Export(page, ".kml"));
            Assert.AreEqual(0, kml.SelectNodes("//k:Placemark/k:Point", ns).Count);
        }

        [Test]
        public void ExcelExportHoldsEachPointsOwnDateAsADateCell()
        {
            // The two days alternate, so neighbouring points carry different dates.
            SurveyForm page = Page("PCM-800007", new Date(10, 12, 2026), new Date(14, 3, 2026));
            Select(page, 0, 1, 2, 3, 4);
            using (FileStream stream = File.OpenRead(Export(page, ".xlsx")))
            {
                NPOI.SS.UserModel.ISheet sheet = NPOI.SS.UserModel.WorkbookFactory.Create(stream).GetSheetAt(0);
                // The Date column is found by the grid's header text, not by a fixed index.
                int iColumn = sheet.GetRow(0).Cells.First(c => c.StringCellValue == Grid(page).Columns["Date"].HeaderText).ColumnIndex;
                List<DateTime> dates = new List<DateTime>();
                for (int i = 1; i <= 5; i++)
                {
                    NPOI.SS.UserModel.ICell cell = sheet.GetRow(i).GetCell(iColumn);
                    // Each cell must be numeric with a date format, not text that looks like a
                    // date.
                    Assert.IsTrue(cell.CellType == NPOI.SS.UserModel.CellType.Numeric && NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell), cell.ToString());
                    dates.Add(cell.DateCellValue.Value);
                }
                DateTime december = new DateTime(2026, 12, 10), march = new DateTime(2026, 3, 14);
                // AreEquivalent ignores order and compares only the dates each cell holds.
                CollectionAssert.AreEquivalent(new[] { december, march, december, march, december }, dates);
            }
        }

        [Test]
        public void ExportFileNameFollowsTheChosenFormat()
        {
            SurveyForm page = Page("PCM-800005");
            // This menu item makes the file name the serial alone.
            C(page, "cmMenuExportSN", null, EventArgs.Empty);
            Assert.AreEqual("PCM-800005", C(page, "SaveFileName"));
            C(page, "cmMenuAllExport_Click", null, EventArgs.Empty);
            // Opening the menu refreshes its check marks.
            C(page, "cmExportFormat_Opening", null, EventArgs.Empty);
            Assert.IsTrue(((ToolStripMenuItem)F(page, "mnuExportAll")).Checked);
            // StartsWith is used because text may follow the date.
            StringAssert.StartsWith("PCM-800005 " + DateTime.Now.ToString("yyyy-MM-dd"), (string)C(page, "SaveFileName"));
        }

        [Test]
        public void KmlOptionsTurnTheRouteOffForTheKmlWriter()
        {
            SurveyForm page = Page("PCM-800006");
            Select(page, 0, 1);
            // Closing the options form with OK writes the settings that the KML writer reads.
            using (CALVERENCommon.KMLOptionsForm.KMLOptionsForm options = new CALVERENCommon.KMLOptionsForm.KMLOptionsForm())
            {
                options.Show();
                ((CheckBox)((Dictionary<string, Control>)F(options, "mEditors"))["KmlDisplayLine"]).Checked = false;
                ((Button)F(options, "mOkButton")).PerformClick();
            }
            try
            {
                string szKml = File.ReadAllText(Export(page, ".kml"));
                // With the route line off, neither the line nor its style is written.
                StringAssert.DoesNotContain("LineString", szKml);
                StringAssert.DoesNotContain("LineStyle1", szKml);
            }
            finally
            {
                // Every KML setting is set back to null, even when the export fails, as
                // RestoreSettings does for the other settings.
                foreach (string szName in CALVERENCommon.CALVERENRegistry.CALVERENRegistry.KmlDefaults.Keys)
                    StandIn.SetSetting(szName, null);
            }
        }
    }
}
