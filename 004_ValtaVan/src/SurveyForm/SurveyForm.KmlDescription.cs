/*
 * Builds the description text for one survey row in a KML export from registry settings and the
 * row's cells. The tag-format setting picks HTML tables or plain text. Three RGB triples become
 * hex colours, and one boolean per field decides which values are listed. The output is a title
 * block, the optional comment and a time-status line. Then, if any field is enabled, a "Locate
 * Data" section follows with one entry per enabled field in a fixed order. The small helpers each
 * return an HTML or plain fragment, or an empty string after logging an exception.
 */
using CALVERENCommon;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;
using ValtaVan.SurveyForm;
using System;
using System.Windows.Forms;
using System.Management;
using System.Media;
using System.Timers;

namespace ValtaVan.SurveyForm
{
	public partial class SurveyForm : System.Windows.Forms.UserControl
	{
		void CreateKmLfromSurveyMasterDatabaseTable(DataGridViewRow pDataGridViewRow, string sSurveySerialNumber, ref string sKmlOutput)
		{
			try
			{
				String strValue = String.Empty;
				String strColourStatus = String.Empty;
				String strColourResult = String.Empty;
				String strColourDetail = String.Empty;
				int iRedTag = 0;
				int iGreenTag = 0;
				int iBlueTag = 0;

				// Only the exact, case-sensitive value "EXTERNAL" selects HTML output. Any other
				// value, including empty, gives plain text.
				bool bRegistryRead = CALVERENRegistry.Instance.GetKmlTagFormat(ref strValue);
				bool bProgramMode = String.Compare(strValue, "EXTERNAL") == 0;

				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagHeaderColourRed(ref strColourStatus);				
				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagHeaderColourGreen(ref strColourResult);				
				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagHeaderColourBlue(ref strColourDetail);

				// Convert.ToInt32 turns a null string into 0 and throws on non-numeric text, which
				// ends the export of this row. Each component needs to be in the range 0 to 255 to
				// give exactly two hex digits.
				iRedTag = Convert.ToInt32(strColourStatus);
				iGreenTag = Convert.ToInt32(strColourResult);
				iBlueTag = Convert.ToInt32(strColourDetail);

				// Each channel becomes two lowercase hex digits, so 255, 128, 0 gives "ff8000" for
				// use after "#" in a style.
				String sColourHeaders = iRedTag.ToString("x2") + iGreenTag.ToString("x2") + iBlueTag.ToString("x2");

				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagLocateDataColourRed(ref strColourStatus);				
				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagLocateDataColourGreen(ref strColourResult);				
				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagLocateDataColourBlue(ref strColourDetail);

				iRedTag = Convert.ToInt32(strColourStatus);
				iGreenTag = Convert.ToInt32(strColourResult);
				iBlueTag = Convert.ToInt32(strColourDetail);

				// This colour is used for the "Locate Data" title and for every data row
				// background.
				String sDataHeaders = iRedTag.ToString("x2") + iGreenTag.ToString("x2") + iBlueTag.ToString("x2");

				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagMarkerDataColourRed(ref strColourStatus);				
				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagMarkerDataColourGreen(ref strColourResult);				
				bRegistryRead = CALVERENRegistry.Instance.GetKmlTagMarkerDataColourBlue(ref strColourDetail);

				iRedTag = Convert.ToInt32(strColourStatus);
				iGreenTag = Convert.ToInt32(strColourResult);
				iBlueTag = Convert.ToInt32(strColourDetail);

				String sValueDataHeaders = iRedTag.ToString("x2") + iGreenTag.ToString("x2") + iBlueTag.ToString("x2");
				
				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyMasterMode(ref strValue);
				// Convert.ToBoolean accepts "True" or "False" in any case and turns a null string
				// into false. Any other text throws, and the export of this row stops.
				bool bMasterMode = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyAccessoryEnabled(ref strValue);
				bool bAccessoryEnabled = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyFFArrow(ref strValue);
				bool bFFArrow = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyUserWarnings(ref strValue);
				bool bUserWarning = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyBattery(ref strValue);
				bool bBattery = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyStrikeAlertSounding(ref strValue);
				bool bSoundingStrikeAlert = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyAccessoryType(ref strValue);
				bool bAccessoryType = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyTemperature(ref strValue);
				bool bTemperature = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyLeftRightArrows(ref strValue);
				bool bLeftRightArrows = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyDOPStatus(ref strValue);
				bool bDOPStatus = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyProtocolID(ref strValue);
				// The protocol-ID setting drives this flag, and its value is listed under the
				// label "Locator Mode".
				bool bLocatorFreq = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveySignalStrength(ref strValue);
				bool bSignal = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyDepth(ref strValue);
				bool bDepth = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyCurrent(ref strValue);
				bool bCurrent = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportDataLogUserWarning(ref strValue);
				bool bUserWarningLog = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportDataLogStrikeAlertSounding(ref strValue);
				bool bStrikeAlertSoundingLog = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyCdPhase(ref strValue);
				bool bCDPhase = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyFaultFindSignal(ref strValue);
				bool bFFSignal = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyFaultFindPhase(ref strValue);
				bool bFFPhase = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyGain(ref strValue);
				bool bMarkerGain = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyGpsMode(ref strValue);
				bool bSmartSense = Convert.ToBoolean(strValue);

				bRegistryRead = CALVERENRegistry.Instance.GetKmlExportSurveyStrikeAlert(ref strValue);
				bool bStrikeAlert = Convert.ToBoolean(strValue);                

				// The unit text is appended directly after the depth value.
				DepthFormat eDepthFormat = CALVERENRegistry.Instance.GetDepthFormat();
				String sDepthUnit = Depth.GetUnits(eDepthFormat);
                
				// This assignment replaces whatever the caller passed in. An exception before this
				// point leaves sKmlOutput unchanged.
				sKmlOutput = start_k_m_l_file(bProgramMode, sColourHeaders, sSurveySerialNumber); 

				// The comment line is added only when the comment cell text is non-empty.
				if (!String.IsNullOrEmpty(pDataGridViewRow.Cells[SurveyHeaderCommentDGVC.DGVC_NAME].Value.ToString()))
				{					
					sKmlOutput = sKmlOutput + pDataGridViewRow.Cells[SurveyHeaderCommentDGVC.DGVC_NAME].Value.ToString() + Environment.NewLine;
				}
				
				// Produces "marker time - status". The status value is concatenated as an object,
				// so a null status becomes empty text.
				String strStatus = pDataGridViewRow.Cells[SurveyHeaderMarkerTimeDGVC.DGVC_NAME].Value.ToString() + " - " + pDataGridViewRow.Cells[SurveyHeaderStatusDGVC.DGVC_NAME].Value + Environment.NewLine;

				sKmlOutput = sKmlOutput + Environment.NewLine;
				sKmlOutput = sKmlOutput + strStatus;				

				// If no flag is set, the output ends after the status line and no table is opened,
				// so no closing tag is needed.
				if (bUserWarning || bBattery || bSoundingStrikeAlert || bAccessoryType || bTemperature || bLeftRightArrows || bFFArrow|| bAccessoryEnabled || bMasterMode || bDOPStatus||bDepth||bFFSignal||bCurrent||bCDPhase||bSignal||bMarkerGain || bSmartSense || bLocatorFreq || bFFPhase || bUserWarningLog || bStrikeAlertSoundingLog)
				{
					sKmlOutput = sKmlOutput + Environment.NewLine;
					sKmlOutput = sKmlOutput + start_k_m_l_file(bProgramMode, sDataHeaders, "Locate Data");
					sKmlOutput = sKmlOutput + Environment.NewLine;

					// Opens the table that end_row closes. In plain mode both fragments are empty.
					sKmlOutput = sKmlOutput + column_headers(bProgramMode);

					if (bMasterMode)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderMasterModeDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderMasterModeDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bAccessoryEnabled)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderAccessoryDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderAccessoryDGVC.DGVC_NAME].Value.ToString(), "" );
					}	

