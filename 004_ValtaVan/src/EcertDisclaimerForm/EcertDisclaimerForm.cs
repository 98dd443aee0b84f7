/*
 * Shows the operator name, title and ID held by CALVERENRegistry in three editable boxes and
 * writes the edited values back when the form closes, unless it was cancelled. On Load, the form
 * first sets its localized strings and grows its size, then fills the boxes. Every TextChanged
 * handler repeats one rule: OK is enabled only while all three boxes hold text. The buttons'
 * DialogResult values, set in InitializeComponent, decide in the FormClosing handler whether
 * anything is saved. Each handler logs its exceptions to ExceptionLog instead of letting them
 * escape.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENRegistry;

namespace ValtaVan.EcertDisclaimerForm
{
	/// <summary>
	/// Disclaimer Form for EcertManager
	/// </summary>
	public class EcertDisclaimerForm : System.Windows.Forms.Form
	{
		#region Attributes

		/// <summary>
		/// Owns the tooltip created in InitializeComponent, so disposing it in Dispose also
		/// releases the tooltip.
		/// </summary>
		private IContainer components;
		private Panel ResolutionFormTextBoxPanel;
		private Button ResolutionOKButton;
		private Button ResolutionCancelButton;
		private Label ManageLocationLabel;
		private Label ResolutionFormLabel;
		private ToolTip ResolutionFormToolTip;
		private Panel panel1;
		/// <summary>
		/// InitializeComponent makes these three boxes single-line and limits each to 60
		/// characters.
		/// </summary>
		private RichTextBox OperatorIDTextBox;
		private RichTextBox OperatorTitleTextBox;
		private RichTextBox OperatorNameTextBox;
		private Label Label3Label;
		private Label Label2Label;
		private Label Label1Label;

		#endregion Attributes

		#region Operations

        /// <summary>
        /// Constructor
        /// </summary>
        public EcertDisclaimerForm()
        {
          //
          // Required for Windows Form Designer support
          //
          InitializeComponent();
        }

        /// Load Action Performed
        private void 
        EcertDisclaimerFormLoadActionPerformed( object              sender, 
                                                        EventArgs   e )
        {
          // If any registry read throws, the rest of the fill and the OK check are skipped,
          // leaving later boxes empty and OK in its designer state.
          try
          {
            // Set form graphical properties
            MarketSelectionFormLoad( this, new EventArgs() );
            
            // Each value starts as an empty string, so if the registry call leaves it untouched,
            // the box shows empty text.
            string strOperatorName = string.Empty;
            CALVERENRegistry.Instance.GetOperatorName( ref strOperatorName );
            OperatorNameTextBox.Text = strOperatorName;    

            string strOperatorTitle = string.Empty;
            CALVERENRegistry.Instance.GetOperatorTitle( ref strOperatorTitle );                         
            OperatorTitleTextBox.Text = strOperatorTitle;

			string strOperatorID = string.Empty;
			CALVERENRegistry.Instance.GetOperatorID( ref strOperatorID );
			OperatorIDTextBox.Text = strOperatorID;

			// Setting the three Text values above can fire the TextChanged handlers, but this
			// repeats the same all-three-filled check once every box has been set.
			ResolutionOKButton.Enabled = ( ( ( OperatorIDTextBox.Text.Length > 0 ) && ( OperatorTitleTextBox.Text.Length > 0 ) ) && ( OperatorNameTextBox.Text.Length > 0 ) );
          }
          catch ( Exception exception )
          {
             // The error is only logged, so the form still opens.
             ExceptionLog.Instance.Write( "Cannot update EcertDisclaimerForm data.", exception );
          }
        }


        /// Language changed
        private void 
        MarketSelectionFormLoad( object         sender, 
                                      EventArgs    e )
        {
          // Called here only from the Load handler, before the boxes are filled.
          try
          {
            // Set form strings
            this.Text = LanguageData.Instance.GetTagFromName( "CustomerInfoForm_Title", "Customer Information" );
            // Each call pairs a tag name with the English text that InitializeComponent also uses.
            ResolutionOKButton.Text = LanguageData.Instance.GetTagFromName( "CustomerInfo_OK_Button", "OK" );
            ResolutionCancelButton.Text = LanguageData.Instance.GetTagFromName( "CustomerInfo_Cancel_Button", "Cancel" );
            ManageLocationLabel.Text = LanguageData.Instance.GetTagFromName( "CustomerInfo_ManageLocation_Label", "Please Enter Customer Info" );    
            Label1Label.Text = LanguageData.Instance.GetTagFromName( "CustomerInfo_OperatorName_Label", "Please enter the customer name." );
            Label2Label.Text = LanguageData.Instance.GetTagFromName( "CustomerInfo_OperatorTitle_Label", "Please enter the customer title." );
            Label3Label.Text = LanguageData.Instance.GetTagFromName( "CustomerInfo_OperatorID_Label", "Please enter the customer ID." );
            // This label is AutoSize, so its size follows the translated text, and the size code
            // below depends on it.
            ResolutionFormLabel.Text = LanguageData.Instance.GetTagFromName( "CustomerInfo_Instructions_Label", @"In the CALVEREN records, the personal identifiers of this site are changed:" + Environment.NewLine 
                                                                                                                            + Environment.NewLine + "- the drive serial number is set to the value defined in the 'Drive S/N' field;"
                                                                                                                            + Environment.NewLine + "- the shelve name is concatenated with the value defined in the 'Shelf Name' field, separated with an underscore sign (_);"
                                                                                                                            + Environment.NewLine + "- the station name is concatenated with the value defined in the 'Station Name' field, separated with an underscore sign (_);"
                                                                                                                            + Environment.NewLine + "- the site name is concatenated with the value defined in the 'Site Name' field, separated with an underscore sign (_).");             
            // One local is reused for both buttons' tooltips.
            string toolTipText = LanguageData.Instance.GetTagFromName( "CustomerInfoForm_OKHelp_ToolTip", "Click this button to confirm the customer information" );
            ResolutionFormToolTip.SetToolTip( this.ResolutionOKButton, toolTipText );
            toolTipText = LanguageData.Instance.GetTagFromName( "CustomerInfoForm_CancelHelp_ToolTip", "Click this button to cancel without saving" );
            ResolutionFormToolTip.SetToolTip( this.ResolutionCancelButton, toolTipText );

            // Set form size
            Size tmpSize = new Size();
            // The form can only grow. For example, if the text makes the label 700 wide and the
            // form is 545 wide, the width becomes max(750, 545) = 750. A narrow label keeps the
            // current width.
            tmpSize.Width = Math.Max( ResolutionFormLabel.Size.Width + 50, Size.Width );
			// The extra 200 leaves room for the input panel and the button strip. A 300-high label
			// gives max(500, current height).
			tmpSize.Height = Math.Max(ResolutionFormLabel.Size.Height + 200, Size.Height);
            Size = tmpSize;
          }
          catch ( Exception exception )
          {
            ExceptionLog.Instance.Write( "Cannot set EcertDisclaimerForm graphical properties.", exception );
          }
        }


        /// Operator name text changed
        private void 
        OperatorNameTextBoxTextChanged( object       sender, 
                                              EventArgs  e )
        {
          // The same check as in the title and ID handlers, so editing any one box re-evaluates
          // OK.
          try
          {
            ResolutionOKButton.Enabled = ( ( ( OperatorIDTextBox.Text.Length > 0 ) && ( OperatorTitleTextBox.Text.Length > 0 ) ) && ( OperatorNameTextBox.Text.Length > 0 ) );
          }
          catch ( Exception exception )
          {
            ExceptionLog.Instance.Write( "Unexpected error with Operator name editor.", exception);
          }      
        }


        /// Operator title text changed
        private void 
        OperatorTitleTextBoxTextChanged( object        sender, 
                                               EventArgs   e )
        {
          // Same all-three-filled rule as the other two TextChanged handlers.
          try
          {
            ResolutionOKButton.Enabled = ( ( ( OperatorIDTextBox.Text.Length > 0 ) && ( OperatorTitleTextBox.Text.Length > 0 ) ) && ( OperatorNameTextBox.Text.Length > 0 ) );
          }
          catch ( Exception exception )
          {
            ExceptionLog.Instance.Write( "Unexpected error with Operator title editor.", exception );
          }        
        }


        /// Operator ID text changed
        private void 
        OperatorIDTextBoxTextChanged( object       sender, 
                                            EventArgs  e )
        {
          // Same all-three-filled rule as the other two TextChanged handlers.
          try
          {
            ResolutionOKButton.Enabled = ( ( ( OperatorIDTextBox.Text.Length > 0 ) && ( OperatorTitleTextBox.Text.Length > 0 ) ) && ( OperatorNameTextBox.Text.Length > 0 ) );
          }
          catch ( Exception exception )
          {
            ExceptionLog.Instance.Write( "Unexpected error with Operator ID editor.", exception );
          }        
        }


        /// Resolution form closed
        private void
        ResolutionFormClosing( object                                   sender, 
                               System.Windows.Forms.FormClosingEventArgs   e )
        {
          // Because Cancel is the only result that skips saving, any other DialogResult, including
          // None, writes whatever the boxes hold, even empty text.
          try
          {
            // Save operator information, unless cancelled
            if ( DialogResult == DialogResult.Cancel )
              return;
            // The writes run in order: name, title, then ID. An exception stops the remaining
            // writes and is logged, and the close still goes ahead because e.Cancel is never set.
            string operatorName = this.OperatorNameTextBox.Text;
            CALVERENRegistry.Instance.SetOperatorName( operatorName );

            string operatorTitle = this.OperatorTitleTextBox.Text;
            CALVERENRegistry.Instance.SetOperatorTitle( operatorTitle );

            string operatorID = this.OperatorIDTextBox.Text;
            CALVERENRegistry.Instance.SetOperatorID( operatorID );
          }
          catch ( Exception exception )
          {
            ExceptionLog.Instance.Write( "EcertDisclaimerForm closing event encountered an unexpected error.", exception );
          }
        }



		#region NoActionPerformed
    
        /// Cancel button
        private void
        ResolutionCancelButtonClicked(object                                        sender, 
                                      EventArgs   e )
        {
          // The button's DialogResult property is Cancel, so the FormClosing handler that Close
          // raises returns without saving.
          Close();
        }
    
        /// OK button
        private void
        ResolutionOKButtonClicked(  object      sender, 
                                          EventArgs e )
        {
          // The button's DialogResult is OK, so the FormClosing handler that Close raises saves
          // all three values.
          Close();
        }    
		
	
		#endregion NoActionPerformed

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void 
        Dispose( bool disposing )
        {
          // Managed components are released only on an explicit Dispose, not from the finalizer.
          if ( disposing )
          {
            if ( components != null )
            {
              components.Dispose();
            }
          }
          // Runs in both cases so the base form releases its own resources.
          base.Dispose( disposing );
        }

		#endregion Operations

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void 
        InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EcertDisclaimerForm));
          this.ResolutionFormTextBoxPanel = new System.Windows.Forms.Panel();
          this.ManageLocationLabel = new System.Windows.Forms.Label();
          this.ResolutionOKButton = new System.Windows.Forms.Button();
          this.ResolutionCancelButton = new System.Windows.Forms.Button();
          this.ResolutionFormLabel = new System.Windows.Forms.Label();
          this.ResolutionFormToolTip = new System.Windows.Forms.ToolTip(this.components);
          this.panel1 = new System.Windows.Forms.Panel();
          this.Label3Label = new System.Windows.Forms.Label();
          this.Label2Label = new System.Windows.Forms.Label();
          this.Label1Label = new System.Windows.Forms.Label();
          this.OperatorIDTextBox = new System.Windows.Forms.RichTextBox();
          this.OperatorTitleTextBox = new System.Windows.Forms.RichTextBox();
          this.OperatorNameTextBox = new System.Windows.Forms.RichTextBox();
          this.ResolutionFormTextBoxPanel.SuspendLayout();
          this.panel1.SuspendLayout();
          this.SuspendLayout();
          // 
          // ResolutionFormTextBoxPanel
          // 
          this.ResolutionFormTextBoxPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.ResolutionFormTextBoxPanel.AutoSize = true;
          this.ResolutionFormTextBoxPanel.BackColor = System.Drawing.Color.DimGray;
          this.ResolutionFormTextBoxPanel.Controls.Add(this.ManageLocationLabel);
          this.ResolutionFormTextBoxPanel.Controls.Add(this.ResolutionOKButton);
          this.ResolutionFormTextBoxPanel.Controls.Add(this.ResolutionCancelButton);
          this.ResolutionFormTextBoxPanel.Location = new System.Drawing.Point(0, 197);
          this.ResolutionFormTextBoxPanel.Name = "ResolutionFormTextBoxPanel";
          this.ResolutionFormTextBoxPanel.Size = new System.Drawing.Size(539, 48);
          this.ResolutionFormTextBoxPanel.TabIndex = 0;
          // 
          // ManageLocationLabel
          // 
          this.ManageLocationLabel.AutoSize = true;
          this.ManageLocationLabel.BackColor = System.Drawing.Color.DimGray;
          this.ManageLocationLabel.ForeColor = System.Drawing.Color.White;
          this.ManageLocationLabel.Location = new System.Drawing.Point(16, 18);
          this.ManageLocationLabel.Name = "ManageLocationLabel";
          this.ManageLocationLabel.Size = new System.Drawing.Size(281, 13);
          this.ManageLocationLabel.TabIndex = 2;
          this.ManageLocationLabel.Text = "Please Enter Customer Info";
          // 
          // ResolutionOKButton
          // 
          this.ResolutionOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.ResolutionOKButton.AutoSize = true;
          this.ResolutionOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.ResolutionOKButton.Location = new System.Drawing.Point(325, 13);
          this.ResolutionOKButton.Name = "ResolutionOKButton";
          this.ResolutionOKButton.Size = new System.Drawing.Size(100, 23);
          this.ResolutionOKButton.TabIndex = 1;
          this.ResolutionOKButton.Text = "OK";
          this.ResolutionOKButton.UseVisualStyleBackColor = true;
          this.ResolutionOKButton.Click += new System.EventHandler(this.ResolutionOKButtonClicked);
          // 
          // ResolutionCancelButton
          // 
          this.ResolutionCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.ResolutionCancelButton.AutoSize = true;
          this.ResolutionCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.ResolutionCancelButton.Location = new System.Drawing.Point(432, 13);
          this.ResolutionCancelButton.Name = "ResolutionCancelButton";
          this.ResolutionCancelButton.Size = new System.Drawing.Size(100, 23);
          this.ResolutionCancelButton.TabIndex = 0;
          this.ResolutionCancelButton.Text = "Cancel";
          this.ResolutionCancelButton.UseVisualStyleBackColor = true;
          this.ResolutionCancelButton.Click += new System.EventHandler(this.ResolutionCancelButtonClicked);
          // 
          // ResolutionFormLabel
          // 
          this.ResolutionFormLabel.AutoSize = true;
          this.ResolutionFormLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.ResolutionFormLabel.Location = new System.Drawing.Point(25, 15);
          this.ResolutionFormLabel.Name = "ResolutionFormLabel";
          this.ResolutionFormLabel.Size = new System.Drawing.Size(16, 15);
          this.ResolutionFormLabel.TabIndex = 1;
          this.ResolutionFormLabel.Text = "0";
          // 
          // panel1
          // 
          this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
          this.panel1.Controls.Add(this.Label3Label);
          this.panel1.Controls.Add(this.Label2Label);
          this.panel1.Controls.Add(this.Label1Label);
          this.panel1.Controls.Add(this.OperatorIDTextBox);
          this.panel1.Controls.Add(this.OperatorTitleTextBox);
          this.panel1.Controls.Add(this.OperatorNameTextBox);
          this.panel1.Location = new System.Drawing.Point(0, 93);
          this.panel1.Name = "panel1";
          this.panel1.Size = new System.Drawing.Size(539, 104);
          this.panel1.TabIndex = 2;
          // 
          // Label3Label
          // 
          this.Label3Label.AutoSize = true;
          this.Label3Label.Location = new System.Drawing.Point(12, 84);
          this.Label3Label.Name = "Label3Label";
          this.Label3Label.Size = new System.Drawing.Size(67, 13);
          this.Label3Label.TabIndex = 5;
          this.Label3Label.Text = "Please enter the customer ID.";
          // 
          // Label2Label
          // 
          this.Label2Label.AutoSize = true;
          this.Label2Label.Location = new System.Drawing.Point(12, 52);
          this.Label2Label.Name = "Label2Label";
          this.Label2Label.Size = new System.Drawing.Size(47, 13);
          this.Label2Label.TabIndex = 4;
          this.Label2Label.Text = "Please enter the customer title.";
          // 
          // Label1Label
          // 
          this.Label1Label.AutoSize = true;
          this.Label1Label.Location = new System.Drawing.Point(12, 20);
          this.Label1Label.Name = "Label1Label";
          this.Label1Label.Size = new System.Drawing.Size(29, 13);
          this.Label1Label.TabIndex = 3;
          this.Label1Label.Text = "Please enter the customer name.";
          // 
          // OperatorIDTextBox
          // 
          this.OperatorIDTextBox.Location = new System.Drawing.Point(138, 71);
          this.OperatorIDTextBox.MaxLength = 60;
          this.OperatorIDTextBox.Multiline = false;
          this.OperatorIDTextBox.Name = "OperatorIDTextBox";
          this.OperatorIDTextBox.Size = new System.Drawing.Size(394, 26);
          this.OperatorIDTextBox.TabIndex = 2;
          this.OperatorIDTextBox.Text = "";
          this.OperatorIDTextBox.TextChanged += new System.EventHandler(this.OperatorIDTextBoxTextChanged);
          // 
          // OperatorTitleTextBox
          // 
          this.OperatorTitleTextBox.Location = new System.Drawing.Point(138, 39);
          this.OperatorTitleTextBox.MaxLength = 60;
          this.OperatorTitleTextBox.Multiline = false;
          this.OperatorTitleTextBox.Name = "OperatorTitleTextBox";
          this.OperatorTitleTextBox.Size = new System.Drawing.Size(394, 26);
          this.OperatorTitleTextBox.TabIndex = 1;
          this.OperatorTitleTextBox.Text = "";
          this.OperatorTitleTextBox.TextChanged += new System.EventHandler(this.OperatorTitleTextBoxTextChanged);
          // 
          // OperatorNameTextBox
          // 
          this.OperatorNameTextBox.Location = new System.Drawing.Point(138, 7);
          this.OperatorNameTextBox.MaxLength = 60;
          this.OperatorNameTextBox.Multiline = false;
          this.OperatorNameTextBox.Name = "OperatorNameTextBox";
          this.OperatorNameTextBox.Size = new System.Drawing.Size(394, 26);
          this.OperatorNameTextBox.TabIndex = 0;
          this.OperatorNameTextBox.Text = "";
          this.OperatorNameTextBox.TextChanged += new System.EventHandler(this.OperatorNameTextBoxTextChanged);
          // 
          // EcertDisclaimerForm
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.AutoSize = true;
          this.BackColor = System.Drawing.Color.White;
          this.ClientSize = new System.Drawing.Size(539, 245);
          this.Controls.Add(this.panel1);
          this.Controls.Add(this.ResolutionFormLabel);
          this.Controls.Add(this.ResolutionFormTextBoxPanel);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "EcertDisclaimerForm";
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          this.Text = "Customer Information";
          this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ResolutionFormClosing);
          this.Load += new System.EventHandler(this.EcertDisclaimerFormLoadActionPerformed);
          this.ResolutionFormTextBoxPanel.ResumeLayout(false);
          this.ResolutionFormTextBoxPanel.PerformLayout();
          this.panel1.ResumeLayout(false);
          this.panel1.PerformLayout();
          this.ResumeLayout(false);
          this.PerformLayout();

        }
		#endregion
	}
}
