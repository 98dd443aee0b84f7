using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValtaVan.Event;
using ValtaVan;
using System.Drawing;
using CALVERENCommon;
using CALVERENCommon.CALVERENOptionData;
using CALVERENCommon.LanguageData;
using ValtaVan.CALVERENData;
using ValtaVan.SystemMessageData;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.ExceptionLog;
using ControlChars = Microsoft.VisualBasic.ControlChars;

namespace ValtaVan.MenuEditorForm
{
    /// <summary>
    /// This class provides functionality for the menu editor form.
    /// </summary>
    public class MenuEditorForm : Form
    {
        /// <summary>
        /// The height taken up around the list view while browsing.
        /// </summary>
        private const int toolStripHeight = 56;
        /// <summary>
        /// The height taken up around the list view while the custom panel is showing.
        /// </summary>
        private const int toolStripHeightWide = 108;

        /// <summary>
        /// The designer components.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrowseOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrowseNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrowseRename;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrowseDelete;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrowseExit;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.RichTextBox textBoxName;
        private System.Windows.Forms.Button buttonAddOkay;
        private System.Windows.Forms.Button buttonAddCancel;
        private System.Windows.Forms.Panel panelAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// This event is triggered when we open the sub menu in the view.
        /// </summary>
        private event OpenSettingEventHandler OpenSetting;

        /// <summary>
        /// Whether the open setting event has been assigned.
        /// </summary>
        private bool openSettingAssigned;
        /// <summary>
        /// The current mode of the menu editor.
        /// </summary>
        private MenuEditorModeEnum menuEditorMode;
        /// <summary>
        /// The name of the selected menu item.
        /// </summary>
        private string nameOfMenuItem;
        /// <summary>
        /// The RDM display the menu entries belong to.
        /// </summary>
        private string outputRdmDisplay;

        /// <summary>
        /// This is the menu editor form constructor.
        /// </summary>
        public MenuEditorForm()
        {
            try
            {
                // We have not set open setting event yet.
                openSettingAssigned = false;
                // We have not set the name of the menu item.
                nameOfMenuItem = string.Empty;
                // We have not set the output RDM display.
                outputRdmDisplay = string.Empty;
                // We are ready to initialise the menu editor design.
                InitializeComponent();
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Menu editor form (constructor) exception thrown / caught.", exception);
            }
        }

        /// <summary>
        /// This method allows us to perform custom dispose behaviour.
        /// </summary>
        /// <param name="disposing">Whether we are disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Are we disposing?
            if (disposing)
            {
                // We are disposing; do we have the designer components
                // available to us?
                if (components != null)
                {
                    // We have the designer components available to us;
                    // we need to dispose of them.
                    components.Dispose();
                } // End of "We have the designer components available to us" check.
            } // End of "We are disposing" check.
            base.Dispose(disposing);
        } // End of "Dispose" method.

