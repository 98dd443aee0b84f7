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
using CALVERENCommon.Utilities;
using CALVERENCommon.ExceptionLog;

using LanmeTix.DataFilterForm;
using LanmeTix.Event;
using LanmeTix.FieldChooserForm;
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
        private ToolStrip tsSpreadSheet;
        private ToolStripButton tbTools;
        private DataGridView dgvDataSpreadSheet;
        private StatusStrip tSpSelectRows;
        private ToolStripButton tbFilter;
        private OpenFileDialog ofdPCMFileInput;
        private SaveFileDialog sfdPCMFileOutput;
        private ToolStripDropDownButton tbUnits;
        private ToolStripMenuItem tbSI;
        private ToolStripMenuItem tbCGS;
        private ToolStripDropDownButton referenceButton;
        private ToolStripMenuItem tbAllBlocksOption;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tbInfo;
        private ToolStripButton tbHelp;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripComboBox cbFilterOn;
        private ToolStripTextBox tbFilterValue;
        private ToolStripButton btResetFilter;
        private ToolStripButton btClearFilter;
        private ToolStripButton tsbFMC;
        private ToolStripButton tsbPlot;
        private System.Windows.Forms.ToolTip tTipToUseTools;
        private System.Windows.Forms.ToolTip tTipManual;
        private System.Windows.Forms.ToolTip tTipFilter;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tbFMC;
        private ToolStripButton tbPlot;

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
        private ValtaVan.PleaseWaitForm.PleaseWaitForm mPleaseWaitForm;
        private ValtaVan.ReferenceControl.ReferenceControl referenceControl;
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
				InitializeViewerComponent();

                // ManualResetEvent(false) starts reset, so a wait on any of these signals blocks
                // until something calls Set.
                mPopulateThreadSignal = new ManualResetEvent(false);
                mPopulateCancelSignal = new ManualResetEvent(false);
                mPopulateThreadFinished = new PopulateThreadFinished(CALVERENPopulateCompleted);

                mReferenceGenerateSignal = new ManualResetEvent(false);
                mReferenceGenerateCancelSignal = new ManualResetEvent(false);
                mReferenceThreadFinished = new ReferenceThreadFinished(UpdateGridWithReferenceData);

                mExportThreadSignal = new ManualResetEvent(false);
                mExportCancelSignal = new ManualResetEvent(false);
                mExportThreadFinished = new FilterThreadFinished(ExportCompleted);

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

                mPleaseWaitForm = new ValtaVan.PleaseWaitForm.PleaseWaitForm();

				mAssemblyChecksum = string.Empty;
                mDataFileName = string.Empty;
				mLogFilePath = string.Empty;
				mLogMessageText = string.Empty;

                // The reference control is wrapped in a ToolStripControlHost, the host is added to
                // a new ToolStripDropDown, and that drop-down becomes referenceButton's menu, so
                // pressing the button pops the control up under it; the host must exist before it
                // can be added to the drop-down.
                referenceControl = new ValtaVan.ReferenceControl.ReferenceControl();
                referenceControlHost = new ToolStripControlHost(referenceControl);
                toolStripDropDown1 = new ToolStripDropDown();
                referenceControl.SetReferenceEvent(new ValtaVan.Event.ReferenceEventHandler(mReferenceDropDownButton_DropDownReferenceSelectedEvent));
                toolStripDropDown1.Items.Add(referenceControlHost);
                referenceButton.DropDown = toolStripDropDown1;

				// For example, with bIsPcmXMode false both manager buttons are hidden and
				// disabled; with true they are shown and enabled.
				tsbFMC.Visible = bIsPcmXMode;
				tsbFMC.Enabled = bIsPcmXMode;
				tsbPlot.Visible = bIsPcmXMode;
				tsbPlot.Enabled = bIsPcmXMode;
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
