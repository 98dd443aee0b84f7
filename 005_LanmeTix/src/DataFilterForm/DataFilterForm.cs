/*
 * The data filter dialog: a tree of the units that have logging files in the data folder and the
 * days their log indexes list (UTC days, shown in the registry's date format), checked as the
 * selection file has them, or all when there is no selection file yet; the tree is read again
 * each time the dialog shows. Ok writes the checked days
 * to the selection file and reports through the filter event, so the owner loads the records again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.SelectionData;
using LanmeTix.Event;

namespace LanmeTix.DataFilterForm
{
    /// <summary>
    /// Builds and reads back a checkbox tree of units and their logged days, and turns the checked
    /// days into a selection list. Each time the form becomes visible, Populate clears the tree and
    /// rebuilds it: one root node, one node per serial number taken from the locator and PCM
    /// logging file names, and under each unit the days from that unit's log index. Checking a node
    /// fires AfterCheck, which copies the state down through every node beneath it, with mbChecking
    /// keeping the nested check events from cascading again. Ok turns the checked days into
    /// Selection entries, writes them through SelectionData, closes the form and then raises the
    /// handler passed to SetFilterEvent.
    /// </summary>
    public class DataFilterForm : Form
    {
        /// <summary>
        /// Populate drops this many leading characters from a logging file's name to get the serial
        /// number, so a file named LOG1234 gives unit 1234; the characters are dropped without
        /// checking that they match.
        /// </summary>
        private const string FilePrefix = "LOG";

        /// <summary>
        /// Stays null until SetFilterEvent is called; Ok then still writes the selection but
        /// notifies no one.
        /// </summary>
        private FilterEventHandler mFilterEvent;
        /// <summary>
        /// Set while CheckChildren runs, because each Checked change it makes raises AfterCheck
        /// again; those nested calls return at once and the recursion reaches the deeper nodes
        /// instead.
        /// </summary>
        private bool mbChecking = false;

        private TreeView mTreeView;
        private Button mOkButton;
        private Button mCancelButton;

        public DataFilterForm()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataFilterForm.DataFilterForm", ex);
            }
        }

        #region Public
        /// <summary>
        /// Replaces any handler given before.
        /// </summary>
        public void SetFilterEvent(FilterEventHandler filterEvent)
        {
            mFilterEvent = filterEvent;
        }
        #endregion

        #region Events
        //===========================================================================
        // Each time the dialog shows, the units and days are read again
        //===========================================================================
        private void DataFilterForm_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when the form is hidden or closed; the tree is only
            // rebuilt on showing.
            if (!Visible)
            {
                return;
            }
            try
            {
                // The texts are fetched on every showing, so they follow the current language
                // data.
                Text = LanguageData.Instance.GetTagFromName("STR_DATAFILTER_HEADER", "Choose Units and Days...");
                mOkButton.Text = LanguageData.Instance.GetTagFromName("BUTTON_STR_OK", "&Ok");
                mCancelButton.Text = LanguageData.Instance.GetTagFromName("BUTTON_STR_CANCEL", "&Cancel");
                Populate();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataFilterForm.DataFilterForm_VisibleChanged", ex);
            }
        }

        //===========================================================================
        // A node checks or unchecks the nodes under it
        //===========================================================================
        private void mTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (mbChecking)
            {
                return;
            }
            try
            {
                mbChecking = true;
                CheckChildren(e.Node, e.Node.Checked);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataFilterForm.mTreeView_AfterCheck", ex);
            }
            finally
            {
                mbChecking = false;
            }
        }

        private void mOkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A unit with no checked day is left out, so a fully unchecked tree writes an
                // empty list.
                List<Selection> selections = new List<Selection>();
                foreach (TreeNode root in mTreeView.Nodes)
                {
                    foreach (TreeNode unit in root.Nodes)
                    {
                        // Node names hold the serial number and the ddMMMyy day key, not the
                        // displayed text, so the written selection does not depend on the
                        // registry's date format.
                        Selection selection = new Selection(unit.Name);
                        foreach (TreeNode day in unit.Nodes)
                        {
                            if (day.Checked)
                            {
                                selection.Dates.Add(day.Name);
                            }
                        }
                        if (0 < selection.Dates.Count)
                        {
                            selections.Add(selection);
                        }
                    }
                }
                // The selection is written before the event is raised, so an owner that reloads on
                // the event reads the new choice.
                SelectionData.Write(selections);
                Close();
                if (mFilterEvent != null)
                {
                    mFilterEvent(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataFilterForm.mOkButton_Click", ex);
            }
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            // Writes nothing and raises no event; Esc does the same through CancelButton.
            Close();
        }
        #endregion

        #region Implementation
        //===========================================================================
        // The units of the logging files (locator and PCM) and their logged days
        //===========================================================================
        private void Populate()
        {
            // EndUpdate is in the finally block, so the tree repaints even when reading a file
            // fails.
            mTreeView.BeginUpdate();
            try
            {
                mTreeView.Nodes.Clear();
                List<Selection> selections;
                // Without a selection file, every day starts checked.
                bool bHasSelection = SelectionData.Read(out selections);
                DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

                TreeNode root = mTreeView.Nodes.Add(LanguageData.Instance.GetTagFromName("iLoggingFiles", "Logging files"));
                // Locator files are read first, then PCM; a serial number with both kinds shares
                // one unit node.
                foreach (bool bIsPcm in new bool[] { false, true })
                {
                    foreach (string szFile in CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingData.SerialNumberFiles(bIsPcm))
                    {
                        string szSerialNumber = Path.GetFileNameWithoutExtension(szFile).Substring(FilePrefix.Length);
                        TreeNode unit = root.Nodes.ContainsKey(szSerialNumber) ? root.Nodes[szSerialNumber] : root.Nodes.Add(szSerialNumber, szSerialNumber);
                        // Null when the selection file has no entry for this unit, so all its days
                        // start unchecked once a selection exists.
                        Selection selection = selections.Find(x => x.SerialNumber == szSerialNumber);

                        CALVERENLoggingIndexData indexData = null;
                        CALVERENLoggingIndexData.Read(CALVERENLoggingIndexData.FileName(szSerialNumber, bIsPcm), ref indexData);
                        foreach (Date date in indexData.Dates)
                        {
                            string szDay = date.ConvertDateToString(DateFormat.ddMMMyy);
                            // A day listed by both the locator and the PCM index is added only
                            // once, matched by its ddMMMyy key.
                            if (unit.Nodes.ContainsKey(szDay))
                            {
                                continue;
                            }
                            TreeNode day = unit.Nodes.Add(szDay, date.ConvertDateToString(dateFormat));
                            day.Checked = !bHasSelection || (selection != null && selection.Dates.Contains(szDay));
                        }
                        // A unit is shown checked only when it has at least one day and every day
                        // is checked; a unit with no days stays unchecked.
                        unit.Checked = 0 < unit.Nodes.Count && unit.Nodes.Cast<TreeNode>().All(x => x.Checked);
                    }
                }
                root.Checked = 0 < root.Nodes.Count && root.Nodes.Cast<TreeNode>().All(x => x.Checked);
                // Sorts with the DataFilterTreeViewComparer set in InitializeComponent.
                mTreeView.Sort();
                mTreeView.ExpandAll();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataFilterForm.Populate", ex);
            }
            finally
            {
                mTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Depth-first: each child gets the state, then its own children.
        /// </summary>
        private void CheckChildren(TreeNode node, bool bChecked)
        {
            foreach (TreeNode child in node.Nodes)
            {
                child.Checked = bChecked;
                CheckChildren(child, bChecked);
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Attaches the tree's comparer and the AfterCheck and VisibleChanged handlers, so sorting,
        /// the check cascade and the rebuild on showing all depend on this running first.
        /// </summary>
        private void InitializeComponent()
        {
            mTreeView = new TreeView();
            mOkButton = new Button();
            mCancelButton = new Button();
            SuspendLayout();

            mTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mTreeView.CheckBoxes = true;
            mTreeView.Location = new System.Drawing.Point(12, 12);
            mTreeView.Name = "mTreeView";
            mTreeView.Size = new System.Drawing.Size(302, 400);
            mTreeView.TabIndex = 0;
            mTreeView.TreeViewNodeSorter = new DataFilterTreeViewComparer();
            mTreeView.AfterCheck += new TreeViewEventHandler(mTreeView_AfterCheck);

            mOkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            mOkButton.Location = new System.Drawing.Point(12, 424);
            mOkButton.Name = "mOkButton";
            mOkButton.Size = new System.Drawing.Size(89, 23);
            mOkButton.TabIndex = 1;
            mOkButton.Text = "&Ok";
            mOkButton.Click += new EventHandler(mOkButton_Click);

            mCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mCancelButton.DialogResult = DialogResult.Cancel;
            mCancelButton.Location = new System.Drawing.Point(225, 424);
            mCancelButton.Name = "mCancelButton";
            mCancelButton.Size = new System.Drawing.Size(89, 23);
            mCancelButton.TabIndex = 2;
            mCancelButton.Text = "&Cancel";
            mCancelButton.Click += new EventHandler(mCancelButton_Click);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = mCancelButton;
            ClientSize = new System.Drawing.Size(326, 459);
            Controls.Add(mTreeView);
            Controls.Add(mOkButton);
            Controls.Add(mCancelButton);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(342, 300);
            Name = "DataFilterForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Choose Units and Days...";
            VisibleChanged += new EventHandler(DataFilterForm_VisibleChanged);
            ResumeLayout(false);
        }
        #endregion
    }
}