        #region InitializeComponent
        /// <summary>
        /// This method prepares the menu editor form design.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuEditorForm));
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBrowseNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBrowseOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBrowseRename = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBrowseDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBrowseExit = new System.Windows.Forms.ToolStripButton();
            this.labelMessage = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.RichTextBox();
            this.buttonAddOkay = new System.Windows.Forms.Button();
            this.buttonAddCancel = new System.Windows.Forms.Button();
            this.panelAdd = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip.SuspendLayout();
            this.panelAdd.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(4, 28);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(545, 223);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "";
            this.columnHeaderName.Width = 540;
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBrowseNew,
            this.toolStripSeparator2,
            this.toolStripButtonBrowseOpen,
            this.toolStripButtonAdd,
            this.toolStripSeparator1,
            this.toolStripButtonBrowseRename,
            this.toolStripButtonBrowseDelete,
            this.toolStripSeparator4,
            this.toolStripButtonBrowseExit});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(549, 25);
            this.toolStrip.TabIndex = 4;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonBrowseNew
            // 
            this.toolStripButtonBrowseNew.Image = global::ValtaVan.Properties.Resources.New;
            this.toolStripButtonBrowseNew.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonBrowseNew.Name = "toolStripButtonBrowseNew";
            this.toolStripButtonBrowseNew.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonBrowseNew.Text = "New";
            this.toolStripButtonBrowseNew.Click += new System.EventHandler(this.toolStripButtonBrowseNew_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonBrowseOpen
            // 
            this.toolStripButtonBrowseOpen.Image = global::ValtaVan.Properties.Resources.Open;
            this.toolStripButtonBrowseOpen.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonBrowseOpen.Name = "toolStripButtonBrowseOpen";
            this.toolStripButtonBrowseOpen.Size = new System.Drawing.Size(56, 22);
            this.toolStripButtonBrowseOpen.Text = "Open";
            this.toolStripButtonBrowseOpen.Click += new System.EventHandler(this.toolStripButtonBrowseOpen_Click);
            // 
            // toolStripButtonBrowseRename
            // 
            this.toolStripButtonBrowseRename.Image = global::ValtaVan.Properties.Resources.Rename;
            this.toolStripButtonBrowseRename.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonBrowseRename.Name = "toolStripButtonBrowseRename";
            this.toolStripButtonBrowseRename.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonBrowseRename.Text = "Rename";
            this.toolStripButtonBrowseRename.Click += new System.EventHandler(this.toolStripButtonBrowseRename_Click);
            // 
            // toolStripButtonBrowseDelete
            // 
            this.toolStripButtonBrowseDelete.Image = global::ValtaVan.Properties.Resources.Delete;
            this.toolStripButtonBrowseDelete.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonBrowseDelete.Name = "toolStripButtonBrowseDelete";
            this.toolStripButtonBrowseDelete.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonBrowseDelete.Text = "Delete";
            this.toolStripButtonBrowseDelete.Click += new System.EventHandler(this.toolStripButtonBrowseDelete_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonBrowseExit
            // 
            this.toolStripButtonBrowseExit.Image = global::ValtaVan.Properties.Resources.Exit;
            this.toolStripButtonBrowseExit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonBrowseExit.Name = "toolStripButtonBrowseExit";
            this.toolStripButtonBrowseExit.Size = new System.Drawing.Size(45, 22);
            this.toolStripButtonBrowseExit.Text = "Exit";
            this.toolStripButtonBrowseExit.Click += new System.EventHandler(this.toolStripButtonBrowseExit_Click);
            // 
            // labelMessage
            // 
            this.labelMessage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMessage.AutoSize = true;
            this.labelMessage.ForeColor = System.Drawing.Color.White;
            this.labelMessage.Location = new System.Drawing.Point(7, 17);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(48, 13);
            this.labelMessage.TabIndex = 2;
            this.labelMessage.Text = "Settings:";
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxName.Location = new System.Drawing.Point(90, 9);
            this.textBoxName.MaxLength = 36;
            this.textBoxName.Multiline = false;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(236, 26);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Text = "";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // buttonAddOkay
            // 
            this.buttonAddOkay.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonAddOkay.Location = new System.Drawing.Point(332, 12);
            this.buttonAddOkay.Name = "buttonAddOkay";
            this.buttonAddOkay.Size = new System.Drawing.Size(100, 23);
            this.buttonAddOkay.TabIndex = 2;
            this.buttonAddOkay.Text = "Okay";
            this.buttonAddOkay.UseVisualStyleBackColor = true;
            this.buttonAddOkay.Click += new System.EventHandler(this.buttonOkay_Click);
            // 
            // buttonAddCancel
            // 
            this.buttonAddCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonAddCancel.Location = new System.Drawing.Point(436, 12);
            this.buttonAddCancel.Name = "buttonAddCancel";
            this.buttonAddCancel.Size = new System.Drawing.Size(100, 23);
            this.buttonAddCancel.TabIndex = 3;
            this.buttonAddCancel.Text = "Cancel";
            this.buttonAddCancel.UseVisualStyleBackColor = true;
            this.buttonAddCancel.Click += new System.EventHandler(this.buttonAddCancel_Click);
            // 
            // panelAdd
            // 
            this.panelAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAdd.BackColor = System.Drawing.Color.DimGray;
            this.panelAdd.Controls.Add(this.labelMessage);
            this.panelAdd.Controls.Add(this.buttonAddCancel);
            this.panelAdd.Controls.Add(this.textBoxName);
            this.panelAdd.Controls.Add(this.buttonAddOkay);
            this.panelAdd.Location = new System.Drawing.Point(4, 251);
            this.panelAdd.Name = "panelAdd";
            this.panelAdd.Size = new System.Drawing.Size(542, 48);
            this.panelAdd.TabIndex = 6;
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAdd.Image")));
            this.toolStripButtonAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonAdd.Text = "Add";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // MenuEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.ClientSize = new System.Drawing.Size(549, 302);
            this.Controls.Add(this.panelAdd);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.listView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuEditorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Menu Editor";
            this.Load += new System.EventHandler(this.MenuEditorForm_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelAdd.ResumeLayout(false);
            this.panelAdd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        } // End of "InitializeComponents" method.
        #endregion

        #region MenuEditorForm_Load
        /// <summary>
        /// This method is called when the form is loaded.
        /// We use this method to prepare all of the forms
        /// content for initial presentation to the user.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event parameters.</param>
        private void MenuEditorForm_Load(object sender, EventArgs e)
        {
            try
            {
                // We're in browse mode by default.
                menuEditorMode = MenuEditorModeEnum.Browse;
                // Turn off all the toolbar buttons until we've refreshed.
                toolStripButtonBrowseOpen.Enabled = false;
                toolStripButtonBrowseDelete.Enabled = false;
                toolStripButtonBrowseRename.Enabled = false;
                toolStripButtonAdd.Enabled = false;
                // Hide the custom panel.
                panelAdd.Enabled = false;
                panelAdd.Visible = false;
                // Stretch out the list view to match the tool strip positioning.
                listView.Height = this.Height - toolStripHeight;
                // Set the language.
                SetLanguageSupport(this, new EventArgs());
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Menu editor form load exception thrown.", exception);
            } // End of "catch" handler.
        } // End of "MenuEditorForm_Load".
        #endregion

        #region Initialise
        /// <summary>
        /// This method fills the list view with the menu entries
        /// that belong to the given RDM display.
        /// </summary>
        /// <param name="szRDMDisplay">The RDM display.</param>
        public void Initialise(string szRDMDisplay)
        {
            try
            {
                // We are ready to read the option file.
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadOptionFile();
                // Remember the RDM display.
                outputRdmDisplay = szRDMDisplay;
                // We need to iterate through each menu entry.
                foreach (MenuConfigurationValue currentMenuConfigurationValue in CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.MenuData)
                {
                    // Does this entry belong to our RDM display?
                    if (string.Compare(currentMenuConfigurationValue.RDMDisplay, outputRdmDisplay) == 0)
                    {
                        // It does; add it to the list view.
                        listView.Items.Add(new ListViewItem(currentMenuConfigurationValue.Name));
                    } // End of "Does this entry belong to our RDM display?" check.
                } // Spin through all the menu entries.
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Menu editor form initialise function encountered an exception / error.", exception);
            } // End of "catch" handler.
        } // End of "Initialise" method.
        #endregion

        #region SetLanguageSupport
        /// <summary>
        /// This method sets the language support.
        /// </summary>
        private void SetLanguageSupport(object sender, EventArgs e)
        {
            try
            {
                // Set the main wording.
                this.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR", this.Text);
                // Set the toolbar wording.
                toolStripButtonBrowseNew.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_NEW", toolStripButtonBrowseNew.Text);
                toolStripButtonBrowseNew.ToolTipText = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_NEW_HELP", toolStripButtonBrowseNew.ToolTipText);
                toolStripButtonBrowseOpen.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_OPEN", toolStripButtonBrowseOpen.Text);
                toolStripButtonBrowseOpen.ToolTipText = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_OPEN_HELP", toolStripButtonBrowseOpen.ToolTipText);
                toolStripButtonAdd.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_UPDATE", toolStripButtonAdd.Text);
                toolStripButtonAdd.ToolTipText = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_UPDATE_HELP", toolStripButtonAdd.ToolTipText);
                toolStripButtonBrowseDelete.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_DELETE", toolStripButtonBrowseDelete.Text);
                toolStripButtonBrowseDelete.ToolTipText = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_DELETE_HELP", toolStripButtonBrowseDelete.ToolTipText);
                toolStripButtonBrowseRename.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_RENAME", toolStripButtonBrowseRename.Text);
                toolStripButtonBrowseRename.ToolTipText = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_RENAME_HELP", toolStripButtonBrowseRename.ToolTipText);
                toolStripButtonBrowseExit.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_EXIT", toolStripButtonBrowseExit.Text);
                toolStripButtonBrowseExit.ToolTipText = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_EXIT_HELP", toolStripButtonBrowseExit.ToolTipText);
                
                // Set the panel wording.
                labelMessage.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_SETTINGS", labelMessage.Text);
                buttonAddOkay.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_OKAY", buttonAddOkay.Text);
                buttonAddCancel.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_CANCEL", buttonAddCancel.Text);

                // Set the list view wording.
                columnHeaderName.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_NAME", columnHeaderName.Text);

                // Set the tooltip wording.
                string stringEditorOkay = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_OKAY", "Okay");
                toolTip.SetToolTip(buttonAddOkay, stringEditorOkay);

                string stringEditorCancel = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_CANCEL", "Cancel");
                toolTip.SetToolTip(buttonAddCancel, stringEditorCancel);
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Menu editor form set language support function encountered an exception / error.", exception);
            } // End of "catch" handler.
        } // End of "SetLanguageSupport" method.
        #endregion

        #region toolStripButtonOpenNew_Click
        /// <summary>
        /// This method is called when we click on the new toolbar button.
        /// </summary>
        private void toolStripButtonBrowseNew_Click(object sender, EventArgs e)
        {
            try
            {
                // We're in add mode.
                menuEditorMode = MenuEditorModeEnum.Add;
                // Disable the toolstrip.
                toolStrip.Enabled = false;
                // Disable the listview.
                listView.Enabled = false;
                // Clear the selection.
                listView.SelectedItems.Clear();
                // Display a default message to the user.
                labelMessage.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_ADD", "Please enter a name for this new option.");
                // Make the custom panel visible.
                panelAdd.Enabled = true;
                panelAdd.Visible = true;
                // Disable the Okay button.
                buttonAddOkay.Enabled = false;
                // Blank the name just in case there is a hangover.
                textBoxName.Text = string.Empty;
                // Draw focus into the name textbox.
                textBoxName.Focus();

                // Shorten the list view so that it doesn't cross over the tool strip.
                listView.Height = this.Height - toolStripHeightWide;
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Open new exception thrown.", exception);
            } // End of "catch" handler.
        } // End of "toolStripButtonOpenNew_Click" method.
        #endregion
        
        #region toolStripButtonOpenOpen_Click
        /// <summary>
        /// This method is called when we click on the open toolbar button.
        /// </summary>
        private void toolStripButtonBrowseOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // We are in edit mode.
                menuEditorMode = MenuEditorModeEnum.Edit;
                // Disable the main toolstrip.
                toolStrip.Enabled = false;
                // Disable the listview.
                listView.Enabled = false;
                // Hide the textbox in case it's previously visible.
                textBoxName.Visible = false;
                // Display the message in the labelMessage label.
                labelMessage.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_OPEN", "Open") + " \"" + listView.SelectedItems[0].Text + "\".";
                // Make the panel visible.
                panelAdd.Enabled = true;
                panelAdd.Visible = true;

                // Shorten the list view so that it doesn't cross over the tool strip.
                listView.Height = this.Height - toolStripHeightWide;
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Open open exception thrown.", exception);
            } // End of "catch" handler.
        } // End of "toolStripButtonOpenOpen_Click" method.
        #endregion

        #region toolStripButtonOpenRename_Click
        /// <summary>
        /// This method is called when we click on the rename toolbar button.
        /// </summary>
        private void toolStripButtonBrowseRename_Click(object sender, EventArgs e)
        {
            try
            {
                // We're in rename mode.
                menuEditorMode = MenuEditorModeEnum.Rename;
                // Disable the toolstrip.
                toolStrip.Enabled = false;
                // Disable the listview.
                listView.Enabled = false;
                // Display a message asking the user to rename the
                // option in the name spaceholder space.
                labelMessage.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_RENAME", "Rename");
                // Make the panel visible.
                panelAdd.Enabled = true;
                panelAdd.Visible = true;
                // Disable the okay button.
                buttonAddOkay.Enabled = false;
                // Replace the control ready for renaming with the selection
                textBoxName.Text = listView.SelectedItems[0].Text;
                // Make the editable with a marker at the end of the text.
                textBoxName.SelectionStart = textBoxName.TextLength;
                // Draw focus to the textbox.
                textBoxName.Focus();
                // Set the height of the listview so that it doesn't overlap the
                // tools strip.
                listView.Height = this.Height - toolStripHeightWide;
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Open open rename exception thrown.", exception);
            } // End of "catch" handler.
        } // End of "toolStripButtonOpenRename_Click" method.
        #endregion

        #region toolStripButtonOpenDelete_Click
        /// <summary>
        /// This method is called when we click on the delete toolbar button.
        /// </summary>
        private void toolStripButtonBrowseDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // We're in delete mode.
                menuEditorMode = MenuEditorModeEnum.Delete;
                // Disable the toolstrip.
                toolStrip.Enabled = false;
                // Disable the listview.
                listView.Enabled = false;
                // Hide the textbox.
                textBoxName.Visible = false;
                // Show a message naming the item to be deleted.
                labelMessage.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_DELETE", "Delete") + " \"" + listView.SelectedItems[0].Text + "\".";
                // Make the panel visible
                panelAdd.Enabled = true;
                panelAdd.Visible = true;
                // Change the height of the listview so it doesn't overlap the tool strip.
                listView.Height = this.Height - toolStripHeightWide;
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Open delete exception thrown.", exception);
            } // End of "catch" handler.
        } // End of "toolStripButtonOpenDelete_Click" method.
        #endregion

        #region toolStripButtonOpenExit_Click
        /// <summary>
        /// This method is called when we click on the exit toolbar button.
        /// </summary>
        private void toolStripButtonBrowseExit_Click(object sender, EventArgs e)
        {
            // We are ready to close this form.
            this.Close();
        } // End of "toolStripButtonOpenExit_Click" method.
        #endregion

        #region listView_SelectedIndexChanged
        /// <summary>
        /// This method is called every time the selection changes in the list view.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Are we in any selected items?
                if (listView.SelectedItems.Count > 0)
                {
                    // Retrieve the selected ListView item.
                    ListViewItem selectedListViewItem = listView.SelectedItems[0];
                    // Use it for the original name for later deletion and rename sequences.
                    nameOfMenuItem = selectedListViewItem.Text;
                    // Enable the edit buttons.
                    toolStripButtonBrowseOpen.Enabled = true;
                    toolStripButtonBrowseDelete.Enabled = true;
                    toolStripButtonBrowseRename.Enabled = true;
                    toolStripButtonAdd.Enabled = true;
                } // End of "Are we in any selected items?" check.
                else
                {
                    // Blank the menu item.
                    nameOfMenuItem = string.Empty;
                    // Turn off these buttons.
                    toolStripButtonBrowseOpen.Enabled = false;
                    toolStripButtonBrowseDelete.Enabled = false;
                    toolStripButtonBrowseRename.Enabled = false;
                    toolStripButtonAdd.Enabled = false;
                } // End of "We are not in any selected items".
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("List view selected index change function encountered an exception / error.", exception);
                // As we've caught an exception we need to blank out the name.
                nameOfMenuItem = string.Empty;
                // Disable the right hand click toolbar buttons.
                toolStripButtonBrowseOpen.Enabled = false;
                toolStripButtonBrowseDelete.Enabled = false;
                toolStripButtonBrowseRename.Enabled = false;
                toolStripButtonAdd.Enabled = false;
            } // End of "catch" handler.
        } // End of "listView_SelectedIndexChanged" method.
        #endregion

        #region listView_DoubleClick
        /// <summary>
        /// This method is called when we double-click on a list view item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // fire off the open button to view the selection
                toolStripButtonBrowseOpen_Click(sender, e);
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("List view double click function encountered an exception / error.", exception);
            } // End of "catch" handler.
        } // End of "listView_DoubleClick" method.
        #endregion

        #region SetOpenSettingEvent
        /// <summary>
        /// This method sets the open setting event.
        /// </summary>
        /// <param name="openSettingEvent">The open setting event.</param>
        public void SetOpenSettingEvent(OpenSettingEventHandler openSettingEvent)
        {
            try
            {
                // We have set the open setting event.
                openSettingAssigned = true;
                // Redirect our set menu editor method to the event
                // handler received as a parameter fromt his object.
                OpenSetting += new OpenSettingEventHandler(openSettingEvent);
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Set open setting event encountered an exception / error.", exception);
            } // End of "catch" handler.
        } // End of "SetOpenSettingEvent" method.
        #endregion

        #region textBoxName_TextChanged
        /// <summary>
        /// This method is called when the text changes in the name editing textbox.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Are we in some text?
                if (textBoxName.Text.Length > 0)
                {
                    // We are in some text.
                    if (CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.NameExists(textBoxName.Text))
                    {
                        // If it exists we don't want to allow the duplicate name to remain
                        // so we disable the okay button until the name is altered sufficiently.
                        buttonAddOkay.Enabled = false;
                    }
                    else
                    {
                        // It doesn't exist.
                        buttonAddOkay.Enabled = true;
                    } // End of "It exists" check.
                }
                else
                {
                    // We turn off the Okay button because there is no text.
                    buttonAddOkay.Enabled = false;
                } // End of "We are in some text" check.
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Text changed exception thrown.", exception);
            } // End of "catch" handler.
        } // End of "textBoxName_TextChanged" method.
        #endregion

        #region buttonOkay_Click
        /// <summary>
        /// This method is called when we click on the editor okay button.
        /// </summary>
        private void buttonOkay_Click(object sender, EventArgs e)
        {
            try
            {
                // Prepare the messages for Add. Edit, Rename and Delete.
                string stringEditorEnabled = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_ENABLED", "Enabled");
                string stringEditorAddedSettingMessage = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_SETTING_ADDMESSAGE", "Added setting");
                string stringEditorDeletedSettingMessage = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_SETTING_DELETEMESSAGE", "Deleted setting");
                string stringEditorEditSettingsMessage = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_SETTING_EDITOR_EDIT", "Edit settings for");
                string stringEditorRenamedSettingMessage = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_SETTING_RENAME", "Renamed setting from");
                string stringEditorSelectedByMessage = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_SELECTED_BY", "Menu selected by");
                ListViewItem tempListViewItem;
                string stringEditEditSettingMessage;
                switch (menuEditorMode)
                {
                    case MenuEditorModeEnum.Add:
                        // We are ready to read the current file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadOptionFile();
                        // We don't need to blank the global data here as adding
                        // a new option doesn't effect settings in our page form.
                        // Prepare the option data.
                        MenuEditorData.Instance.MenuConfigurationValue.Name = textBoxName.Text;
                        MenuEditorData.Instance.MenuConfigurationValue.RDMDisplay = outputRdmDisplay;
                        // Copy the custom frequencies in ready for save.
                        UpdateCustomFreqenciesToMenu();
                        // Add a new option name.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.AddMenuData(MenuEditorData.Instance.MenuConfigurationValue);
                        // We are ready to write the option file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.Write();
                        // Send a message to the system messages.
                        string stringSystemMessageAdd = stringEditorEnabled + ControlChars.Tab + textBoxName.Text + ControlChars.Tab + stringEditorAddedSettingMessage;
                        SytemMessageData.Instance.Text(stringSystemMessageAdd, SytemMessageData.Message.Information);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                        // Prepare a new list view item object.
                        tempListViewItem = new ListViewItem(MenuEditorData.Instance.MenuConfigurationValue.Name);
                        // Add the new list view item to the list view.
                        listView.Items.Add(tempListViewItem);
                        break;
                    case MenuEditorModeEnum.Update:
                        // We are ready to read the option file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadOptionFile();
                        // We are ready to delete the named item.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.DeleteSetting(nameOfMenuItem, outputRdmDisplay);
                        // Prepare the MenuEditoData class member.
                        // Name
                        MenuEditorData.Instance.MenuConfigurationValue.Name = nameOfMenuItem;
                        // RDMDisplay
                        MenuEditorData.Instance.MenuConfigurationValue.RDMDisplay = outputRdmDisplay;
                        // Copy the custom frequencies in ready for save.
                        UpdateCustomFreqenciesToMenu();
                        // We do need to add this entry there afterall.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.AddMenuData(MenuEditorData.Instance.MenuConfigurationValue);
                        // We are ready to commit our changes to file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.Write();
                        // Log the message.
                        string stringSystemMessageUpdate = stringEditorEnabled + ControlChars.Tab + nameOfMenuItem + ControlChars.Tab + stringEditorAddedSettingMessage;
                        SytemMessageData.Instance.Text(stringSystemMessageUpdate, SytemMessageData.Message.Information);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                        // We need to close this form.
                        this.Close();
                        break;
                    case MenuEditorModeEnum.Edit:
                        // Is the open setting delegate assigned?
                        if (openSettingAssigned)
                        {
                            // We have a valid open setting delegate.
                            // Retrieve the configuration.
                            MenuConfigurationValue tempMenuConfigurationValue =
                                CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.MenuData.Find(delegate(MenuConfigurationValue compareMenuConfigurationValue)
                                {
                                    if ((compareMenuConfigurationValue.Name == listView.SelectedItems[0].Text) && (compareMenuConfigurationValue.RDMDisplay == outputRdmDisplay))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                });
                            // Pass it forward to the object utilising the menu editor.
                            SettingEventArgs tempSettingEventArgsOpen = new SettingEventArgs(tempMenuConfigurationValue);
                            OpenSetting(this, tempSettingEventArgsOpen);
                            // Prepare the messages.
                            stringEditEditSettingMessage = stringEditorEnabled + ControlChars.Tab + nameOfMenuItem + ControlChars.Tab + stringEditorEditSettingsMessage;
                            SytemMessageData.Instance.Text(stringEditEditSettingMessage, SytemMessageData.Message.Information);
                            SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                        } // End of "Is the open setting delegate assigned?" check.
                        // We are ready to close this form.
                        this.Close();
                        break;
                    case MenuEditorModeEnum.Rename:
                        // Retrieve the old name.
                        string stringOldName = nameOfMenuItem;
                        // Retrieve the new name.
                        string stringNewName = textBoxName.Text;
                        // We are ready to read the option file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadOptionFile();
                        // We are ready to rename the named item.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.RenameSetting(nameOfMenuItem, outputRdmDisplay, stringNewName);
                        // We are ready to commit our changes to file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.Write();
                        // Log the message.
                        string stringSystemMessageRename = stringEditorEnabled + ControlChars.Tab + stringOldName + ControlChars.Tab + stringEditorRenamedSettingMessage + ControlChars.Tab + stringNewName;
                        SytemMessageData.Instance.Text(stringSystemMessageRename, SytemMessageData.Message.Information);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                        // Update the list view item to show the new name.
                        listView.SelectedItems[0].Text = stringNewName;
                        break;
                    case MenuEditorModeEnum.Delete:
                        // We are ready to read the option file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadOptionFile();
                        // We are ready to delete the named item.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.DeleteSetting(nameOfMenuItem, outputRdmDisplay);
                        // We are ready to commit our changes to file.
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.OptionData.Write();
                        // Log the message.
                        string stringSystemMessageDelete = stringEditorEnabled + ControlChars.Tab + nameOfMenuItem + ControlChars.Tab + stringEditorDeletedSettingMessage;
                        SytemMessageData.Instance.Text(stringSystemMessageDelete, SytemMessageData.Message.Information);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                        // Remove the deleted item from the list view.
                        listView.Items.Remove(listView.SelectedItems[0]);
                        break;
                    default:
                        // Nothing here.
                        break;
                } // End of "switch" statement.
                // Enable the toolstrip.
                toolStrip.Enabled = true;
                // Enable the listview.
                listView.Enabled = true;
                // Hide the custim add panel.
                panelAdd.Enabled = false;
                panelAdd.Visible = false;
                // Restore the list view back to its original height.
                listView.Height = this.Height - toolStripHeight;
                // Show the name textbox.
                textBoxName.Visible = true;
                // Turn the Okay button back on!
                buttonAddOkay.Enabled = true;
                // Ensure we are in Browse mode next time.
                menuEditorMode = MenuEditorModeEnum.Browse;
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Button okay click function encountered an exception / error.", exception);
            } // End of "catch" handler.
        } // End of "buttonOkay_Click" method.
        #endregion

        #region UpdateCustomFreqenciesToMenu
        /// <summary>
        /// This method updates the custom frequency information to the menu data store.
        /// </summary>
        private void UpdateCustomFreqenciesToMenu()
        {
            // Clear data first.
            MenuEditorData.Instance.MenuConfigurationValue.CustomFrequencies.Clear();
            // We need to iterate through each configuration setting.
            foreach (ValtaVan.CALVERENThread.CustomFrequency currentCustomFrequency in Configuration.Instance.CustomFrequencies)
            {
                // Prepare for the copy.
                CustomFrequency ourCustomFrequency = new CustomFrequency();
                // Move in the data.
                ourCustomFrequency.enabled = currentCustomFrequency.enabled;
                ourCustomFrequency.sonde_line = currentCustomFrequency.sonde_line;
                if (ourCustomFrequency.sonde_line == false)
                {
                    ourCustomFrequency.frequency = currentCustomFrequency.frequency | (currentCustomFrequency.cd_enabled ? 0x20000000U : 0U);
                }
                else
                {
                    ourCustomFrequency.frequency = currentCustomFrequency.frequency | 0xC0000000U;
                }
                // Add it on in.
                MenuEditorData.Instance.MenuConfigurationValue.CustomFrequencies.Add(ourCustomFrequency);
            } // Spin through all the configuration settings.
        } // End of "UpdateCustomFreqenciesToMenu" method.
        #endregion

        #region toolStripButtonAdd_Click
        /// <summary>
        /// This method is called when we decide we wish to store the current settings
        /// under the selected entry.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event parameters.</param>
        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // We're in Update mode.
                menuEditorMode = MenuEditorModeEnum.Update;
                // Turn off the tool stip button.
                toolStrip.Enabled = false;
                // Turn off the selecte list view.
                listView.Enabled = false;
                // Hide the name textbox.
                textBoxName.Visible = false;
                // Change the label at the bottom left of our editor form.
                labelMessage.Text = LanguageData.Instance.GetTagFromName("GUI_MENU_EDITOR_UPDATE", "Update") + " \"" + listView.SelectedItems[0].Text + "\".";
                // Bring up the panel editor section.
                panelAdd.Enabled = true;
                panelAdd.Visible = true;
                // Shorten the list view so that it doesn't cross over the tool strip.
                listView.Height = this.Height - toolStripHeightWide;
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Button add click function encountered an exception / error.", exception);
            } // End of "catch" handler.
        } // End of "toolStripButtonAdd_Click" method.
        #endregion

        #region buttonAddCancel_Click
        /// <summary>
        /// This method is called when we click on the custom button panel cancel button.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event parameters.</param>
        private void buttonAddCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Enable the toolstrip.
                toolStrip.Enabled = true;
                // Enable the listview.
                listView.Enabled = true;
                // Disable the custom button panel panel.
                panelAdd.Enabled = false;
                panelAdd.Visible = false;
                // Restore the list view size back to normal.
                listView.Height = this.Height - toolStripHeight;
                // Show the name again.
                textBoxName.Visible = true;
                // Turn the Okay button back on.
                buttonAddOkay.Enabled = true;
                // We're back in browse mode!
                menuEditorMode = MenuEditorModeEnum.Browse;
            }
            catch (Exception exception)
            {
                // We have caught an exception.
                // We need to log the exception thrown in the log file.
                ExceptionLog.Instance.Write("Button add cancel click function encountered an exception / error.", exception);
            } // End of "catch" handler.
        } // End of "buttonAddCancel_Click" method.
        #endregion

        #region MenuEditorModeEnum
        /// <summary>
        /// The modes the menu editor can be in.
        /// </summary>
        private enum MenuEditorModeEnum
        {
            Browse = 0,
            Add = 1,
            Update = 2,
            Edit = 3,
            Rename = 4,
            Delete = 5
        }
        #endregion
    } // End of "MenuEditorForm" class definition.
} // End of "MenuEditorForm" namespace declaration.
