/*
 * Writes the selected, visible rows of the survey grid to a KML file for Google Earth. Registry
 * settings are read at the start and control the icon and label scales and colours, the optional
 * route line, the label format and the export filters. The document declares a normal style and a
 * highlight style, joins them in the stoneMap style map, and then writes one Placemark per
 * exported row inside a Folder. Each Placemark gets a description from
 * CreateKmLfromSurveyMasterDatabaseTable and named values written through WriteKmlData.
 * Coordinates of exported rows are also collected in grid order so that one route LineString can
 * follow them. Any exception is logged, and the writer is closed in the finally block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using System.Text;


using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.ExceptionLog;

using ValtaVan;
using CustomFrequenciesControl;
using SyteVik;

namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : UserControl
    {
        /*****************************************************************************
         * Name:    SurveyForm::ExportKMLSurveyFile
         * Inputs:  string szFile - file to write to.
         * Description: This will output the file comaptible with GoogleEarth to see the survey results.
         ********************************************/
        public void ExportKMLSurveyFile(string szFile)
        {
            // Declared outside the try so that the finally block can close whatever file was
            // opened, even when a later step throws.
            XmlTextWriter xml = null;
            try
            {
                // Creates or overwrites the file at szFile as UTF-8. If the path cannot be opened,
                // the exception goes to the catch below and nothing is written.
                xml = new XmlTextWriter(szFile, System.Text.Encoding.UTF8);
                string transCaller = string.Empty;
                // TransmitterCallerFilter is read through Invoke so the control property is read
                // on its UI thread. Invoke blocks until the delegate has run, so transCaller is
                // set before it is used in the loop.
                Invoke(new MethodInvoker(delegate()
                {
                    transCaller = TransmitterCallerFilter;
                }));

                // Get the icon scale settings and multiply up.
                float fIconScale = 0.0f;
                string strIconScale = string.Empty;
                CALVERENRegistry.Instance.GetKmlIconScale(ref strIconScale);
                // The registry holds the scale as a whole number of tenths, so a stored "12"
                // becomes 1.2. Text that is not an integer makes Convert.ToInt32 throw, and the
                // export stops in the catch.
                fIconScale = (float)Convert.ToInt32(strIconScale) / 10.0f;

                // Get Colour of the icons normal state
                string colourRed = string.Empty;
                string colourGreen = string.Empty;
                string colourBlue = string.Empty;
                int red = 0, green = 0, blue = 0;

                CALVERENRegistry.Instance.GetKmlIconColourNormalRed(ref colourRed);
                red = (Int32)Convert.ToInt32(colourRed);
                CALVERENRegistry.Instance.GetKmlIconColourNormalGreen(ref colourGreen);
                green = (Int32)Convert.ToInt32(colourGreen);
                CALVERENRegistry.Instance.GetKmlIconColourNormalBlue(ref colourBlue);
                blue = (Int32)Convert.ToInt32(colourBlue);
                // KML colours are hex in aabbggrr order, so the channels are written blue, green,
                // red after a fixed "bb" alpha byte. For example, red 255, green 128 and blue 0
                // gives "bb0080FF". X2 gives each 0 to 255 channel exactly two hex digits.
                string fStyleIconColourNormal = "bb" + blue.ToString("X2") + green.ToString("X2") + red.ToString("X2");

                // Get the colour of the icons highlighted state.
                CALVERENRegistry.Instance.GetKmlIconColourHighlightRed(ref colourRed);
                red = (Int32)Convert.ToInt32(colourRed);
                CALVERENRegistry.Instance.GetKmlIconColourHighlightGreen(ref colourGreen);
                green = (Int32)Convert.ToInt32(colourGreen);
                CALVERENRegistry.Instance.GetKmlIconColourHighlightBlue(ref colourBlue);
                blue = (Int32)Convert.ToInt32(colourBlue);
                // Uses the same aabbggrr layout for the highlight icon colour. colourRed,
                // colourGreen and colourBlue are reused as ref buffers, so each getter overwrites
                // the earlier text.
                string fStyleIconColourHighlight = "bb" + blue.ToString("X2") + green.ToString("X2") + red.ToString("X2");

                // Get the label scale settings and multiply up
                float fLabelScale = 0.0f;
                string strLabelScale = string.Empty;
                CALVERENRegistry.Instance.GetKmlLabelScale(ref strLabelScale);
                fLabelScale = (float)Convert.ToInt32(strLabelScale) / 10.0f;

                // Get the opacity of the labels.
                string labelOpacity = string.Empty;
                int iLabelOpacity = 0;
                CALVERENRegistry.Instance.GetKmlLabelColourOpacity(ref labelOpacity);
                // The label opacity takes the place of the fixed alpha byte in both label colours.
                // Opacity 255 with red 0, green 0 and blue 255 gives "FFFF0000".
                iLabelOpacity = (Int32)Convert.ToInt32(labelOpacity);

                // Get the colour of the labels normal state
                CALVERENRegistry.Instance.GetKmlLabelColourNormalRed(ref colourRed);
                red = (Int32)Convert.ToInt32(colourRed);
                CALVERENRegistry.Instance.GetKmlLabelColourNormalGreen(ref colourGreen);
                green = (Int32)Convert.ToInt32(colourGreen);
                CALVERENRegistry.Instance.GetKmlLabelColourNormalBlue(ref colourBlue);
                blue = (Int32)Convert.ToInt32(colourBlue);
                string fStyleLabelNormalColour = iLabelOpacity.ToString("X2") + blue.ToString("X2") + green.ToString("X2") + red.ToString("X2");

                // Get the colour pf the labels highlight state
                CALVERENRegistry.Instance.GetKmlLabelColourHighlightRed(ref colourRed);
                red = (Int32)Convert.ToInt32(colourRed);
                CALVERENRegistry.Instance.GetKmlLabelColourHighlightGreen(ref colourGreen);
                green = (Int32)Convert.ToInt32(colourGreen);
                CALVERENRegistry.Instance.GetKmlLabelColourHighlightBlue(ref colourBlue);
                blue = (Int32)Convert.ToInt32(colourBlue);
                string fStyleLabelHighlightColour = iLabelOpacity.ToString("X2") + blue.ToString("X2") + green.ToString("X2") + red.ToString("X2");

                string drawLineString = string.Empty;
                bool bDrawLine = false;
                CALVERENRegistry.Instance.GetKmlDisplayLine(ref drawLineString);
                // Convert.ToBoolean takes "True" or "False" in any case. Other text throws and
                // ends the export.
                bDrawLine = Convert.ToBoolean(drawLineString);

                // Line stuff
                CALVERENRegistry.Instance.GetKmlLineColourRed(ref colourRed);
                red = (Int32)Convert.ToInt32(colourRed);
                CALVERENRegistry.Instance.GetKmlLineColourGreen(ref colourGreen);
                green = (Int32)Convert.ToInt32(colourGreen);
                CALVERENRegistry.Instance.GetKmlLineColourBlue(ref colourBlue);
                blue = (Int32)Convert.ToInt32(colourBlue);
                string lineWidthString = string.Empty;
                int iLineWidth;
                CALVERENRegistry.Instance.GetKmlLineWidth(ref lineWidthString);
                // The line width is written as a plain integer in the LineStyle width element,
                // with no scaling by ten.
                iLineWidth = Convert.ToInt32(lineWidthString);
                string fStyleLineColour = "bb" + blue.ToString("X2") + green.ToString("X2") + red.ToString("X2");

                // Get the filter settings
                string precisionString = string.Empty;
                int iPrecisionFilter;
                string KmlIconPath = string.Empty;

                // The same icon path becomes the href of both icon styles, so the normal and
                // highlight states share one image.
                CALVERENRegistry.Instance.GetKmlIconPath(ref KmlIconPath);


                CALVERENRegistry.Instance.GetKmlFilterPrecision(ref precisionString);
                // This number is compared below with each row's TxMHz value. A row passes when
                // that value is at or below it.
                iPrecisionFilter = Convert.ToInt32(precisionString);

                string surveyFilterString = string.Empty;
                bool bSurveyFilter;
                CALVERENRegistry.Instance.GetKmlFilterSurveyMeasurements(ref surveyFilterString);
                bSurveyFilter = Convert.ToBoolean(surveyFilterString);

                string satelliteFilterString = string.Empty;
                int iSatelliteFilter;
                CALVERENRegistry.Instance.GetKmlFilterSatellites(ref satelliteFilterString);
                iSatelliteFilter = Convert.ToInt32(satelliteFilterString);

                string sampleString = string.Empty;
                int iSample;
                CALVERENRegistry.Instance.GetKmlFilterSample(ref sampleString);
                // A sample of 0 turns off thinning. Any other value keeps only every iSample-th
                // selected row.
                iSample = Convert.ToInt32(sampleString);


                // Indented output with four spaces per level changes only the layout, not the KML
                // content.
                xml.Formatting = System.Xml.Formatting.Indented;
                xml.Indentation = 4;

                xml.WriteStartDocument();
                // The root kml element carries the KML 2.2 default namespace and the gx, kml and
                // atom prefixes.
                xml.WriteStartElement("kml");
                xml.WriteAttributeString("xmlns", "http://www.opengis.net/kml/2.2");
                xml.WriteAttributeString("xmlns:gx", "http://www.google.com/kml/ext/2.2");
                xml.WriteAttributeString("xmlns:kml", "http://www.opengis.net/kml/2.2");
                xml.WriteAttributeString("xmlns:atom", "http://www.w3.org/2005/Atom");
                xml.WriteStartElement("Document");
                // The Document name shown in Google Earth is the transmitter caller filter text.
                xml.WriteElementString("name", TransmitterCallerFilter);
                
                // styles
                // Style for icons normal state
                xml.WriteStartElement("Style");
                // normalState is referenced from the stoneMap pair below. Its hotSpot anchors the
                // icon at pixel (32, 1), counted from the image's lower-left corner as KML
                // defines.
                xml.WriteAttributeString("id", "normalState");
                xml.WriteStartElement("IconStyle");
                xml.WriteElementString("color", fStyleIconColourNormal);
                // The invariant culture keeps '.' as the decimal separator KML needs, whatever the
                // machine locale is.
                xml.WriteElementString("scale", fIconScale.ToString(System.Globalization.CultureInfo.InvariantCulture));
                xml.WriteStartElement("Icon");
                xml.WriteElementString("href", KmlIconPath);
                xml.WriteEndElement();
                xml.WriteStartElement("hotSpot");
                xml.WriteAttributeString("x", "32");
                xml.WriteAttributeString("y", "1");
                xml.WriteAttributeString("xunits", "pixels");
                xml.WriteAttributeString("yunits", "pixels");
                xml.WriteEndElement();
                xml.WriteEndElement();
                xml.WriteStartElement("LabelStyle");
                xml.WriteElementString("color", fStyleLabelNormalColour);
                xml.WriteElementString("scale", fLabelScale.ToString(System.Globalization.CultureInfo.InvariantCulture));
                xml.WriteEndElement();
                xml.WriteEndElement();

                // Style for the icons highlighted state
                xml.WriteStartElement("Style");
                xml.WriteAttributeString("id", "highlightState");
                xml.WriteStartElement("IconStyle");
                xml.WriteElementString("color", fStyleIconColourHighlight);
                // The highlight state adds a fixed 0.2 to the configured scale, so an icon at 1.2
                // grows to 1.4.
                xml.WriteElementString("scale", (fIconScale + 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
                xml.WriteStartElement("Icon");
                xml.WriteElementString("href", KmlIconPath);
                xml.WriteEndElement();
                xml.WriteStartElement("hotSpot");
                xml.WriteAttributeString("x", "32");
                xml.WriteAttributeString("y", "1");
                xml.WriteAttributeString("xunits", "pixels");
                xml.WriteAttributeString("yunits", "pixels");
                xml.WriteEndElement();
                xml.WriteEndElement();
                xml.WriteStartElement("LabelStyle");
                xml.WriteElementString("color", fStyleLabelHighlightColour);
                xml.WriteElementString("scale", (fLabelScale + 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
                xml.WriteEndElement();
                xml.WriteEndElement();

                // LineStyle1 is defined only when the route line is on. That matches the route
                // Placemark written after the loop, which is its only user.
                if (bDrawLine)
                {
                    xml.WriteStartElement("Style");
                    xml.WriteAttributeString("id", "LineStyle1");
                    xml.WriteStartElement("LineStyle");
                    xml.WriteElementString("color", fStyleLineColour);
                    xml.WriteElementString("width", iLineWidth.ToString());
                    xml.WriteEndElement();
                    xml.WriteStartElement("PolyStyle");
                    xml.WriteElementString("color", fStyleLineColour);
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }

                // put in a basic stone marker to keep the google earth default happy, if the eval 
                // has been released....
                xml.WriteStartElement("StyleMap");
                xml.WriteAttributeString("id", "stoneMap");
                xml.WriteStartElement("Pair");
                xml.WriteElementString("key", "normal");
                xml.WriteElementString("styleUrl", "#normalState");
                xml.WriteEndElement();
                xml.WriteStartElement("Pair");
                xml.WriteElementString("key", "highlight");
                xml.WriteElementString("styleUrl", "#highlightState");
                xml.WriteEndElement();
                xml.WriteEndElement();

                // All placemarks go into one Folder, which is closed by the first of the three
                // WriteEndElement calls at the end.
                xml.WriteStartElement("Folder");

                string szExportLength = string.Empty;
                // The label format picks each Placemark name: "RX SET", "RX ID", or for any other
                // text a running site number.
                CALVERENRegistry.Instance.GetKmlLabelFormat(ref szExportLength);
                int SiteNumber = 1;
                int ValueCounter = 0;
                // The total shown in the progress text counts every selected row, including hidden
                // ones that are skipped later.
                int numberSelected = dgSurveyData.SelectedRows.Count;
                string strStatusMessage = string.Empty;
                StringBuilder KMLPlacemarkStringBuilder = new StringBuilder();
                // Rows are walked in grid order, so the route joins points in the order they
                // appear in the grid, not the order they were selected.
                foreach (DataGridViewRow dgSurvey in dgSurveyData.Rows)
                {
                    if (dgSurvey.Selected)
                    {
                        // The progress text is refreshed every ten selected rows, before the
                        // counter is incremented, so it reads 0, 10, 20 and so on.
                        if ((ValueCounter % 10) == 0)
                        {
                            strStatusMessage = string.Format("Exporting {0} of {1}", ValueCounter, numberSelected);
                            m_ExportPleaseWaitForm.SetText(strStatusMessage);
                        }
                        // Incremented for every selected row, visible or not. The sampling test
                        // below therefore counts hidden rows and Full Survey rows too.
                        ValueCounter++;
                        if (dgSurvey.Visible)
                        {
                            int SurveyNo = Convert.ToInt32(dgSurvey.Cells[ExportMasterHeadings.Satellites].Value);
                            Single FrequencyValue = Convert.ToSingle(dgSurvey.Cells[ExportMasterHeadings.TxMHz].Value);

                            // Rows whose measurement type is exactly "Full Survey" are never
                            // exported, and the comparison is case-sensitive.
                            if (string.Compare(dgSurvey.Cells[ExportMasterHeadings.MeasurementType].Value.ToString(), "Full Survey") != 0)
                            {
                                // With the filter off, every remaining row passes. With it on, a
                                // row must pass the sample test (iSample is 0, or ValueCounter
                                // divides by iSample), have a Satellites value of at least
                                // iSatelliteFilter, and have a TxMHz value no greater than
                                // iPrecisionFilter. With iSample 3, only the 3rd, 6th and 9th
                                // selected rows can pass.
                                if ((bSurveyFilter == false) || ((((iSample == 0) || ((ValueCounter % iSample) == 0)) && (SurveyNo >= iSatelliteFilter)) && (FrequencyValue <= iPrecisionFilter)))
                                {
                                    xml.WriteStartElement("Placemark");
                                    if (string.Compare(szExportLength, "RX SET") == 0)
                                    {
                                        xml.WriteElementString("name", dgSurvey.Cells[ExportMasterHeadings.RxLabel].Value + "/" + dgSurvey.Cells[ExportMasterHeadings.TxLabel].Value);
                                    }
                                    else if (string.Compare(szExportLength, "RX ID") == 0)
                                    {
                                        xml.WriteElementString("name", dgSurvey.Cells[ExportMasterHeadings.SurveyId].Value.ToString());
                                    }
                                    else
                                    {
                                        // SiteNumber starts at 1 and advances only for exported
                                        // rows, so the numbers have no gaps even when rows are
                                        // filtered out.
                                        xml.WriteElementString("name", SiteNumber.ToString());
                                        SiteNumber++;
                                    }
                                    // Cheat here. Build the external data which you can associate with a placemark.
                                    string externalDataString = string.Empty;
                                    // The description is built from the row and the caller filter
                                    // read earlier. WriteElementString escapes it, so any markup
                                    // in the text is stored as escaped characters.
                                    CreateKmLfromSurveyMasterDatabaseTable(dgSurvey, transCaller, ref externalDataString);


                                    xml.WriteElementString("description", externalDataString);
                                    xml.WriteElementString("styleUrl", "#stoneMap");
                                    // Grid cells are parsed with the current culture and rewritten
                                    // with the invariant culture. On a comma-decimal system,
                                    // "51,5" becomes "51.5". A cell that cannot be parsed throws
                                    // and ends the export.
                                    double Longitude = Double.Parse(dgSurvey.Cells[ExportMasterHeadings.Longitude].Value.ToString(), CultureInfo.CurrentCulture);
                                    string szLongitude = Longitude.ToString(CultureInfo.InvariantCulture);
                                    double Lattitude = Double.Parse(dgSurvey.Cells[ExportMasterHeadings.Latitude].Value.ToString(), CultureInfo.CurrentCulture);
                                    string szLatitude = Lattitude.ToString(CultureInfo.InvariantCulture);
                                    double Altitude = Double.Parse(dgSurvey.Cells[ExportMasterHeadings.Altitude].Value.ToString(), CultureInfo.CurrentCulture);
                                    string altitudeString = Altitude.ToString(CultureInfo.InvariantCulture);
                                    // ExtendedData repeats the label, the satellite count and the
                                    // position as named Data values.
                                    xml.WriteStartElement("ExtendedData");
                                    WriteKmlData(xml, "Label", dgSurvey.Cells[ExportMasterHeadings.RxLabel].Value.ToString());
                                    WriteKmlData(xml, "Satellites", dgSurvey.Cells[ExportMasterHeadings.Satellites].Value.ToString());
                                    WriteKmlData(xml, "Latitude", szLatitude);
                                    WriteKmlData(xml, "Longitude", szLongitude);
                                    WriteKmlData(xml, "Altitude", altitudeString);
                                    xml.WriteEndElement();
                                    xml.WriteStartElement("Point");
                                    xml.WriteElementString("extrude", "1");
                                    // relativeToGround treats the altitude as height above the
                                    // terrain, and extrude draws a line from the point down to the
                                    // ground.
                                    xml.WriteElementString("altitudeMode", "relativeToGround");
                                    // KML coordinates are longitude, latitude and altitude in that
                                    // order, separated by commas with no spaces.
                                    string strCoordinates = szLongitude + "," + szLatitude + "," + altitudeString;
                                    // The same tuple is kept for the route, one per line. KML
                                    // accepts whitespace between coordinate tuples.
                                    KMLPlacemarkStringBuilder.Append(strCoordinates);
                                    KMLPlacemarkStringBuilder.Append(System.Environment.NewLine);
                                    xml.WriteElementString("coordinates", strCoordinates);
                                    xml.WriteEndElement();
                                    xml.WriteEndElement();
                                }
                            }
                        }
                    }
                }

                // Written after the loop because it needs every collected coordinate. If no rows
                // were exported, its coordinates element is empty.
                if (bDrawLine)
                {
                    xml.WriteStartElement("Placemark");
                    xml.WriteElementString("name", "Survey Route");
                    xml.WriteElementString("styleUrl", "#LineStyle1");
                    xml.WriteStartElement("LineString");
                    xml.WriteElementString("tessellate", "1");
                    xml.WriteElementString("coordinates", KMLPlacemarkStringBuilder.ToString());
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }

                // The final progress text shows the full selected count, even when filters dropped
                // some rows.
                strStatusMessage = string.Format("Exporting {0} of {1}", numberSelected, numberSelected);
                m_ExportPleaseWaitForm.SetText(strStatusMessage);

                // Closes the Folder, the Document and the kml root, in that order.
                xml.WriteEndElement();
                xml.WriteEndElement();
                xml.WriteEndElement();

                xml.WriteEndDocument();

                // Flush pushes buffered output to the file before Close runs in the finally block.
                xml.Flush();
            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so the caller gets no failure signal, and a
                // partly written file may remain.
                ExceptionLog.Instance.Write("Fatal error writing survey file", exception);
            }
            finally
            {
                // xml is null only when the constructor itself failed.
                if (xml != null)
                {
                    xml.Close();
                }
            }
        }

        // a value of a placemark's extended data
        private static void WriteKmlData(XmlTextWriter xml, string szName, string szValue)
        {
            // Writes a Data element whose name attribute is szName and whose single value child
            // holds szValue. The caller wraps these calls inside an open ExtendedData element.
            xml.WriteStartElement("Data");
            xml.WriteAttributeString("name", szName);
            xml.WriteElementString("value", szValue);
            xml.WriteEndElement();
        }
    }
}
