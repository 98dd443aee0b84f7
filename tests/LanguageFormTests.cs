/*
 * Exercises the translation editor LanguageForm against a language file rewritten from szStore
 * before each test. That file holds two languages and six translations in three level-1 groups,
 * one of which has no French text. SetUp keeps any existing file, writes szStore and clears the
 * LanguageData singleton. TearDown disposes the timer and the form, puts the kept file back or
 * deletes it, and clears the singleton again. Tests open the form with optional filter arguments,
 * reach its controls and handlers through Field and Call, and answer modal dialogs with WhenShown
 * timers that tick inside the dialog's own message loop.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALVERENCommon.LanguageData;
using NUnit.Framework;
using static Tests.ValtaVanTests;

namespace Tests
{
    //==============================================================================
    // The translation editor (003) over a language file of two languages and
    // three level-1 groups
    //==============================================================================
    [TestFixture]
    public class LanguageFormTests
    {
        /// <summary>
        /// The grid rows follow this order: Menu (Open, Save, Copy), Dialog (OK, About), then
        /// Messages (SaveFailed). The tests index rows 0 to 5 by this order. SaveFailed has no
        /// French element, so its French cell is expected to be DBNull.
        /// </summary>
        private const string szStore = "<Languages><Setting><CurrentLanguage>English</CurrentLanguage></Setting>"
            + "<Translation><Level1>Menu</Level1><Level2>File</Level2><Tag>MenuOpen</Tag><English>Open File</English><French>Ouvrir</French></Translation>"
            + "<Translation><Level1>Menu</Level1><Level2>File</Level2><Tag>MenuSave</Tag><English>Save</English><French>Enregistrer</French></Translation>"
            + "<Translation><Level1>Menu</Level1><Level2>Edit</Level2><Tag>MenuCopy</Tag><English>Copy</English><French>Copier</French></Translation>"
            + "<Translation><Level1>Dialog</Level1><Level2>Buttons</Level2><Tag>OkBtnText</Tag><English>OK</English><French>D'accord</French></Translation>"
            + "<Translation><Level1>Dialog</Level1><Level2>Titles</Level2><Tag>AboutTitle</Tag><English>About</English><French>A propos</French></Translation>"
            + "<Translation><Level1>Messages</Level1><Level2>Errors</Level2><Tag>SaveFailed</Tag><English>The file could not be saved</English></Translation>"
            + "</Languages>";

        private string mszFile;
        private string mszKept;
        private LanguageForm.LanguageForm mForm;
        private Timer mTimer;

        [SetUp]
        public void WriteStore()
        {
            mszFile = Setup.DataFolder + LanguageData.szFileName;
            // null records that no file existed, so TearDown deletes the test file instead of
            // writing anything back.
            mszKept = File.Exists(mszFile) ? File.ReadAllText(mszFile) : null;
            File.WriteAllText(mszFile, szStore);
            Reload();
        }

        [TearDown]
        public void PutStoreBack()
        {
            if (mTimer != null)
                mTimer.Dispose();
            if (mForm != null)
            {
                // Detaches the form's own OnFormClosing handler before Dispose, so the closing
                // logic, which can ask about saving, does not run during teardown. CreateDelegate
                // binds to that instance method by name, and a delegate with the same target and
                // method is the one removed.
                mForm.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), mForm, "OnFormClosing");
                mForm.Dispose();
                mForm = null;
            }
            if (mszKept == null)
                File.Delete(mszFile);
            else
                File.WriteAllText(mszFile, mszKept);
            // Cleared again so the next reader of Instance loads the restored file.
            Reload();
        }

        // LanguageData reads its file once: drop the instance so it reads it again
        private static void Reload()
        {
            // If the field named instance is not found, GetField returns null, and SetValue then
            // throws NullReferenceException.
            typeof(LanguageData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private LanguageForm.LanguageForm Open(params string[] args)
        {
            mForm = new LanguageForm.LanguageForm(args);
            mForm.Show();
            return mForm;
        }

        private DataGridView Grid
        {
            get { return (DataGridView)Field(mForm, "m_dataGridViewTranslations"); }
        }

        private ToolStripComboBox Combo(string szName)
        {
            return (ToolStripComboBox)Field(mForm, szName);
        }

        private string[] Column(string szColumn)
        {
            // Value.ToString throws on a null cell, so this is used only on columns that every row
            // fills, such as Tag.
            return Grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[szColumn].Value.ToString()).ToArray();
        }

        // Run an action on the next form of type T (of the type named, when given) once it is showing
        private void WhenShown<T>(Action<T> action, string szType = null) where T : Form
        {
            // Kept in mTimer so TearDown disposes it. The tick handler stops the timer before
            // running the action, so the action runs only once, even when it closes the dialog.
            // Because the timer ticks on the UI thread inside the dialog's message loop, the
            // action runs while the call that opened the dialog is still waiting.
            Timer timer = mTimer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Only a visible form matches. When szType is given, the short runtime type name
                // must also equal it, which lets callers match dialog classes such as
                // MessageBoxForm and DialogForm by name.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (szType == null || f.GetType().Name == szType));
                if (form != null)
                {
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
        }

        [Test]
        public void CommandLineFilterLoadsItsGroupOnly()
        {
            // A dotted argument picks level 1 and then level 2. Menu.File keeps only MenuOpen and
            // MenuSave and selects Menu and File in the two combo boxes, and the title names the
            // current language from the file.
            Open("Menu.File");

            CollectionAssert.AreEqual(new[] { "MenuOpen", "MenuSave" }, Column("Tag"));
            Assert.AreEqual("Menu", Combo("m_toolStripLanguage").SelectedItem);
            Assert.AreEqual("File", Combo("m_toolStripLevel2Filter").SelectedItem);
            Assert.AreEqual("Translator maintenance - English", mForm.Text);
        }

        [Test]
        public void UnknownCommandLineFilterShowsNoRowsAndSelectsNothing()
        {
            // An unknown group gives an empty grid and no selection. The level-1 list still holds
            // SHOW_ALL followed by the groups in sorted order: Dialog, Menu, Messages, not the
            // file's order.
            Open("Nowhere");

            Assert.AreEqual(0, Grid.Rows.Count);
            Assert.AreEqual(-1, Combo("m_toolStripLanguage").SelectedIndex);
            CollectionAssert.AreEqual(new[] { "SHOW_ALL", "Dialog", "Menu", "Messages" }, Combo("m_toolStripLanguage").Items);
        }

        [Test]
        public void Level1ChoiceRebuildsLevel2ListAndApplyFilters()
        {
            Open();
            // Choosing a level-1 group rebuilds the level-2 list at once. The rows are filtered
            // only when OnWindowsMessage runs, which the test calls directly.
            Combo("m_toolStripLanguage").SelectedItem = "Dialog";
            CollectionAssert.AreEqual(new[] { "SHOW_ALL", "Buttons", "Titles" }, Combo("m_toolStripLevel2Filter").Items);

            Combo("m_toolStripLevel2Filter").SelectedItem = "Titles";
            Call(mForm, "OnWindowsMessage", mForm, EventArgs.Empty);
            CollectionAssert.AreEqual(new[] { "AboutTitle" }, Column("Tag"));
        }

        [Test]
        public void CellEditorTextIsKeptWhenTheGridWasEditingTheCell()
        {
            Open("Menu");
            // Row 1 under Menu is MenuSave. The cell is put into edit mode before the
            // double-click, so the editor's text must survive the grid's own editing and the
            // EndEdit that follows.
            Grid.CurrentCell = Grid[Grid.Columns["French"].Index, 1];
            Grid.BeginEdit(true);

            WhenShown<BrariVel.CellEditorForm.CellEditorForm>(editor =>
            {
                Assert.AreEqual("Enregistrer", editor.CellText);
                editor.CellText = "Sauvegarder";
                editor.DialogResult = DialogResult.OK;
            });
            // The handler opens the editor modally. The WhenShown action checks that the editor
            // shows the current French text, replaces it and closes with OK.
            Call(mForm, "DataGridViewCellDoubleClickEventHandler", Grid, new DataGridViewCellEventArgs(Grid.CurrentCell.ColumnIndex, 1));
            Grid.EndEdit();

            Assert.AreEqual("Sauvegarder", Grid.CurrentCell.Value);
        }

        [Test]
        public void ClosingWithYesSavesTheShownGroupAndKeepsTheHiddenRows()
        {
            Open("Menu.File");
            // Row 1 of the Menu.File view is MenuSave, and only the two File rows are shown when
            // it is edited.
            Grid[Grid.Columns["English"].Index, 1].Value = "Save all";

            // Answers Yes to the save question that appears on Close.
            WhenShown<Form>(box => box.DialogResult = DialogResult.Yes, "MessageBoxForm");
            mForm.Close();

            DataSet saved = new DataSet();
            saved.ReadXml(mszFile);
            // All six translations are still in the file, so saving the filtered view keeps the
            // rows the filter hid. The new English text is found both through the current instance
            // and after a reload from the file.
            Assert.AreEqual(6, saved.Tables["Translation"].Rows.Count);
            Assert.AreEqual("Save all", LanguageData.Instance.GetTagFromName("MenuSave", "Save"));
            Reload();
            Assert.AreEqual("Save all", LanguageData.Instance.GetTagFromName("MenuSave", "Save"));
        }

        [Test]
        public void ImportOfAnExportPutsTheExportedTableBack()
        {
            string szXls = Setup.DataFolder + "Language.xls";
            // The spreadsheet is exported from the file as SetUp wrote it, before the French edit
            // below is saved.
            LanguageData.Instance.WriteXLS(szXls);
            Open();
            Grid[Grid.Columns["French"].Index, 0].Value = "Ouvrir le fichier";
            Call(mForm, "SaveMenuOnClick", mForm, EventArgs.Empty);

            // Reading the export back and writing the XML replaces the saved edit on disk.
            // m_EventProcessing then refills the grid, so row 0 shows Ouvrir again and row 5 still
            // has no French text.
            LanguageData.Instance.ReadXLS(szXls);
            LanguageData.Instance.WriteXML();
            Call(mForm, "m_EventProcessing", mForm, EventArgs.Empty);

            Assert.AreEqual(6, Grid.Rows.Count);
            Assert.AreEqual("Ouvrir", Grid[Grid.Columns["French"].Index, 0].Value);
            Assert.AreEqual(DBNull.Value, Grid[Grid.Columns["French"].Index, 5].Value);
        }

        [Test]
        public void ExportWritesTheUnsavedEditsAndTheRowsOutsideTheFilter()
        {
            string szXls = Setup.DataFolder + "Edited.xls";
            Open("Menu.File");
            // These edits are never saved. The export must still contain them, along with the four
            // rows outside the Menu.File filter.
            Grid[Grid.Columns["English"].Index, 0].Value = "Open a file";
            Grid[Grid.Columns["French"].Index, 1].Value = "Sauvegarder";

            // The export dialog is found by the type name DialogForm. Its editable combo box takes
            // the path, and the first button whose text contains Save confirms it.
            WhenShown<Form>(dialog =>
            {
                Control[] controls = dialog.Controls.Cast<Control>().ToArray();
                controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = szXls;
                controls.OfType<Button>().First(button => button.Text.Contains("Save")).PerformClick();
            }, "DialogForm");
            Call(mForm, "ExportSpreadsheetOnClick", mForm, EventArgs.Empty);

            LanguageData.Instance.ReadXLS(szXls);
            // SHOW_ALL for both levels puts every row read from the spreadsheet into DataTable, in
            // file order. Rows 0 and 1 are the edited File rows, row 2 is MenuCopy and row 5 is
            // SaveFailed.
            LanguageData.Instance.CreateDataTable(LanguageData.szShowAll, LanguageData.szShowAll);
            DataTable exported = LanguageData.Instance.DataTable;
            Assert.AreEqual(6, exported.Rows.Count);
            Assert.AreEqual("Open a file", exported.Rows[0]["English"]);
            Assert.AreEqual("Sauvegarder", exported.Rows[1]["French"]);
            Assert.AreEqual("Copier", exported.Rows[2]["French"]);
            Assert.AreEqual("The file could not be saved", exported.Rows[5]["English"]);
        }

        [Test]
        public void ChosenLanguageIsSavedAndTranslates()
        {
            Open();
            ToolStripSplitButton languages = (ToolStripSplitButton)Field(mForm, "m_toolStripDropDownLanguage");
            // The language menu lists the file's language columns in order.
            CollectionAssert.AreEqual(new[] { "English", "French" }, languages.DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));

            // Opens the drop-down once so its items are laid out before one is clicked from code.
            languages.ShowDropDown();
            Assert.Greater(languages.DropDown.Height, 20, "the drop-down is laid out");
            languages.HideDropDown();
            // Clicking French changes the title at once and stores the choice in the file. A fresh
            // instance must then report French and translate MenuSave as Enregistrer.
            languages.DropDownItems[1].PerformClick();

            Assert.AreEqual("Translator maintenance - French", mForm.Text);
            Reload();
            Assert.AreEqual("French", LanguageData.Instance.CurrentLanguage);
            Assert.AreEqual("Enregistrer", LanguageData.Instance.GetTagFromName("MenuSave", "Save"));
        }

        [Test]
        public void NewLanguageIsAddedAndShown()
        {
            // The Dialog filter still shows its two rows after the German column is added, and
            // LanguageCount becomes 3: English, French and German.
            Open("Dialog");

            WhenShown<BrariVel.NewLanguageForm.NewLanguageForm>(dialog =>
            {
                ((TextBox)Field(dialog, "m_textBoxLanguage")).Text = "German";
                ((Button)Field(dialog, "m_buttonOK")).PerformClick();
            });
            Call(mForm, "OnNewLanguageMenu", mForm, EventArgs.Empty);

            Assert.IsTrue(Grid.Columns.Contains("German"));
            Assert.AreEqual(2, Grid.Rows.Count);
            Assert.AreEqual(3, LanguageData.Instance.LanguageCount);
        }

        [Test]
        public void FindStepsForwardsAndBackwardsAndStaysPutWithNoMatch()
        {
            Open();
            // OnFindMenu leaves the find form open without blocking, so its controls are filled
            // and clicked directly rather than through WhenShown.
            Call(mForm, "OnFindMenu", mForm, EventArgs.Empty);
            BrariVel.FindForm.FindForm find = Application.OpenForms.OfType<BrariVel.FindForm.FindForm>().Single();
            ((TextBox)Field(find, "m_textBoxFind")).Text = "FILE";
            ((ComboBox)Field(find, "m_comboBoxColumn")).SelectedItem = "English";
            Button next = (Button)Field(find, "m_buttonFindNext");

            // Case is ignored by default. FILE first matches Open File at row 0, then The file
            // could not be saved at row 5, since rows 1 to 4 do not contain it, and Find Previous
            // goes back to row 0.
            next.PerformClick();
            Assert.AreEqual(0, Grid.CurrentCell.RowIndex);
            next.PerformClick();
            Assert.AreEqual(5, Grid.CurrentCell.RowIndex);
            ((Button)Field(find, "m_buttonFindPrevious")).PerformClick();
            Assert.AreEqual(0, Grid.CurrentCell.RowIndex);

            ((CheckBox)Field(find, "m_checkBoxMatchCase")).Checked = true;
            next.PerformClick();
            Assert.AreEqual(0, Grid.CurrentCell.RowIndex, "no match: the current cell stays");
            Assert.AreEqual("English", Grid.Columns[Grid.CurrentCell.ColumnIndex].Name);

            find.Close();
            // Closing the find form clears the editor's m_bFindFormOn flag.
            Assert.IsFalse((bool)Field(mForm, "m_bFindFormOn"));
        }

        [Test]
        public void CtrlF2AsksForTheHelpFileAndCtrlF3ShowsTheDescription()
        {
            Open();
            string szCaption = null;
            // Each key gets its own WhenShown timer, which records the box's caption and closes
            // it. Ctrl+F2 must show a box captioned with the form's Tag, and Ctrl+F3 one captioned
            // Form description.
            foreach (Keys key in new[] { Keys.F2, Keys.F3 })
            {
                WhenShown<Form>(box =>
                {
                    szCaption = box.Text;
                    box.DialogResult = DialogResult.OK;
                }, "MessageBoxForm");
                Call(mForm, "OnKeyDownHandler", mForm, new KeyEventArgs(Keys.Control | key));
                Assert.AreEqual(key == Keys.F2 ? mForm.Tag : "Form description", szCaption);
            }
        }
    }
}
