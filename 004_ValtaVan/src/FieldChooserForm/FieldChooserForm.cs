/*
 * Shows every field held by the SurveyCollectionData singleton as a checkable, reorderable list,
 * where each check mark stands for the field's Visible flag, and writes the user's choices back. A
 * caller builds the form, calls Populate to fill the list and SetFieldEvent to register one
 * callback. OK then stores each item's checked state, list position and visible position, calls
 * WriteXML and raises the callback. Apply asks for confirmation, resets the whole collection,
 * writes it and raises the same callback. An ItemCheck handler disables OK whenever the last
 * checked item is about to be unchecked.
 */
namespace ValtaVan.FieldChooserForm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ValtaVan;
    using ValtaVan.SurveyCollectionData;
    using ValtaVan.Event;

    public class FieldChooserForm : Form
    {
        #region Private Member Variables

        private IContainer components;
        private Button okBtn;
        private Button cancelBtn;
        private Button applyBtn;
        private ToolTip toolTip;
        private ToolStrip toolStrip1;
        private ToolStripButton moveTopTSBtn;
        private ToolStripButton moveUpTSBtn;
        private ToolStripButton moveDownNTSBtn;
        private ToolStripButton moveBottomTSBtn;
        private ToolStripButton checkAlTSBtn;
        private ToolStripButton unCheckAllTSBtn;
        private ValtaVan.ExtCheckedListBox.ExtCheckedListBox fieldsList;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// Set once the callback is stored, so only the first SetFieldEvent call takes effect.
        /// </summary>
        private bool isSetEvent;
        /// <summary>
        /// Raised by OK and Apply after the collection has been written; stays null until
        /// SetFieldEvent is called.
        /// </summary>
        private ValtaVan.Event.FieldEventHandler FieldEvent;

        #endregion

        #region Public Constuctors and Destructors

        /// <summary>
        /// Any failure while building the controls is logged, not rethrown, so construction always
        /// returns and may leave the form only partly built.
        /// </summary>
        public FieldChooserForm()
        {
            try
            {
                InitializeComponent();

                isSetEvent = false;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Construction Error", ex);
            }
        }

        #endregion

        #region Protected Member(Override)

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip, which is created with it as container, so disposing
            // components also releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires the defaults the handlers rely on. okBtn and cancelBtn carry
        /// OK and Cancel dialog results, CancelButton lets Escape press Cancel, and KeyPreview
        /// routes keys to the form's KeyDown first. Tag holds the string used for help, and the
        /// form's width is fixed at 342 while its height may range from 512 to 812.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldChooserForm));
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.applyBtn = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.moveTopTSBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.moveUpTSBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.moveDownNTSBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.moveBottomTSBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.checkAlTSBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.unCheckAllTSBtn = new System.Windows.Forms.ToolStripButton();
            this.fieldsList = new ValtaVan.ExtCheckedListBox.ExtCheckedListBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.AutoSize = true;
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(12, 442);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(100, 23);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.AutoSize = true;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(118, 442);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(100, 23);
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // applyBtn
            // 
            this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyBtn.AutoSize = true;
            this.applyBtn.Location = new System.Drawing.Point(224, 442);
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.Size = new System.Drawing.Size(98, 23);
            this.applyBtn.TabIndex = 9;
            this.applyBtn.Text = "Apply";
            this.applyBtn.UseVisualStyleBackColor = true;
            this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveTopTSBtn,
            this.toolStripSeparator1,
            this.moveUpTSBtn,
            this.toolStripSeparator2,
            this.moveDownNTSBtn,
            this.toolStripSeparator3,
            this.moveBottomTSBtn,
            this.toolStripSeparator4,
            this.checkAlTSBtn,
            this.toolStripSeparator5,
            this.unCheckAllTSBtn});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(282, 17);
            this.toolStrip1.Margin = new System.Windows.Forms.Padding(2);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(2);
            this.toolStrip1.Size = new System.Drawing.Size(32, 204);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 14;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // moveTopTSBtn
            // 
            this.moveTopTSBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveTopTSBtn.Image = ((System.Drawing.Image)(resources.GetObject("moveTopTSBtn.Image")));
            this.moveTopTSBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.moveTopTSBtn.Margin = new System.Windows.Forms.Padding(2);
            this.moveTopTSBtn.Name = "moveTopTSBtn";
            this.moveTopTSBtn.Padding = new System.Windows.Forms.Padding(2);
            this.moveTopTSBtn.Size = new System.Drawing.Size(23, 24);
            this.moveTopTSBtn.Text = "Move Top";
            this.moveTopTSBtn.Click += new System.EventHandler(this.moveTopTSBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(27, 6);
            // 
            // moveUpTSBtn
            // 
            this.moveUpTSBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveUpTSBtn.Image = ((System.Drawing.Image)(resources.GetObject("moveUpTSBtn.Image")));
            this.moveUpTSBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.moveUpTSBtn.Margin = new System.Windows.Forms.Padding(2);
            this.moveUpTSBtn.Name = "moveUpTSBtn";
            this.moveUpTSBtn.Padding = new System.Windows.Forms.Padding(2);
            this.moveUpTSBtn.Size = new System.Drawing.Size(23, 24);
            this.moveUpTSBtn.Text = "Move Up";
            this.moveUpTSBtn.Click += new System.EventHandler(this.moveUpTSBtn_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(27, 6);
            // 
            // moveDownNTSBtn
            // 
            this.moveDownNTSBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveDownNTSBtn.Image = ((System.Drawing.Image)(resources.GetObject("moveDownNTSBtn.Image")));
            this.moveDownNTSBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.moveDownNTSBtn.Margin = new System.Windows.Forms.Padding(2);
            this.moveDownNTSBtn.Name = "moveDownNTSBtn";
            this.moveDownNTSBtn.Padding = new System.Windows.Forms.Padding(2);
            this.moveDownNTSBtn.Size = new System.Drawing.Size(23, 24);
            this.moveDownNTSBtn.Text = "Move Down";
            this.moveDownNTSBtn.Click += new System.EventHandler(this.moveDownNTSBtn_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(27, 6);
            // 
            // moveBottomTSBtn
            // 
            this.moveBottomTSBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveBottomTSBtn.Image = ((System.Drawing.Image)(resources.GetObject("moveBottomTSBtn.Image")));
            this.moveBottomTSBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.moveBottomTSBtn.Margin = new System.Windows.Forms.Padding(2);
            this.moveBottomTSBtn.Name = "moveBottomTSBtn";
            this.moveBottomTSBtn.Padding = new System.Windows.Forms.Padding(2);
            this.moveBottomTSBtn.Size = new System.Drawing.Size(23, 24);
            this.moveBottomTSBtn.Text = "Move Bottom";
            this.moveBottomTSBtn.Click += new System.EventHandler(this.moveBottomTSBtn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(27, 6);
            // 
            // checkAlTSBtn
            // 
            this.checkAlTSBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.checkAlTSBtn.Image = ((System.Drawing.Image)(resources.GetObject("checkAlTSBtn.Image")));
            this.checkAlTSBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.checkAlTSBtn.Margin = new System.Windows.Forms.Padding(2);
            this.checkAlTSBtn.Name = "checkAlTSBtn";
            this.checkAlTSBtn.Padding = new System.Windows.Forms.Padding(2);
            this.checkAlTSBtn.Size = new System.Drawing.Size(23, 24);
            this.checkAlTSBtn.Text = "Check All";
            this.checkAlTSBtn.Click += new System.EventHandler(this.checkAlTSBtn_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(27, 6);
            // 
            // unCheckAllTSBtn
            // 
            this.unCheckAllTSBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unCheckAllTSBtn.Image = ((System.Drawing.Image)(resources.GetObject("unCheckAllTSBtn.Image")));
            this.unCheckAllTSBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.unCheckAllTSBtn.Margin = new System.Windows.Forms.Padding(2);
            this.unCheckAllTSBtn.Name = "unCheckAllTSBtn";
            this.unCheckAllTSBtn.Padding = new System.Windows.Forms.Padding(2);
            this.unCheckAllTSBtn.Size = new System.Drawing.Size(23, 24);
            this.unCheckAllTSBtn.Text = "Un Check All";
            this.unCheckAllTSBtn.Click += new System.EventHandler(this.unCheckAllTSBtn_Click);
            // 
            // fieldsList
            // 
            this.fieldsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldsList.FormattingEnabled = true;
            this.fieldsList.Location = new System.Drawing.Point(12, 17);
            this.fieldsList.Name = "fieldsList";
            this.fieldsList.Size = new System.Drawing.Size(257, 409);
            this.fieldsList.TabIndex = 16;
            this.fieldsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.fieldsList_ItemCheck);
            // 
            // FieldChooserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(326, 477);
            this.Controls.Add(this.fieldsList);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.applyBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(342, 812);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(342, 512);
            this.Name = "FieldChooserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "FieldChooserForm";
            this.Text = "FieldChooser";
            this.Load += new System.EventHandler(this.FieldChooserForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FieldChooserForm_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Property Member Functions

        #endregion

        #region Public Member Functions

        /// <summary>
        /// Populate fields from the survey collection data
        /// </summary>
        public void Populate()
        {
            try
            {
                // Clearing first lets Populate be called again without duplicating items; an empty
                // collection leaves the list empty.
                fieldsList.Items.Clear();

                // This first instance is replaced on every pass of the loop; it only gives element
                // a value before the loop runs.
                CALVERENCommon.CollectionData.CollectionElement element = new CALVERENCommon.CollectionData.CollectionElement();

                // Walks the collection by overall index from 0 to Count - 1, so the list starts in
                // the collection's overall order.
                for (int nIndex = 0;
                     nIndex < SurveyCollectionData.Instance.Count;
                     nIndex++
                    )
                {
                    element =
                        SurveyCollectionData.Instance.GetElementFromOverallIndex(nIndex);

                    // Each item is added already checked or unchecked from the field's Visible
                    // flag; this sets checks directly, so OK is not disabled even if no field
                    // starts visible.
                    fieldsList.AddItem(element.Name,
                                            element.Visible);
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Populate Fields Error", ex);
            }
        }

        /// <summary>
        /// Change Chiild Window fieldChooserForm Language
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FieldChooserForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Applies the language texts once, when the form first loads, by calling the
                // handler directly with empty event arguments.
                FieldChooserForm_ChangeLanguageHandler(this, new EventArgs());
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Change Description Control's text",
                    ex);
            }
        }

        /// <summary>
        /// Change fieldChooserForm Text Handler
        /// </summary>
        private void FieldChooserForm_ChangeLanguageHandler(object sender, System.EventArgs e)
        {
            try
            {
                // Each caption is fetched from the LanguageData singleton by a tag name, so the
                // wording follows whatever language data is loaded.
                this.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("FieldChooser",
                                                                                            "FieldChooser");
                okBtn.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Ok",
                                                                                            "OK");
                cancelBtn.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Cancel",
                                                                                            "Cancel");
                applyBtn.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Apply",
                                                                                            "Apply");

                String strWarnTxt = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("WarnMinField",
                                                                                    "You must select least 1 Field");
                // The list's tooltip states the rule that fieldsList_ItemCheck enforces by
                // disabling OK.
                toolTip.SetToolTip(fieldsList, strWarnTxt);

                moveTopTSBtn.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("MoveTop",
                                                                                         "Move selected Item to Top");
                moveUpTSBtn.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("MoveUp",
                                                                                         "Move selected Item to Up");
                moveDownNTSBtn.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("MoveDown",
                                                                                         "Move selected Item to Down");
                moveBottomTSBtn.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("MoveBottom",
                                                                                         "Move selected Item to Bottom");
                checkAlTSBtn.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("CheckAll",
                                                                                         "Check All Items");
                unCheckAllTSBtn.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("UnCheckAll",
                                                                                         "Un Check All Items");

                String strOkTip = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("OkToolTip",
                                                                                      "SaveChangeAndClosefieldchooserform");
                // All three dialog buttons share the one ToolTip component created in
                // InitializeComponent.
                this.toolTip.SetToolTip(this.okBtn, strOkTip);
                String strCancelTip = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("CancelToolTip",
                                                                                      "Discard Change and Closefieldchooserform");
                this.toolTip.SetToolTip(this.cancelBtn, strCancelTip);
                String strApplyTip = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("ApplyToolTip",
                                                                                      "Save Change and StayOnfieldchooserform");
                this.toolTip.SetToolTip(this.applyBtn, strApplyTip);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Change description Text", ex);
            }
        }

        public void SetFieldEvent(ValtaVan.Event.FieldEventHandler fieldEvent)
        {
            try
            {
                // Later calls are ignored silently, even with a different handler, because the
                // flag is never cleared.
                if (!isSetEvent)
                {
                    isSetEvent = true;
                    this.FieldEvent = new ValtaVan.Event.FieldEventHandler(fieldEvent);
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Set field event", ex);
            }
        }
        private void okBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Counts checked items seen so far, so visible fields receive consecutive
                // positions 0, 1, 2 in list order.
                int nChangedCount = 0;

                for (int nIndex = 0;
                     nIndex < fieldsList.Items.Count;
                     nIndex++
                    )
                {
                    // Fields are matched back to the collection by their displayed text, so the
                    // item text must equal the element name.
                    String strElement = fieldsList.Items[nIndex].ToString();
                    bool bVisible = fieldsList.GetItemChecked(nIndex);
                    // Unchecked fields get -1 as their visible position instead of a counter
                    // value.
                    int nVisibleIndexMinInfo = -1;
                    // Example: a list of A checked, B unchecked and C checked yields A (true, 0,
                    // 0), B (false, 1, -1) and C (true, 2, 1). The third argument is the position
                    // after any reordering.
                    if (bVisible)
                    {
                        SurveyCollectionData.Instance.SetElementAttributesFromName(strElement,
                                                                       bVisible,
                                                                       nIndex,
                                                                       nChangedCount);
                        nChangedCount++;
                    }
                    else
                    {
                        SurveyCollectionData.Instance.SetElementAttributesFromName(strElement,
                                                                       bVisible,
                                                                       nIndex,
                                nVisibleIndexMinInfo);
                    }
                }

                // Writing happens only after every item has been stored, so the file reflects the
                // whole list at once.
                SurveyCollectionData.Instance.WriteXML();

                // SetFieldEvent must have been called before this; otherwise invoking the null
                // delegate throws, and the catch only logs it.
                this.FieldEvent(this, new System.EventArgs());
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm OK Button.", ex);
            }
            finally
            {
                // The form closes even when storing, writing or the callback fails.
                this.Close();
            }
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Only closes; this form changes the collection solely in the OK and Apply handlers,
            // so Cancel leaves it untouched.
            this.Close();
        }

        private void moveTopTSBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the list's selected item to the top; the move itself and the case with
                // nothing selected are handled by ExtCheckedListBox.
                fieldsList.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.TOP);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm MoveTop Button.", ex);
            }
        }

        private void moveUpTSBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the selected item one place up inside ExtCheckedListBox.
                fieldsList.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.UP);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm MoveUp Button.", ex);
            }
        }

        private void moveDownNTSBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the selected item one place down inside ExtCheckedListBox.
                fieldsList.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.DOWN);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm MoveDown Button.", ex);
            }
        }

        private void moveBottomTSBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the selected item to the end of the list inside ExtCheckedListBox.
                fieldsList.MoveSelectedItem(ValtaVan.ExtCheckedListBox.ExtCheckedListBox.Direction.BOTTOM);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm MoveBottom Button.", ex);
            }
        }

        private void checkAlTSBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Marks every item checked; OK then stores each field as visible.
                fieldsList.SetAllItemsChecked(true);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm CheckAll Button.", ex);
            }
        }

        private void unCheckAllTSBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears every check mark in the list through ExtCheckedListBox.
                fieldsList.SetAllItemsChecked(false);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm UnCheckAll Button.", ex);
            }
        }

        private void applyBtn_Click(object sender, EventArgs e)
        {
            // Declared outside the try so the finally block knows whether the user answered Yes.
            bool bConfirmed = false;
            try
            {
                String strTitle = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Confirm",
                                                                                       "Confirm");
                String strMessage = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Confirm_Default_Display",
                                                                                                 "Do you really want set default to all lists ?");
                // Answering No leaves the form open and the collection unchanged.
                if (MessageBox.Show(strMessage, strTitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bConfirmed = true;
                    // Reset acts on the collection itself; the list's current checks and order are
                    // never read, so unsaved edits made in the form are dropped.
                    SurveyCollectionData.Instance.Reset();

                    SurveyCollectionData.Instance.WriteXML();

                    // Raises the same callback as OK, so a SetFieldEvent call is needed here too.
                    this.FieldEvent(this, new System.EventArgs());
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm Apply Button.", ex);
            }
            finally
            {
                // bConfirmed is set before Reset, so once Yes is chosen the form closes even if
                // Reset, WriteXML or the callback throws.
                if (bConfirmed)
                {
                    this.Close();
                }
            }
        }

        private void FieldChooserForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Ctrl combinations are handled; with KeyPreview on, they work even while the
                // list has focus.
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.F2:
                            {
                                // Ctrl+F2 opens help using the form's Tag string as the topic key.
                                CALVERENCommon.Utilities.Utilities.LaunchHelp(this.Tag.ToString());

                                e.Handled = true;

                                break;
                            }
                        case Keys.F3:
                            {
                                // Ctrl+F3 shows the form's Tag string in a message box.
                                DialogResult res =
                                MessageBox.Show(this.Tag.ToString(), "Site Setting File",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);

                                e.Handled = true;

                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("FieldChooserForm_KeyDown", ex);
            }
        }

        /// <summary>
        /// ItemCheck fires before the new state is applied, so CheckedItems still holds the old set
        /// of checks at this point.
        /// </summary>
        void fieldsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                Button btn = okBtn;

                // A count of 1 means one item is checked right now; unchecking it would leave
                // none, so only that case disables OK.
                if (fieldsList.CheckedItems.Count == 1)
                {
                    // Example: with two items checked, unchecking one takes the else branch and OK
                    // stays enabled. Unchecking the remaining one then disables OK. Checking any
                    // item enables it again.
                    switch (e.NewValue)
                    {
                        case CheckState.Unchecked:
                            {
                                btn.Enabled = false;
                            }
                            break;
                        default:
                            btn.Enabled = true;
                            break;
                    }
                }
                else
                {
                    // With zero or several checked items, any change leaves at least one checked
                    // or adds one, so OK is enabled.
                    btn.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("fieldsList_ItemCheck", ex);
            }

        }

        #endregion
    }
}
