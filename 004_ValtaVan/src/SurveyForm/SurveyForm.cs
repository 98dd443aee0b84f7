/*
 * A Windows Forms user control that shows survey records in a grid, with toolbars for saving,
 * importing, exporting, searching and moving between surveys. The constructor builds the designer
 * controls and then runs the translation, menu, thread and please-wait setup calls in a fixed
 * order. It then hosts a reference control and a GPS distance control inside drop-downs on two
 * toolbar buttons. Read, populate and export work each has its own set of fields: a thread, a stop
 * event, a stopped event and a public finished-delegate field. Import paths, the current survey
 * index and the filter strings are shared state held as fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : UserControl
    {
        #region Constants : Fields

        /// <summary>
        /// Label strings for record fields. Several constants in different groups hold the same
        /// text, for example "CD Phase", "FF or CD Arrows", "Locate Frequency" and "Protocol ID",
        /// so the groups differ only by constant name.
        /// </summary>
        private const string fldLOG_RECORD = "Log Record";
        private const string fldLE_SERIAL_NO = "Serial Number";
        private const string fldMAIN_VERSION_NO = "Schema";

        private const string SURVEY_REFERENCE = "Survey Reference";
        private const string DATE_FIELD = "Date";
        private const string TIME_FIELD = "Time";
        private const string UPDATED = "Updated";

        private const string fldMASTER_MODE_STATE = "Master Mode";
        private const string fldPAL_ACTIVE_STATE = "Accessory Enabled";
        private const string fldOPERATING_MODE = "Operating Mode";
        private const string fldLANGUAGE_ID = "Protocol ID";
        private const string fldLOCATE_FREQUENCY = "Locate Frequency";
        private const string fldLOG_ID = "Log ID";
        private const string fldCD_PHASE = "CD Phase";
        private const string fldARROWS = "FF or CD Arrows";
        private const string fldWARNING_MESSAGES = "User Warnings";
        private const string fldSTRIKE_SOUNDING = "Strike Alert Sounding";
        private const string fldDOP_STATE = "DOP Status";
        private const string fldTEMPERATURE = "Temperature";
        private const string fldAUDIO_INDICATION = "Audio Indication";
        private const string fldCD_RESET = "CD Reset";
        private const string fldKEY_STROKE = "Key Stroke";
        private const string fldMENU_ACTIVE_STATE = "Menu Active";
        private const string fldBLUETOOTH_ACTIVE_STATE = "Bluetooth Enabled";
        private const string fldSTEP_ACTIVE_STATE = "SideStep Active";
        private const string fldACTIVE_OPERATOR_MENU_LANGUAGE = "Language";
        private const string fldDEPTH_UPDATE_PERIOD = "Depth Units";
        private const string fldPOWER_SETTING = "Power Setting";
        private const string fldCOMPASS_ACTIVE_STATE = "Compass Enabled";
        private const string fldGPS_DISTANCE_SETTING = "GPS Distance";

        /// <summary>
        /// The constants with the _0 suffix repeat some labels from the group above, such as
        /// fldCD_PHASE_0 and fldCD_PHASE, which are equal strings.
        /// </summary>
        private const string fldDEPTH_0 = "Depth";
        private const string fldSIGNAL_STRENGTH_0 = "Current";
        private const string fldCD_PHASE_0 = "CD Phase";
        private const string fldARROWS_0 = "FF or CD Arrows";
        private const string fldSIGNAL_TYPE_0 = "Signal";
        private const string fldFF_PHASE_0 = "Fault Find Phase";
        private const string fldFF_SIGNAL_0 = "Signal Strength";
        private const string fldGAIN_0 = "Gain";
        private const string fldLOCATE_FREQUENCY_0 = "Locate Frequency";
        private const string fldLANGUAGE_ID_0 = "Protocol ID";
        private const string fldCOMPASS_ANGLE_0 = "Compass Angle";
        private const string fldARROWS_LEFT_RIGHT_0 = "Left/Right Arrows";
        private const string fldANTENNA_MODE_0 = "Antenna Mode";
        private const string fldSTEP_MODE_0 = "Accessory Type";
        private const string fldSONDE_LINE_0 = "Sonde/Line";
        private const string fldBATTERY_0 = "Battery";
        private const string fldVOLUME_0 = "Volume";
        private const string fldOVERLOAD_0 = "Overload Flag";

        private const string fldGPS_MODE = "GPS Mode";

        /// <summary>
        /// GPS labels. fldTIME holds "UTC" rather than "Time", so it is a different string from
        /// TIME_FIELD.
        /// </summary>
        private const string fldDATE = "GPS Date";
        private const string fldTIME = "UTC";
        private const string fldLONGITUDE = "Long Ang (deg)";
        private const string fldLON_DIR = "Long Dir";
        private const string fldFIX_ACQUIRED = "GPS Fix";
        private const string fldSATELLITES_ACQUIRED = "Number of Satellites";
        private const string fldHDOP = "Horizontal Dilution";
        private const string fldALTITUDE = "Altitude";
        private const string fldALTUNITS = "Alt Units";
        private const string fldWGS_ALTITUDE = "Geoid Value (m)";
        private const string fldGEOMAXUNIT = "Geoid Units";
        private const string fldDGPS_TIME = "DGPS Time";
        private const string fldDGPS_STATION = "DGPS ID";
        private const string fldREFERENCE = "Time Reference";

        /// <summary>
        /// field_ALTITUDE holds the same text as fldALTITUDE. A lookup by either constant finds the
        /// same column name.
        /// </summary>
        private const string field_ALTITUDE = "Altitude";
        private const string field_LATITUDE = "Latitude";
        private const string field_LONGITUDE = "Longitude";

        private const string fldPHASE_4HZ = "4 Hz Phase Difference";
        private const string fldCURRENT_4HZ = "PCMx Current 4Hz";
        private const string fldPHASE_8192HZ = "PCMx Phase 4Hz";
        private const string fldFF_SIGNAL = "Fault Find Signal";

        /// <summary>
        /// This is the only public constant here, so other classes can read it as
        /// SurveyForm.EE_ADR_DATAFILEIDX. Because it is const, its value is compiled into those
        /// callers, and changing it means rebuilding them.
        /// </summary>
        public const int EE_ADR_DATAFILEIDX = 512;

        /// <summary>
        /// These are XML namespace URIs for KML 2.2, the KML extension schema and Atom.
        /// KML_NAMESPACE and KML_DEFAULT_NAMESPACE hold the same URI.
        /// </summary>
        private const string KML_NAMESPACE = "http://www.opengis.net/kml/2.2";
        private const string GX_NAMESPACE = "http://www.google.com/kml/ext/2.2";
        private const string KML_DEFAULT_NAMESPACE = "http://www.opengis.net/kml/2.2";
        private const string ATOM_NAMESPACE = "http://www.w3.org/2005/Atom";

        #endregion

        #region Fields

        /// <summary>
        /// The container for designer-created components. Dispose releases it when disposing is
        /// true.
        /// </summary>
        private IContainer components;
        private ToolStrip toolStripMain;
        private ToolStripButton btnSaveSurvey;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton btnExportSurvey;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripDropDownButton btnReferenceSetting;
        private ToolStripDropDownButton btnGPSDistanceSetting;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton btnView;
        private ToolStripMenuItem mnuFieldChooser;
        private ToolStripDropDownButton btnFile;
        private ToolStripMenuItem mnuSaveSurvey;
        private ToolStripMenuItem mnuImportSurvey;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mnuExportSurvey;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnHelp;
        private ToolStrip toolStripSurvey;
        private ToolStripComboBox cmbSurveys;
        private ToolStripButton btnRefresh;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripLabel lblSurvey;
        private ToolStripButton btnPrevious;
        private ToolStripButton btnNext;
        private DataGridView dgSurveyData;
        private StatusStrip statusStrip;
        private ToolStripComboBox cmbSearchField;
        private ToolStripTextBox txtSearch;
        private ToolStripButton btnFind;
        private ToolStripButton btnClear;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem mnuItem1;
        private ToolStripMenuItem mnuItem2;
        private ToolStripMenuItem mnuItem3;
        private ToolStripMenuItem mnuItem4;

        /// <summary>
        /// The constructor resets these import paths to empty strings, but only if every earlier
        /// step in it succeeds.
        /// </summary>
        private string m_ImportSurveyReferenceLog;
        private string m_ImportSurveyKMLFile;

        /// <summary>
        /// The read worker's fields: the thread, an event to ask it to stop, an event it signals
        /// once stopped, and a public delegate field for its finished callback.
        /// </summary>
        private Thread m_ReadSurveyThread;
        private ManualResetEvent m_ReadSurveyStopEvent;
        private ManualResetEvent m_ReadSurveyStoppedEvent;
        public SurveyForm.ReadSurveyThreadFinished mReadSurveyThreadFinished;
        private PleaseWaitForm.PleaseWaitForm m_ReadPleaseWaitForm;

        /// <summary>
        /// m_SurveyIndex and m_IsSurveyLoaded start at their defaults, 0 and false, because the
        /// constructor never sets them.
        /// </summary>
        private string m_SurveyMasterFile;
        private string m_ImportSurveyLog;
        private int m_SurveyIndex;
        private bool m_IsSurveyLoaded;

        /// <summary>
        /// The constructor creates the field chooser once and wires its field event to
        /// UpdateDataGridColumns, so choices made in it reach this control's grid.
        /// </summary>
        private FieldChooserForm.FieldChooserForm m_FieldForm;
        private ReferenceControl.ReferenceControl m_ReferenceControl;
        private ToolStripControlHost m_ReferenceControlHost;
        private ToolStripDropDown m_ReferenceDropDown;
        private GPSDistanceControl.GPSDistanceControl m_DistanceControl;
        private ToolStripControlHost m_DistanceControlHost;
        private ToolStripDropDown m_DistanceDropDown;

        /// <summary>
        /// The populate worker uses the same thread, stop-event and stopped-event pattern as the
        /// read worker. Three please-wait forms are kept, one each for read, populate and export.
        /// </summary>
        private Thread m_PopulateSurveyThread;
        private ManualResetEvent m_PopulateSurveyStopEvent;
        private ManualResetEvent m_PopulateSurveyStoppedEvent;
        public SurveyForm.PopulateSurveyThreadFinished mPopulateSurveyThreadFinished;
        private PleaseWaitForm.PleaseWaitForm m_PopulatePleaseWaitForm;
        private PleaseWaitForm.PleaseWaitForm m_ExportPleaseWaitForm;

        private Thread m_ExportSurveyThread;
        private ManualResetEvent m_ExportSurveyStopEvent;
        private ManualResetEvent m_ExportSurveyStoppedEvent;
        public SurveyForm.ExportSurveyThreadFinished mExportSurveyThreadFinished;

        /// <summary>
        /// These are set to empty at declaration, so they are non-null even if the constructor
        /// throws partway.
        /// </summary>
        private string mszSurveyFilter = string.Empty;
        private string mFilterText = string.Empty;
        private string mFilterColumn = string.Empty;
        private string mAutoExportFile = string.Empty;
        private int mnHorizontalScrollingOffset;
        private bool mbRowStateChanged;

        #endregion

        #region Properties

        #endregion Properties

        #region Methods : Implementation
        /// <summary>
        /// Builds the control and wires the hosted drop-down controls. Every step shares one try
        /// block.
        /// </summary>
        public SurveyForm()
        {
            // If any step throws, the remaining steps are skipped and the exception is logged
            // instead of propagating, so the caller still receives an instance that may be only
            // partly set up.
            try
            {
                // This must run first, because every later line dereferences designer fields such
                // as btnSaveSurvey and dgSurveyData, which are null until it runs.
                InitializeComponent();
                SetControlTranslations();
                SetToolTipTranslations();                
                ResetMenus();                                
                InitReadThread();
                InintPopulateThread();
                CreatePleaseWaitForm();
                // Save and export are reachable from both a toolbar button and a File menu item,
                // so both are disabled to keep the two entry points consistent.
                btnSaveSurvey.Enabled = false;
                btnExportSurvey.Enabled = false;
                mnuSaveSurvey.Enabled = false;
                mnuExportSurvey.Enabled = false;
                m_FieldForm = new FieldChooserForm.FieldChooserForm();
            m_FieldForm.SetFieldEvent(new Event.FieldEventHandler(UpdateDataGridColumns));

            // ToolStripControlHost wraps an ordinary Control so it can be an item of a
            // ToolStripDropDown. Assigning the drop-down to btnReferenceSetting makes that button
            // open the reference control.
            m_ReferenceControl = new ReferenceControl.ReferenceControl();
            m_ReferenceControlHost = new ToolStripControlHost(m_ReferenceControl);
            m_ReferenceDropDown = new ToolStripDropDown();
            // The reference control's events are routed to OnReferenceEvent on this form.
            m_ReferenceControl.SetReferenceEvent(new Event.ReferenceEventHandler(OnReferenceEvent));
            m_ReferenceDropDown.BackColor = Color.AliceBlue;
            m_ReferenceDropDown.Items.Add(m_ReferenceControlHost);
            btnReferenceSetting.DropDown = m_ReferenceDropDown;

            // The distance control follows the same hosting pattern, but its event wiring and
            // drop-down setup come after the grid header styling below.
            m_DistanceControl = new GPSDistanceControl.GPSDistanceControl();
            m_DistanceControlHost = new ToolStripControlHost(m_DistanceControl);
            m_DistanceDropDown = new ToolStripDropDown();

            // Centers the grid's top-left header cell and gives it a regular-style font built from
            // the grid's own font.
            dgSurveyData.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgSurveyData.TopLeftHeaderCell.Style.Font = new Font(dgSurveyData.Font, FontStyle.Regular);

            // The GPS distance control's events are routed to OnGpsDistanceEvent, and its
            // drop-down is attached to btnGPSDistanceSetting.
            m_DistanceControl.SetGpsDistanceEvent(new Event.GpsDistanceEventHandler(OnGpsDistanceEvent));
            m_DistanceDropDown.BackColor = Color.AliceBlue;
            m_DistanceDropDown.Items.Add(m_DistanceControlHost);
            btnGPSDistanceSetting.DropDown = m_DistanceDropDown;

            // If an earlier step threw, these assignments never run and the four paths stay null
            // rather than empty.
            m_ImportSurveyReferenceLog = string.Empty;
            m_ImportSurveyKMLFile = string.Empty;
            m_ImportSurveyLog = string.Empty;
            m_SurveyMasterFile = string.Empty;
            }
            catch (Exception ex)
            {
                // The method tag passed with the exception identifies where it was caught in the
                // log.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SurveyForm::SurveyForm", ex);
            }
        }

        /// <summary>
        /// Standard dispose pattern. Managed components are released only when disposing is true,
        /// meaning the call came from Dispose() rather than a finalizer, while base.Dispose runs in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is assigned by the designer code, so it is checked for null before it
                // is disposed.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
