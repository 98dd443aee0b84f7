/*
 * Defines the main data window's fields and its construction and disposal: the constructor builds
 * the designer controls and then wires the helper forms, the popup reference control and the
 * background-job signals to this form's handlers. Each background job (populate, reference
 * generation, export, log analysis) gets its own thread field, a start and a cancel
 * ManualResetEvent, and, for all but log analysis, a completion delegate bound to a method of this
 * form. The mode flag passed to the constructor decides whether the object and BIT-results manager
 * buttons show. Any failure during construction is logged instead of thrown, so the form can exist
 * only partly wired.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Forms;

using SciChart.Charting.Model.DataSeries;

using CALVERENCommon;
using CALVERENCommon.Model.Data;
using CALVERENCommon.Utilities;
using CALVERENCommon.ExceptionLog;

using LanmeTix.DataFilterForm;
using LanmeTix.Event;
using LanmeTix.AboutForm;
using LanmeTix.FieldChooserForm;
using LanmeTix.HelpForm;
using LanmeTix.OptionsForm;
using ValtaVan.PleaseWaitForm;

namespace LanmeTix
{
	public partial class CALVERENDataForm : Form
	{
        /// <summary>
        /// XML namespace URIs for KML and Atom documents; the first and third constants hold the
        /// same string.
        /// </summary>
        private const String KML_NAMESPACE_22 = "http://www.opengis.net/kml/2.2";
        private const String KML_NAMESPACE_GOOGLE_22 = "http://www.google.com/kml/ext/2.2";
        private const String KML_NAMESPACE_OPENGIS = "http://www.opengis.net/kml/2.2";
        private const String ATOM_NAMESPACE = "http://www.w3.org/2005/Atom";

        private System.ComponentModel.IContainer components;
        private System.Windows.Controls.Button wpfButton;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private DataGridView dataGridView1;
        private StatusStrip statusStrip1;
        private ToolStripButton toolStripButton2;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripDropDownButton referenceButton;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripComboBox toolStripComboBox1;
        private ToolStripTextBox toolStripTextBox1;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStripButton objectManagerButton;
        private ToolStripButton bitResultsManagerButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.ToolTip toolTip3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton7;
        private ToolStripButton toolStripButton8;

        /// <summary>
        /// Set from the constructor argument before the try block, so it keeps the requested mode
        /// even when the rest of construction fails.
        /// </summary>
        private bool m_bDisplayFlag;
        private bool m_bPcmXModeRequested;
        public XyDataSeries<double, double> dataSeriesCurrent;
        public XyDataSeries<double, double> dataSeriesVoltage;
        /// <summary>
        /// Assigned the same value as m_bPcmXModeRequested, but only once execution is inside the
        /// try block.
        /// </summary>
        private bool m_bIsPcmXMode;
        private string mLogFilePath;
        private string mLogMessageText;
        private int mCounter;
        private bool m_bStateFlag;

        private FieldChooserForm.FieldChooserForm mFieldChooserForm;
        private DataFilterForm.DataFilterForm mDataFilterForm;
        private OptionsForm.OptionsForm mOptionsForm;
        private PleaseWaitForm.PleaseWaitForm mPleaseWaitForm;
        private ReferenceControl.ReferenceControl referenceControl;
        private ToolStripControlHost referenceControlHost;
        private ToolStripDropDown toolStripDropDown1;
        private string mDataFileName;

        /// <summary>
        /// Each job below uses the same pattern: a Thread, a start signal, a cancel signal and a
        /// completion delegate; all ManualResetEvents are created unsignaled in the constructor.
        /// </summary>
        private Thread mExportThread;
        private ManualResetEvent mExportThreadSignal;
        private ManualResetEvent mExportCancelSignal;
        public FilterThreadFinished mExportThreadFinished;

        private Thread mPopulateThread;
        private ManualResetEvent mPopulateThreadSignal;
        private ManualResetEvent mPopulateCancelSignal;
        public PopulateThreadFinished mPopulateThreadFinished;

        private Thread mReferenceThread;
        private ManualResetEvent mReferenceGenerateSignal;
        private ManualResetEvent mReferenceGenerateCancelSignal;
        public ReferenceThreadFinished mReferenceThreadFinished;

        /// <summary>
        /// Unlike the other jobs, log analysis has no completion delegate field.
        /// </summary>
        private Thread mLoggAnalysisThread;
        private ManualResetEvent mLoggAnalysisThreadSignal;
        private ManualResetEvent mLoggAnalysisCancelSignal;

        private string mAssemblyChecksum;
        private bool m_bSciChartLicenseApplied;

        /// <summary>
        /// Fifty-three text fields, each initialized at declaration, so they already hold values
        /// before the constructor body runs.
        /// </summary>
        private string mText01 = "";
        private string mText02 = "";
        private string mText03 = "";
        private string mText04 = "";
        private string mText05 = "";
        private string mText06 = "";
        private string mText07 = "";
        private string mText08 = "";
        private string mText09 = "";
        private string mText10 = "";
        private string mText11 = "";
        private string mText12 = "";
        private string mText13 = "";
        private string mText14 = "";
        private string mText15 = "";
        private string mText16 = "";
        private string mText17 = "";
        private string mText18 = "";
        private string mText19 = "";
        private string mText20 = "";
        private string mText21 = "";
        private string mText22 = "";
        private string mText23 = "";
        private string mText24 = "";
        private string mText25 = "";
        private string mText26 = "";
        private string mText27 = "";
        private string mText28 = "";
        private string mText29 = "";
        private string mText30 = "";
        private string mText31 = "";
        private string mText32 = "";
        private string mText33 = "";
        private string mText34 = "";
        private string mText35 = "";
        private string mText36 = "";
        private string mText37 = "";
        private string mText38 = "";
        private string mText39 = "";
        private string mText40 = "";
        private string mText41 = "";
        private string mText42 = "";
        private string mText43 = "";
        private string mText44 = "";
        private string mText45 = "";
        private string mText46 = "";
        private string mText47 = "";
        private string mText48 = "";
        private string mText49 = "";
        private string mText50 = "";
        private string mText51 = "";
        private string mText52 = "";
        private string mText53 = "";

		public CALVERENDataForm( bool bIsPcmXMode )
		{
            m_bPcmXModeRequested = bIsPcmXMode;

			try
			{
				// Both mode flags end up equal when construction gets this far.
				m_bIsPcmXMode = bIsPcmXMode;
                m_bSciChartLicenseApplied = false;

				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

                // ManualResetEvent(false) starts reset, so a wait on any of these signals blocks
                // until something calls Set.
                mPopulateThreadSignal = new ManualResetEvent(false);
                mPopulateCancelSignal = new ManualResetEvent(false);
                mPopulateThreadFinished = new PopulateThreadFinished(CALVERENDataForm_PopulateThreadFinished);

                mReferenceGenerateSignal = new ManualResetEvent(false);
                mReferenceGenerateCancelSignal = new ManualResetEvent(false);
                mReferenceThreadFinished = new ReferenceThreadFinished(CALVERENDataForm_ReferenceThreadFinished);

                mExportThreadSignal = new ManualResetEvent(false);
                mExportCancelSignal = new ManualResetEvent(false);
                mExportThreadFinished = new FilterThreadFinished(CALVERENDataForm_ExportThreadFinished);

                mLoggAnalysisThreadSignal = new ManualResetEvent(false);
                mLoggAnalysisCancelSignal = new ManualResetEvent(false);

				// All three helper forms report through the single FormManager_EventHandler, so
				// that handler must tell field, filter and display events apart.
				mFieldChooserForm = new FieldChooserForm.FieldChooserForm();
				mFieldChooserForm.SetFieldEvent( new FieldEventHandler( FormManager_EventHandler ) );

				mDataFilterForm = new DataFilterForm.DataFilterForm();
				mDataFilterForm.SetFilterEvent( new FilterEventHandler( FormManager_EventHandler ) );

				mOptionsForm = new OptionsForm.OptionsForm();
				mOptionsForm.SetDisplayEvent( new DisplayEventHandler( FormManager_EventHandler ) );

                mPleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();

				mAssemblyChecksum = string.Empty;
                mDataFileName = string.Empty;
				mLogFilePath = string.Empty;
				mLogMessageText = string.Empty;

                // The reference control is wrapped in a ToolStripControlHost, the host is added to
                // a new ToolStripDropDown, and that drop-down becomes referenceButton's menu, so
                // pressing the button pops the control up under it; the host must exist before it
                // can be added to the drop-down.
                referenceControl = new ReferenceControl.ReferenceControl();
                referenceControlHost = new ToolStripControlHost(referenceControl);
                toolStripDropDown1 = new ToolStripDropDown();
                referenceControl.SetReferenceEvent(new ReferenceEventHandler(ReferenceControl_EventHandler));
                toolStripDropDown1.Items.Add(referenceControlHost);
                referenceButton.DropDown = toolStripDropDown1;

				// For example, with bIsPcmXMode false both manager buttons are hidden and
				// disabled; with true they are shown and enabled.
				objectManagerButton.Visible = bIsPcmXMode;
				objectManagerButton.Enabled = bIsPcmXMode;
				bitResultsManagerButton.Visible = bIsPcmXMode;
				bitResultsManagerButton.Enabled = bIsPcmXMode;
			}
			catch( Exception exception )
			{
                // The message text comes from StringUtil by key; the exception is recorded and
                // swallowed, so the caller still receives a form whose fields after the failing
                // step stay null or default.
                ExceptionLog.Instance.Write(StringUtil.RetrieveString(StringUtil.StringKey.STRING_DATAFORM_ERROR_MESSAGE_INITIALIZECOMPONENT), exception);
			}
		}

		protected override void Dispose( bool disposing )
		{
			// Only when called with disposing true is the designer component container released; a
			// call with false goes straight to the base class.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
