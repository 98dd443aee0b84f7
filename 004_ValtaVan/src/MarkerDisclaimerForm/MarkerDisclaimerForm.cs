/*
 * A warning dialog that shows a caption, a long message and OK and Cancel buttons whose
 * designer-set DialogResult values tell the caller which one was chosen. InitializeComponent
 * builds the controls, and the Load handler runs the language handler. That handler looks up every
 * visible text and both tooltips through LanguageData, then enlarges the form to fit the message
 * label. Any exception raised while doing this is written to ExceptionLog instead of escaping the
 * event.
 */
namespace ValtaVan.MarkerDisclaimerForm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.LanguageData;

    public class MarkerDisclaimerForm : Form
    {
        /// <summary>
        /// Owns the tooltip, which is created with this container, so Dispose releases both
        /// together.
        /// </summary>
        private IContainer components;
        private Panel buttonPanel;
        private Label lblBashedCaption;
        private Button OkButton;
        private Button cancelButton;
        private Label lblMessageText;
        private ToolTip toolTip1;

        public MarkerDisclaimerForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The container is released only on an explicit dispose (disposing true), not from the
        /// finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The grey button panel starts at y 55 and is 48 high, so it fills the bottom of the 539
        /// by 103 client area under the message label. Layout is suspended while controls are added
        /// and resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MarkerDisclaimerForm));
            this.buttonPanel = new Panel();
            this.lblBashedCaption = new Label();
            this.OkButton = new Button();
            this.cancelButton = new Button();
            this.lblMessageText = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonPanel
            //
            this.buttonPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonPanel.AutoSize = true;
            this.buttonPanel.BackColor = Color.DimGray;
            this.buttonPanel.Controls.Add(this.lblBashedCaption);
            this.buttonPanel.Controls.Add(this.OkButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Location = new Point(0, 55);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new Size(539, 48);
            this.buttonPanel.TabIndex = 2;
            //
            // lblBashedCaption
            //
            this.lblBashedCaption.AutoSize = true;
            this.lblBashedCaption.ForeColor = Color.White;
            this.lblBashedCaption.Location = new Point(16, 18);
            this.lblBashedCaption.Name = "lblBashedCaption";
            this.lblBashedCaption.Size = new Size(281, 13);
            this.lblBashedCaption.TabIndex = 2;
            this.lblBashedCaption.Text = "WARNING: This action may result in";
            //
            // OkButton
            //
            this.OkButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkButton.AutoSize = true;
            this.OkButton.DialogResult = DialogResult.OK;
            this.OkButton.Location = new Point(325, 13);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new Size(100, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(432, 13);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(100, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            //
            // lblMessageText
            //
            this.lblMessageText.AutoSize = true;
            this.lblMessageText.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMessageText.Location = new Point(25, 15);
            this.lblMessageText.Name = "lblMessageText";
            this.lblMessageText.Size = new Size(16, 15);
            this.lblMessageText.TabIndex = 3;
            this.lblMessageText.Text = "...";
            //
            // MarkerDisclaimerForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(539, 103);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.lblMessageText);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarkerDisclaimerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Marker Disclaimer";
            this.Load += new EventHandler(this.MarkerDisclaimerForm_Load);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs the localization once, before the form is first shown, so the designer texts are
        /// replaced at startup.
        /// </summary>
        private void MarkerDisclaimerForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.MarkerDisclaimerForm_LanguageChanged(this, new EventArgs());
            }
            catch (Exception ex)
            {
                // When this is logged, the form still opens with whatever texts were set before
                // the failure.
                ExceptionLog.Instance.Write(this.Name + ".MarkerDisclaimerForm_Load()", ex);
            }
        }

        /// <summary>
        /// Each lookup passes a tag name plus either the control's current text or an English
        /// default as its second argument.
        /// </summary>
        private void MarkerDisclaimerForm_LanguageChanged(object sender, EventArgs e)
        {
            try
            {
                this.Text = LanguageData.Instance.GetTagFromName(@"P_M_Marker_Disclaimer_Dialog_Title", this.Text);
                this.OkButton.Text = LanguageData.Instance.GetTagFromName(@"P_M_Marker_Disclaimer_Dialog_OK_Button_Label", this.OkButton.Text);
                this.cancelButton.Text = LanguageData.Instance.GetTagFromName(@"P_M_Marker_Disclaimer_Dialog_Cancel_Button_Label", this.cancelButton.Text);
                this.lblBashedCaption.Text = LanguageData.Instance.GetTagFromName(@"P_M_Marker_Disclaimer_Dialog_WARNING_Label", @"WARNING: This action may result in");
                this.lblMessageText.Text = LanguageData.Instance.GetTagFromName(@"P_M_Marker_Disclaimer_Dialog_MESSAGE_Label", @"You may receive a marker error that blocks the product quality from reaching the desired level. " + Environment.NewLine +
                                                                                "This warning is common to all market research measurement solutions:" + Environment.NewLine +
                                                                                Environment.NewLine +
                                                                                " - if the number of product UPCs are less than 80% of the an entire Merchandise section, then lower accuracy quality may be obtained" + Environment.NewLine +
                                                                                " - if the market assortment includes multiple manufacturers, some unrelated to the merchandise being measured, then products unrelated to the product group may also be measured. Groupings creation and/or market grouping assortment may need additional refinement" +
                                                                                Environment.NewLine +
                                                                                " - if the UPC prefix list itself includes any UPC numbers that are actually from another manufacturer, then quality may not reach its ultimate level" + Environment.NewLine +
                                                                                Environment.NewLine +
                                                                                " - in most cases as mentioned before, bash refinement tools is to be used offline to reach these targeted results.");

                this.toolTip1.SetToolTip(this.OkButton, LanguageData.Instance.GetTagFromName(@"P_M_Disclaimer_OK_Button_Tooltip", @"Ok - go to measurement options"));
                this.toolTip1.SetToolTip(this.cancelButton, LanguageData.Instance.GetTagFromName(@"P_M_Disclaimer_Cancel_Button_Tooltip", @"Cancel - revert back to default options"));

                // The label is AutoSize, so its size already matches the new text here. The form
                // only ever grows. For example, a 700 by 200 label on a 555 by 130 form gives
                // max(750, 555) = 750 and max(300, 130) = 300.
                int widthUpdate = Math.Max(this.lblMessageText.Size.Width + 50, this.Size.Width);
                int heightUpdate = Math.Max(this.lblMessageText.Size.Height + 100, this.Size.Height);
                this.Size = new Size(widthUpdate, heightUpdate);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(this.Name + ".UpdateUICommonLabels()", ex);
            }
        }

        /// <summary>
        /// Both buttons just close the form; the outcome comes from each button's DialogResult, OK
        /// here.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Closes with DialogResult.Cancel, as set on this button in InitializeComponent.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
