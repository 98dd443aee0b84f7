/*
 * Shows every data-collection field in a checkable list, lets the user reorder and check or
 * uncheck the fields, and writes the result back to the shared DataCollectionData instance. Ok and
 * Restore Defaults both change that instance, save it with WriteXML and then call the handler
 * stored by SetFieldEvent so the owner can refresh. Callers should call Populate to fill the list
 * and SetFieldEvent to supply the handler before showing the form, because both of those buttons
 * call the handler. Each handler catches its exceptions and writes them to ExceptionLog instead of
 * passing them up.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using LanmeTix.DataCollectionData;
using CALVERENCommon.CollectionData;
using CALVERENCommon.Utilities;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using LanmeTix.Event;
using ValtaVan.ExtCheckedListBox;

namespace LanmeTix.FieldChooserForm
{
    public class FieldChooserForm : Form
    {
		/// <summary>
		/// Set by the first SetFieldEvent call so that later calls cannot replace the stored
		/// handler.
		/// </summary>
		private bool m_eventDelegateSet;
		private FieldEventHandler m_fieldEvent;
		private System.ComponentModel.IContainer components;
		private Button buttonOk;
		private Button buttonCancel;
		private Button buttonRestoreDefaults;
		private ToolTip toolTip;
		private ImageList imageList;
		private ValtaVan.ExtCheckedListBox.ExtCheckedListBox extCheckedListBoxFields;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripMoveTop;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripMoveUp;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripMoveDown;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton toolStripMoveBottom;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripButton toolStripCheckAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripUncheckAll;
        private Label m_labelChooseFields;
        /// <summary>
        /// These six values are prefixed identifiers of fields that cannot be turned off;
        /// listBoxFields_ItemCheck compares each toggled item's text against them.
        /// </summary>
        private string PRODUCT_ID = CALVERENCommon.Constants.Constants.PREFIX + CALVERENCommon.Constants.Constants.PRODUCT_ID;
        private string HDWARE_UTIL_ID = CALVERENCommon.Constants.Constants.PREFIX + CALVERENCommon.Constants.Constants.HDWARE_UTIL_ID;
        private string CHROMI_UTIL_ID = CALVERENCommon.Constants.Constants.PREFIX + CALVERENCommon.Constants.Constants.CHROMI_UTIL_ID;
        private string MULTIPLE_SAMPLE_ID = CALVERENCommon.Constants.Constants.PREFIX + CALVERENCommon.Constants.Constants.MULTIPLE_SAMPLE_ID;
        private string TIMES_AND_ID = CALVERENCommon.Constants.Constants.PREFIX + CALVERENCommon.Constants.Constants.TIMES_AND_ID;
		private string ANALYSIS_ID = CALVERENCommon.Constants.Constants.PREFIX + CALVERENCommon.Constants.Constants.ANALYSIS_ID;

		/// <summary>
		/// A failure inside InitializeComponent is only logged, so the form can still be created
		/// with some controls not built.
		/// </summary>
		public FieldChooserForm()
		{
			try
			{
				this.InitializeComponent();
				this.m_eventDelegateSet = false;
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.FieldChooserForm", ex);
			}
		}

        /// <summary>
        /// Applies the localized strings once the controls exist.
        /// </summary>
        private void FieldChooserForm_Load(object sender, EventArgs e)
        {
			try
			{
				this.OnLanguageChanged(this, new EventArgs());
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.FieldChooserForm_Load", ex);
			}
        }

		/// <summary>
		/// Replaces the designer's fixed text on the title, buttons and toolbar tooltips with
		/// strings looked up by tag. The list box itself gets the move-to-top hint as its tooltip.
		/// </summary>
		private void OnLanguageChanged(object sender, EventArgs e)
		{
			try
			{
				this.Text = LanguageData.Instance.GetTagFromName("STR_DATAFIELDS_HEADER", "Choose Fields...");
				this.buttonOk.Text = LanguageData.Instance.GetTagFromName("BUTTON_STR_OK", "&Ok");
				this.buttonCancel.Text = LanguageData.Instance.GetTagFromName("BUTTON_STR_CANCEL", "&Cancel");
				this.buttonRestoreDefaults.Text = LanguageData.Instance.GetTagFromName("BUTTON_STR_RESTORE_DEFAULT", "Restore Defaults");
				string tipMoveTopField = LanguageData.Instance.GetTagFromName("TOOLTIP_MOVE_FIELDS_TOP", "Move Selected Field to Top");
				this.toolTip.SetToolTip((Control)this.extCheckedListBoxFields, tipMoveTopField);
				this.toolStripMoveTop.ToolTipText = LanguageData.Instance.GetTagFromName("TOOLTIP_MOVE_FIELD_TO_TOP", "Move Field to Top");
				this.toolStripMoveUp.ToolTipText = LanguageData.Instance.GetTagFromName("TOOLTIP_MOVE_FIELD_UP", "Move Field Up");
				this.toolStripMoveDown.ToolTipText = LanguageData.Instance.GetTagFromName("TOOLTIP_MOVE_FIELD_DOWN", "Move Field Down");
				this.toolStripCheckAll.ToolTipText = LanguageData.Instance.GetTagFromName("TOOLTIP_CHECK_ALL_FIELDS", "Check All Fields");
				this.toolStripUncheckAll.ToolTipText = LanguageData.Instance.GetTagFromName("TOOLTIP_UNCHECK_ALL_FIELDS", "Uncheck All Fields");
				string tipOk = LanguageData.Instance.GetTagFromName("TOOLTIP_FIELD_CHOOSER_OK", "Save and apply selections");
				this.toolTip.SetToolTip((Control)this.buttonOk, tipOk);
				string tipCancel = LanguageData.Instance.GetTagFromName("TOOLTIP_FIELD_CHOOSER_CANCEL", "Cancel changes");
				this.toolTip.SetToolTip((Control)this.buttonCancel, tipCancel);
				string tipRestoreDefaults = LanguageData.Instance.GetTagFromName("TOOLTIP_FIELD_CHOOSER_RESTOREDEFAULTS", "Restore default setting for field selections");
				this.toolTip.SetToolTip((Control)this.buttonRestoreDefaults, tipRestoreDefaults);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("DataCollectorFieldChooser.OnLanguageChanged", ex);
			}
		}

        /// <summary>
        /// Clears the list and adds one row per element in overall-index order, checked when that
        /// element is Visible. As a result, the list opens in the stored order and shows the stored
        /// selection.
        /// </summary>
        public void Populate()
        {
			try
			{
				this.extCheckedListBoxFields.Items.Clear();

				// Add master list items
				CollectionElement ce = new CollectionElement();
				for (int i = 0; i < LanmeTix.DataCollectionData.DataCollectionData.Instance.Count; i++)
				{
					ce = LanmeTix.DataCollectionData.DataCollectionData.Instance.GetElementFromOverallIndex(i);
					this.extCheckedListBoxFields.AddItem(ce.Name, ce.Visible);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.Populate", ex);
			}
        }

		/// <summary>
		/// Only the first call has any effect; later calls are ignored even if they pass a
		/// different handler.
		/// </summary>
		public void SetFieldEvent(FieldEventHandler fieldEvent)
		{
			try
			{
				if (!this.m_eventDelegateSet)
				{
					this.m_eventDelegateSet = true;
					this.m_fieldEvent = fieldEvent;
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.SetFieldEvent", ex);
			}
		}

		/// <summary>
		/// Walks the rows in their current display order. Each row's position becomes the element's
		/// index. Checked rows get consecutive dimension numbers starting at 0, and unchecked rows
		/// get -1. For example, rows A checked, B unchecked and C checked give A index 0 dim 0, B
		/// index 1 dim -1, and C index 2 dim 1.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			 try
			{
				int iDimension = 0;
				int i = 0;

				while (i < this.extCheckedListBoxFields.Items.Count)
				{
					string strName = this.extCheckedListBoxFields.Items[i].ToString();
					bool bChecked = this.extCheckedListBoxFields.GetItemChecked(i);

					if (bChecked)
					{
						LanmeTix.DataCollectionData.DataCollectionData.Instance.SetElementAttributesFromName(strName, true, i, iDimension);
						iDimension++;
					}
					else
					{
						LanmeTix.DataCollectionData.DataCollectionData.Instance.SetElementAttributesFromName(strName, false, i, -1);
					}
                    i++;
				}
				// Saved only after every element is updated, so the file holds the complete
				// selection.
				LanmeTix.DataCollectionData.DataCollectionData.Instance.WriteXML();
				// Closed before the owner reloads: mono leaves the owner's wait dialog open
				// when it is shown over this one.
				this.Close();
				// Tells the owner that the field layout has changed.
				this.m_fieldEvent(this, new EventArgs());
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.buttonOk_Click", ex);
			}
			finally
			{
				// The form closes even when saving fails; the failure then shows only in the
				// exception log.
				this.Close();
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The four move handlers differ only in the Direction passed; each acts on the row that is
		/// currently selected.
		/// </summary>
		private void toolStripMoveTop_Click(object sender, EventArgs e)
		{
			try
			{
				this.extCheckedListBoxFields.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.TOP);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.toolStripMoveTop_Click", ex);
			}
		}

		private void toolStripMoveUp_Click(object sender, EventArgs e)
		{
			try
			{
				this.extCheckedListBoxFields.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.UP);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.toolStripMoveUp_Click", ex);
			}
		}

		private void toolStripMoveDown_Click(object sender, EventArgs e)
		{
			try
			{
				this.extCheckedListBoxFields.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.DOWN);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.toolStripMoveDown_Click", ex);
			}
		}

		private void toolStripMoveBottom_Click(object sender, EventArgs e)
		{
			try
			{
				this.extCheckedListBoxFields.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.BOTTOM);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.toolStripMoveBottom_Click", ex);
			}
		}

		private void toolStripCheckAll_Click(object sender, EventArgs e)
		{
			try
			{
				this.extCheckedListBoxFields.SetAllItemsChecked(true);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.toolStripCheckAll_Click", ex);
			}
		}

		private void toolStripUncheckAll_Click(object sender, EventArgs e)
		{
			try
			{
				this.extCheckedListBoxFields.SetAllItemsChecked(false);
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.toolStripMoveAllUp_Click", ex);
			}
		}

		/// <summary>
		/// Asks for confirmation before replacing every field setting with the defaults. When the
		/// user agrees, the store is reset, saved and announced just as Ok does.
		/// </summary>
		private void buttonRestoreDefaults_Click(object sender, EventArgs e)
		{
			bool confirmed = false;
			try
			{
				string caption = LanguageData.Instance.GetTagFromName("MSGBOX_STR_CONFIRM", "Confirm");
				string message = LanguageData.Instance.GetTagFromName("DATAFIELDS_CONFIRM_RESTORE_DEFAULTS", "Do you want to restore all changes to default settings?");
				if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					confirmed = true;
					LanmeTix.DataCollectionData.DataCollectionData.Instance.Reset();
					LanmeTix.DataCollectionData.DataCollectionData.Instance.WriteXML();
					this.m_fieldEvent(this, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.buttonRestoreDefaults_Click", ex);
			}
			finally
			{
				// The form closes once the defaults are restored; choosing No leaves it open.
				if (confirmed)
				{
					this.Close();
				}
			}
		}

		/// <summary>
		/// KeyPreview is set, so the form sees these keys before the focused control. Ctrl+F2 opens
		/// help keyed by the form's Tag, and Ctrl+F3 shows that Tag in a message box.
		/// </summary>
		private void FieldChooserForm_KeyDown(Object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Control)
				{
					if (e.KeyCode == Keys.F2)
					{
						Utilities.LaunchHelp(this.Tag.ToString());
						e.Handled = true;
					}
					else if (e.KeyCode == Keys.F3)
					{
						MessageBox.Show(this.Tag.ToString(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
						e.Handled = true;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.FieldChooserForm_KeyDown", ex);
			}
		}

        /// <summary>
        /// ItemCheck is raised before the check state changes, so CheckedItems.Count still reflects
        /// the old state. Ok is disabled only when exactly one row is checked and that row is being
        /// unchecked. For example, with a count of 1 and NewValue Unchecked, Ok is disabled; with a
        /// count of 2, it stays enabled.
        /// </summary>
        private void listBoxFields_ItemCheck(object sender, ItemCheckEventArgs e)
        {
			try
			{
				// When there is only one checked item, disable ok button if it is being unchecked
				this.buttonOk.Enabled = ((this.extCheckedListBoxFields.CheckedItems.Count != 1) || (e.NewValue != System.Windows.Forms.CheckState.Unchecked));
				// Selects the toggled row so that SelectedItem below refers to it.
				this.extCheckedListBoxFields.SelectedIndex = e.Index;
				bool isMandatoryItemChecked = (this.extCheckedListBoxFields.SelectedItem.ToString() == ANALYSIS_ID) || (this.extCheckedListBoxFields.SelectedItem.ToString() == PRODUCT_ID) ||
					(this.extCheckedListBoxFields.SelectedItem.ToString() == MULTIPLE_SAMPLE_ID) || (this.extCheckedListBoxFields.SelectedItem.ToString() == HDWARE_UTIL_ID) || 
                    (this.extCheckedListBoxFields.SelectedItem.ToString() == TIMES_AND_ID) || (this.extCheckedListBoxFields.SelectedItem.ToString() == CHROMI_UTIL_ID);
				// Setting NewValue back to Checked cancels the uncheck, so the mandatory fields
				// always stay checked.
				if ((e.NewValue == CheckState.Unchecked) && isMandatoryItemChecked)
				{
					e.NewValue = CheckState.Checked;
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("FieldChooserForm.listBoxFields_ItemCheck", ex);
			}
        }

        /// <summary>
        /// The components container owns the image list and the tooltip, so disposing it releases
        /// both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Builds the layout. The list box is anchored on all four sides, so it grows with the form
		/// between the minimum and maximum sizes. Escape triggers buttonCancel because it is the
		/// form's CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldChooserForm));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonRestoreDefaults = new System.Windows.Forms.Button();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.extCheckedListBoxFields = new ValtaVan.ExtCheckedListBox.ExtCheckedListBox();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripMoveTop = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMoveUp = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMoveDown = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMoveBottom = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripCheckAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripUncheckAll = new System.Windows.Forms.ToolStripButton();
			this.m_labelChooseFields = new System.Windows.Forms.Label();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.buttonOk.AutoSize = true;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(12, 457);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(89, 23);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "&Ok";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(118, 457);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(89, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			 
			this.buttonRestoreDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRestoreDefaults.BackColor = System.Drawing.SystemColors.Control;
			this.buttonRestoreDefaults.Location = new System.Drawing.Point(224, 457);
			this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
			this.buttonRestoreDefaults.Size = new System.Drawing.Size(89, 23);
			this.buttonRestoreDefaults.TabIndex = 9;
			this.buttonRestoreDefaults.Text = "Restore Defaults";
			this.buttonRestoreDefaults.UseVisualStyleBackColor = false;
			this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "DataCollectorToolbar.bmp");
			this.imageList.Images.SetKeyName(1, "DataCollector.ico");
			this.imageList.Images.SetKeyName(2, "Help.bmp");
			this.imageList.Images.SetKeyName(3, "DataCollectorDefaultToolbar.bmp");
			// 
			// extCheckedListBoxFields
			// 
			this.extCheckedListBoxFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.extCheckedListBoxFields.FormattingEnabled = true;
			this.extCheckedListBoxFields.Location = new System.Drawing.Point(16, 15);
			this.extCheckedListBoxFields.Name = "extCheckedListBoxFields";
			this.extCheckedListBoxFields.Size = new System.Drawing.Size(253, 409);
			this.extCheckedListBoxFields.TabIndex = 11;
			this.extCheckedListBoxFields.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listBoxFields_ItemCheck);
			// 
			// toolStrip
			// 
			this.toolStrip.BackColor = System.Drawing.Color.White;
			this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMoveTop,
            this.toolStripSeparator3,
            this.toolStripMoveUp,
            this.toolStripSeparator6,
            this.toolStripMoveDown,
            this.toolStripSeparator8,
            this.toolStripMoveBottom,
            this.toolStripSeparator12,
            this.toolStripCheckAll,
            this.toolStripSeparator1,
            this.toolStripUncheckAll});
			this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStrip.Location = new System.Drawing.Point(281, 15);
			this.toolStrip.Margin = new System.Windows.Forms.Padding(2);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Padding = new System.Windows.Forms.Padding(2);
			this.toolStrip.Size = new System.Drawing.Size(32, 204);
			this.toolStrip.Stretch = true;
			this.toolStrip.TabIndex = 14;
			this.toolStrip.Text = "toolStrip1";
			// 
			// toolStripMoveTop
			// 
			this.toolStripMoveTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripMoveTop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMoveTop.Image")));
			this.toolStripMoveTop.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripMoveTop.Margin = new System.Windows.Forms.Padding(2);
			this.toolStripMoveTop.Name = "toolStripMoveTop";
			this.toolStripMoveTop.Padding = new System.Windows.Forms.Padding(2);
			this.toolStripMoveTop.Size = new System.Drawing.Size(23, 24);
			this.toolStripMoveTop.Text = "Move to &top";
			this.toolStripMoveTop.Click += new System.EventHandler(this.toolStripMoveTop_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(27, 6);
			// 
			// toolStripMoveUp
			// 
			this.toolStripMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMoveUp.Image")));
			this.toolStripMoveUp.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripMoveUp.Margin = new System.Windows.Forms.Padding(2);
			this.toolStripMoveUp.Name = "toolStripMoveUp";
			this.toolStripMoveUp.Padding = new System.Windows.Forms.Padding(2);
			this.toolStripMoveUp.Size = new System.Drawing.Size(23, 24);
			this.toolStripMoveUp.Text = "Move up";
			this.toolStripMoveUp.Click += new System.EventHandler(this.toolStripMoveUp_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(27, 6);
			// 
			// toolStripMoveDown
			// 
			this.toolStripMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMoveDown.Image")));
			this.toolStripMoveDown.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripMoveDown.Margin = new System.Windows.Forms.Padding(2);
			this.toolStripMoveDown.Name = "toolStripMoveDown";
			this.toolStripMoveDown.Padding = new System.Windows.Forms.Padding(2);
			this.toolStripMoveDown.Size = new System.Drawing.Size(23, 24);
			this.toolStripMoveDown.Text = "Move down";
			this.toolStripMoveDown.Click += new System.EventHandler(this.toolStripMoveDown_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(27, 6);
			// 
			// toolStripMoveBottom
			// 
			this.toolStripMoveBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripMoveBottom.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMoveBottom.Image")));
			this.toolStripMoveBottom.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripMoveBottom.Margin = new System.Windows.Forms.Padding(2);
			this.toolStripMoveBottom.Name = "toolStripMoveBottom";
			this.toolStripMoveBottom.Padding = new System.Windows.Forms.Padding(2);
			this.toolStripMoveBottom.Size = new System.Drawing.Size(23, 24);
			this.toolStripMoveBottom.Text = "Move to bottom";
			this.toolStripMoveBottom.Click += new System.EventHandler(this.toolStripMoveBottom_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(27, 6);
			// 
			// toolStripCheckAll
			// 
			this.toolStripCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripCheckAll.Image")));
			this.toolStripCheckAll.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripCheckAll.Margin = new System.Windows.Forms.Padding(2);
			this.toolStripCheckAll.Name = "toolStripCheckAll";
			this.toolStripCheckAll.Padding = new System.Windows.Forms.Padding(2);
			this.toolStripCheckAll.Size = new System.Drawing.Size(23, 24);
			this.toolStripCheckAll.Text = "Check All Fields";
			this.toolStripCheckAll.Click += new System.EventHandler(this.toolStripCheckAll_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(27, 6);
			// 
			// toolStripUncheckAll
			// 
			this.toolStripUncheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripUncheckAll.Image")));
			this.toolStripUncheckAll.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripUncheckAll.Margin = new System.Windows.Forms.Padding(2);
			this.toolStripUncheckAll.Name = "toolStripUncheckAll";
			this.toolStripUncheckAll.Padding = new System.Windows.Forms.Padding(2);
			this.toolStripUncheckAll.Size = new System.Drawing.Size(23, 24);
			this.toolStripUncheckAll.Text = "Uncheck All Fields";
			this.toolStripUncheckAll.Click += new System.EventHandler(this.toolStripUncheckAll_Click);
			// 
			// m_labelChooseFields
			// 
			this.m_labelChooseFields.AutoSize = true;
			this.m_labelChooseFields.Location = new System.Drawing.Point(9, 437);
			this.m_labelChooseFields.Name = "m_labelChooseFields";
			this.m_labelChooseFields.Size = new System.Drawing.Size(311, 13);
			this.m_labelChooseFields.TabIndex = 15;
			this.m_labelChooseFields.Text = "Choose fields to display in data table. Maximum Number of Dimensions to display is" +
                " ";
			// 
			// FieldChooserForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194))))); 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(326, 492);
			this.Controls.Add(this.m_labelChooseFields);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.extCheckedListBoxFields);
			this.Controls.Add(this.buttonRestoreDefaults);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(342, 812);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(342, 512);
			this.Name = "FieldChooserForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "D4A4407F-7260-4238-92AB-CE0A79A4112D";
			this.Text = "Choose Fields...";
			this.Load += new System.EventHandler(this.FieldChooserForm_Load);
			this.KeyDown += new KeyEventHandler(this.FieldChooserForm_KeyDown);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
    }
}