					if (bFFArrow)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderFFArrowDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderFFArrowDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bUserWarning)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderUserWarningDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderUserWarningDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bBattery)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderBatteryDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderBatteryDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bSoundingStrikeAlert)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderStrikeAlertSoundingDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderStrikeAlertSoundingDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bAccessoryType)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderAccessoryTypeDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderAccessoryTypeDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bTemperature)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderTemperatureDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderTemperatureDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bLeftRightArrows)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderLeftRightArrowsDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderLeftRightArrowsDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bLocatorFreq)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, "Locator Mode", pDataGridViewRow.Cells[SurveyHeaderProtocolIDDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bDOPStatus)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderDopDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderDopDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					// Units follow the value with no space, e.g. a signal of "80" with "%" becomes
					// "80%".
					if (bDepth)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderDepthDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderDepthDGVC.DGVC_NAME].Value.ToString(), sDepthUnit );
					}

					if (bFFSignal)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderFFSignalDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderFFSignalDGVC.DGVC_NAME].Value.ToString(), "%" );
					}

					if (bFFPhase)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderFFPhaseDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderFFPhaseDGVC.DGVC_NAME].Value.ToString(), "\u00b0" );
					}

					if (bCurrent)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderCurrentDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderCurrentDGVC.DGVC_NAME].Value.ToString(), "mA" );
					}

					// The user-warning and strike-alert-sounding columns are listed a second time
					// when both their survey flag and their data-log flag are set.
					if (bUserWarningLog)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderUserWarningDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderUserWarningDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bStrikeAlertSoundingLog)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderStrikeAlertSoundingDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderStrikeAlertSoundingDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					if (bCDPhase)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderCdPhaseDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderCdPhaseDGVC.DGVC_NAME].Value.ToString(), "\u00b0" );
					}

					if (bSignal)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, "Signal Strength", pDataGridViewRow.Cells[SurveyHeaderSignalStrengthDGVC.DGVC_NAME].Value.ToString(), "%" );
					}

					if (bMarkerGain)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderMarkerGainDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderMarkerGainDGVC.DGVC_NAME].Value.ToString(), "db" );
					}

					if (bSmartSense)
					{
						sKmlOutput = sKmlOutput + kml_data_header( bProgramMode,sDataHeaders, SurveyHeaderSmartsenseDGVC.DGVC_NAME, pDataGridViewRow.Cells[SurveyHeaderSmartsenseDGVC.DGVC_NAME].Value.ToString(), "" );
					}

					sKmlOutput = sKmlOutput + end_row(bProgramMode);     
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("CreateKml", ex);
			}
		}

		/// <summary>
		/// In HTML mode this is a full-width single-cell table with the given background colour and
		/// bold text. In plain mode it is the text followed by a newline.
		/// </summary>
		String start_k_m_l_file(bool bProgramMode, String sColourHeaders, String sText)
		{
			try
			{
				String strKml = String.Empty;

				if (bProgramMode)
				{
					strKml = "<table id='Table3' style='BACKGROUND-COLOR: #" + sColourHeaders + "' width='100%'><tr><td><strong>" + sText + "</strong></td></tr></table>" + Environment.NewLine;
				}
				else
				{
					strKml = sText + Environment.NewLine;
				}

				return strKml;

			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("start_k_m_l_file", ex);

				return String.Empty;
			}
		}

		/// <summary>
		/// Returns the opening table tag in HTML mode and an empty string in plain mode.
		/// </summary>
		String column_headers(bool bProgramMode)
		{
			try
			{
				String strOutput = String.Empty;

				if (bProgramMode)
				{
					strOutput = "<table width='100%'>" + Environment.NewLine;
				}

				return strOutput;
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("column_headers", ex);

				return String.Empty;
			}
		}

		/// <summary>
		/// In HTML mode this returns one table row: a bold label cell 7% wide and a cell holding
		/// the value directly followed by its units. In plain mode it returns "label: valueunits",
		/// e.g. "Signal Strength: 80%".
		/// </summary>
		String kml_data_header(bool bProgramMode, String colourHeaders, String strColummRow, String strData, String strUnits)
		{
			try
			{
				String strOutput = String.Empty;

				if (bProgramMode)
				{
					strOutput = strOutput + "<tr style='BACKGROUND-COLOR: #" + colourHeaders + "'> ";
					strOutput = strOutput + "<td width='7%'> <strong>" + strColummRow + "</strong> </td>";
					strOutput = strOutput + "<td>" + strData + strUnits + "</td>";
					strOutput = strOutput + "</tr>" + Environment.NewLine;
				}
				else
				{
					strOutput = strOutput + strColummRow + ": " + strData + strUnits + Environment.NewLine;
				}

				return strOutput;
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("kml_data_header", ex);

				return String.Empty;
			}
		}

		/// <summary>
		/// Closes the table opened by column_headers in HTML mode. In plain mode it returns an
		/// empty string.
		/// </summary>
		String end_row(bool bProgramMode)
		{
			try
			{
				String strOutput = String.Empty;

				if (bProgramMode)
				{
					strOutput = strOutput + "</table>" + Environment.NewLine;
				}

				return strOutput;
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("end_row", ex);

				return String.Empty;
			}
		}
	}
}
