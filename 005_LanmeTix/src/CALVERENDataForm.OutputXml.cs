/*
 * Writes the selected, visible rows of the form's grid to an indented XML map file. Every element
 * name, attribute name, fixed text and separator is looked up through
 * CALVERENLanguageText.Translate by a numeric key. All style and filter settings are first read
 * from CALVERENRegistry as strings and converted. The writer then emits the header, the normal and
 * highlight point styles, an optional line style, a style map, one placemark per row that passes
 * the filters, and an optional line placemark built from coordinates gathered in the row loop. Any
 * exception is caught and logged, not raised to the caller.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;


using CALVERENCommon;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.LanguageText;
using LanmeTix.Event;


namespace LanmeTix
{
    public partial class CALVERENDataForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles an output request; oOutputEventArgs.mszFile is both the target path and the
        /// document name written below. The whole export runs in this one call, and nothing is
        /// returned to the sender.
        /// </summary>
        private void OutputXML(object sender, OutputEventArgs oOutputEventArgs)
        {
            try
            {
                // The writer is bound to the target path with UTF-8 encoding before any setting is
                // read, so a failure while reading settings ends in the catch below after the
                // writer already exists.
                XmlTextWriter oXmlWriter = new XmlTextWriter(oOutputEventArgs.mszFile, Encoding.UTF8);

                //////////get variable from registry/////////////
                string sIconScale = string.Empty;
                // Settings come back as strings through ref parameters, and each one is converted
                // straight away; a text that does not convert throws and sends control to the
                // catch, so no further XML is written.
                CALVERENRegistry.Instance.GetKmlIconScale(ref sIconScale);
                // Scales are stored as whole tenths; for example a stored "12" becomes 1.2f.
                float fIconScaleValue = Convert.ToInt32(sIconScale) / 10f;

                // These three strings and the three ints below are reused for every colour group
                // (normal icon, highlight icon, normal label, highlight label, line). Each group's
                // hex string must be built before the next group overwrites them.
                string sIconRed = string.Empty;
                string sIconGreen = string.Empty;
                string sIconBlue = string.Empty;
                int iIconRedValue = 0;
                int iIconGreenValue = 0;
                int iIconBlueValue = 0;

                //Normal icon colour
                CALVERENRegistry.Instance.GetKmlIconColourNormalRed(ref sIconRed);
                iIconRedValue = Convert.ToInt32(sIconRed);
                CALVERENRegistry.Instance.GetKmlIconColourNormalGreen(ref sIconGreen);
                iIconGreenValue = Convert.ToInt32(sIconGreen);
                CALVERENRegistry.Instance.GetKmlIconColourNormalBlue(ref sIconBlue);
                iIconBlueValue = Convert.ToInt32(sIconBlue);
                // Colour text is the translated prefix followed by blue, green and red, each as
                // two uppercase hex digits. For example blue 50, green 100 and red 200
                // give "32", "64" and "C8", so the result is the prefix plus "3264C8"; 5 gives "05".
                string csIconNormalColour = CALVERENCommon.LanguageText.CALVERENLanguageText.Instance.Translate("50") + iIconBlueValue.ToString("X2") + iIconGreenValue.ToString("X2") + iIconRedValue.ToString("X2");

                //Highlight icon colour
                CALVERENRegistry.Instance.GetKmlIconColourHighlightRed(ref sIconRed);
                iIconRedValue = Convert.ToInt32(sIconRed);
                CALVERENRegistry.Instance.GetKmlIconColourHighlightGreen(ref sIconGreen);
                iIconGreenValue = Convert.ToInt32(sIconGreen);
                CALVERENRegistry.Instance.GetKmlIconColourHighlightBlue(ref sIconBlue);
                iIconBlueValue = Convert.ToInt32(sIconBlue);
                // Same blue-green-red layout and prefix as the normal icon colour, built from the
                // highlight settings.
                string csIconHighlightColour = CALVERENCommon.LanguageText.CALVERENLanguageText.Instance.Translate("50") + iIconBlueValue.ToString("X2") + iIconGreenValue.ToString("X2") + iIconRedValue.ToString("X2");

                //Normal label colour
                string sLabelOpacity = string.Empty;
                // One opacity value serves both label colours. It takes the place of the
                // translated prefix used by the icon and line colours.
                CALVERENRegistry.Instance.GetKmlLabelColourOpacity(ref sLabelOpacity);
                int iLabelOpacity = Convert.ToInt32(sLabelOpacity);
                CALVERENRegistry.Instance.GetKmlLabelColourNormalRed(ref sIconRed);
                iIconRedValue = Convert.ToInt32(sIconRed);
                CALVERENRegistry.Instance.GetKmlLabelColourNormalGreen(ref sIconGreen);
                iIconGreenValue = Convert.ToInt32(sIconGreen);
                CALVERENRegistry.Instance.GetKmlLabelColourNormalBlue(ref sIconBlue);
                iIconBlueValue = Convert.ToInt32(sIconBlue);

                // Opacity comes first, then blue, green and red in hex. For example opacity 255
                // with blue 0, green 255 and red 255 gives "FF" + "00" + "FF" + "FF" = "FF00FFFF".
                string csLabelNormalColour = iLabelOpacity.ToString("X2") + iIconBlueValue.ToString("X2") + iIconGreenValue.ToString("X2") + iIconRedValue.ToString("X2");

                //Highlight label colour
                CALVERENRegistry.Instance.GetKmlLabelColourHighlightRed(ref sIconRed);
                iIconRedValue = Convert.ToInt32(sIconRed);
                CALVERENRegistry.Instance.GetKmlLabelColourHighlightGreen(ref sIconGreen);
                iIconGreenValue = Convert.ToInt32(sIconGreen);
                CALVERENRegistry.Instance.GetKmlLabelColourHighlightBlue(ref sIconBlue);
                iIconBlueValue = Convert.ToInt32(sIconBlue);

                // Reuses iLabelOpacity read above, so both label styles share the same first hex
                // part.
                string csLabelHighlightColour = iLabelOpacity.ToString("X2") + iIconBlueValue.ToString("X2") + iIconGreenValue.ToString("X2") + iIconRedValue.ToString("X2");

                //display line
                string csStringOption = string.Empty;
                CALVERENRegistry.Instance.GetKmlDisplayLine(ref csStringOption);
                // Convert.ToBoolean accepts only "True" or "False" (any case, surrounding spaces
                // allowed); this flag controls both the line style block and the line placemark
                // after the row loop.
                Boolean ciDisplayLine = Convert.ToBoolean(csStringOption);

                //line colour and width
                CALVERENRegistry.Instance.GetKmlLineColourRed(ref sIconRed);
                iIconRedValue = Convert.ToInt32(sIconRed);
                CALVERENRegistry.Instance.GetKmlLineColourGreen(ref sIconGreen);
                iIconGreenValue = Convert.ToInt32(sIconGreen);
                CALVERENRegistry.Instance.GetKmlLineColourBlue(ref sIconBlue);
                iIconBlueValue = Convert.ToInt32(sIconBlue);

                string sLineWidth = string.Empty;
                CALVERENRegistry.Instance.GetKmlLineWidth(ref sLineWidth);
                int iLineWidth = Convert.ToInt32(sLineWidth);

                // The line colour uses the same translated prefix and blue-green-red order as the
                // icon colours; the same string is written for both line and polygon colour in the
                // line style.
                string csLineColour = CALVERENCommon.LanguageText.CALVERENLanguageText.Instance.Translate("50") + iIconBlueValue.ToString("X2") + iIconGreenValue.ToString("X2") + iIconRedValue.ToString("X2");

                //label scale
                string sLabelScale = string.Empty;
                CALVERENRegistry.Instance.GetKmlLabelScale(ref sLabelScale);
                // The label scale is stored in tenths like the icon scale; the highlight style
                // later adds 0.2 to it.
                float fScaleValue = Convert.ToInt32(sLabelScale) / 10f;

                //icon path
                string sIconPath = string.Empty;
                // The icon path is written as text, unchanged, into both the normal and the
                // highlight icon elements.
                CALVERENRegistry.Instance.GetKmlIconPath(ref sIconPath);

                //filter the output
                string sFilterPrecision = string.Empty;
                CALVERENRegistry.Instance.GetKmlFilterPrecision(ref sFilterPrecision);
                // Precision threshold, an int that is later compared with a row's float precision:
                // a row passes when its value is at most this number.
                int iFilterPrecision = Convert.ToInt32(sFilterPrecision);

                string sFilterDataLogs = string.Empty;
                CALVERENRegistry.Instance.GetKmlFilterDataLogs(ref sFilterDataLogs);
                // When false, the sample, satellite and precision tests are all bypassed and every
                // selected visible row with a signal is written.
                Boolean ciFilterDataLogs = Convert.ToBoolean(sFilterDataLogs);

                string sFilterSatellites = string.Empty;
                CALVERENRegistry.Instance.GetKmlFilterSatellites(ref sFilterSatellites);
                int iFilterSatellites = Convert.ToInt32(sFilterSatellites);

                string sOutputSample = string.Empty;
                CALVERENRegistry.Instance.GetKmlFilterSample(ref sOutputSample);
                // Sample step: with filtering on, only rows whose running count is a multiple of
                // this value can pass. A step of 1 keeps every row, subject to the other tests.
                int iOutputSample = Convert.ToInt32(sOutputSample);

                /////////////////////////////////////////////////

                oXmlWriter.Formatting = Formatting.Indented;
                // Indented output with four spaces per level; this affects only layout, not
                // content.
                oXmlWriter.Indentation = 4;

                //-----------Write document info---------------
                oXmlWriter.WriteStartDocument();
                // The root element opened here stays open until the third WriteEndElement near the
                // end, so every start below must be matched in nesting order.
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("51"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("52"), CALVERENLanguageText.Instance.Translate("53"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("54"), CALVERENLanguageText.Instance.Translate("55"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("56"), CALVERENLanguageText.Instance.Translate("53"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("57"), CALVERENLanguageText.Instance.Translate("58"));
                //--------------<Document>-----------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("59"));
                // The document name is the full output path from the event arguments.
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("60"), oOutputEventArgs.mszFile);
                //-------------<Style>--------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("61"));
                // The first style gets the identifier from key 63 and holds the normal icon and
                // label appearance.
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("62"), CALVERENLanguageText.Instance.Translate("63"));
                //--------------<IconStyle>-----------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("64"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("65"), csIconNormalColour);
                // InvariantCulture keeps a dot as the decimal mark, so 1.2 is written as "1.2"
                // even under cultures that use a comma.
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("66"), fIconScaleValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                //--------------<Icon>-----------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("67"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("68"), sIconPath);
                oXmlWriter.WriteEndElement();	//end of IconStyle <Icon>
                // The hotspot element gets four attribute pairs from fixed translated keys; the
                // highlight style repeats exactly the same pairs.
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("69"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("70"), CALVERENLanguageText.Instance.Translate("71"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("72"), CALVERENLanguageText.Instance.Translate("73"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("74"), CALVERENLanguageText.Instance.Translate("75"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("76"), CALVERENLanguageText.Instance.Translate("75"));
                oXmlWriter.WriteEndElement();	//end of IconStyle <Hotspot>
                oXmlWriter.WriteEndElement();	//end of IconStyle
                //--------------<LabelStyle>-----------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("77"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("65"), csLabelNormalColour);
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("66"), fScaleValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                oXmlWriter.WriteEndElement();	//end of LabelStyle
                oXmlWriter.WriteEndElement();	//end of Style

                //------------<Style> highlight-----------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("61"));
                // The second style takes its identifier from key 78 and mirrors the first, using
                // the highlight colours.
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("62"), CALVERENLanguageText.Instance.Translate("78"));
                //--------------<IconStyle>-----------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("64"));
                // The highlight icon is 0.2 larger than the normal one; for a stored scale of 12
                // this writes 1.4. Here scale is written before colour, the reverse of the normal
                // style.
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("66"), (fIconScaleValue + 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("65"), csIconHighlightColour);
                //--------------<Icon>-----------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("67"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("68"), sIconPath);
                oXmlWriter.WriteEndElement();	//end of IconStyle <Icon>
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("69"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("70"), CALVERENLanguageText.Instance.Translate("71"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("72"), CALVERENLanguageText.Instance.Translate("73"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("74"), CALVERENLanguageText.Instance.Translate("75"));
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("76"), CALVERENLanguageText.Instance.Translate("75"));
                oXmlWriter.WriteEndElement();	//end of IconStyle <Hotspot>
                oXmlWriter.WriteEndElement();	//end of IconStyle
                //--------------<LabelStyle>-----------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("77"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("65"), csLabelHighlightColour);
                // The highlight label is also 0.2 larger than the normal label scale, formatted
                // with InvariantCulture.
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("66"), (fScaleValue + 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
                oXmlWriter.WriteEndElement();	//end of LabelStyle
                oXmlWriter.WriteEndElement();	//end of Style

                //line style
                if (ciDisplayLine == true)
                {
                    // The line style with identifier key 79 is written only when the display-line
                    // setting is true, matching the line placemark written after the loop.
                    oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("61"));
                    oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("62"), CALVERENLanguageText.Instance.Translate("79"));
                    oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("80"));
                    oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("65"), csLineColour);
                    // Line width is written as a plain integer in the current culture's
                    // formatting, with no scaling.
                    oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("81"), iLineWidth.ToString());
                    oXmlWriter.WriteEndElement();
                    oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("82"));
                    oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("65"), csLineColour);
                    oXmlWriter.WriteEndElement();
                    oXmlWriter.WriteEndElement();	//end of Style
                }
                //---------------------------------
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("83"));
                // The style map takes its identifier from key 84 and holds two pairs; each pair
                // links a key text to a style reference, all taken from fixed translated keys.
                oXmlWriter.WriteAttributeString(CALVERENLanguageText.Instance.Translate("62"), CALVERENLanguageText.Instance.Translate("84"));
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("85"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("86"), CALVERENLanguageText.Instance.Translate("87"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("88"), CALVERENLanguageText.Instance.Translate("89"));
                oXmlWriter.WriteEndElement();
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("85"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("86"), CALVERENLanguageText.Instance.Translate("90"));
                oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("88"), CALVERENLanguageText.Instance.Translate("91"));
                oXmlWriter.WriteEndElement();
                oXmlWriter.WriteEndElement();	//end of StyleMap

                //---------write a field data
                oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("92"));

                //output option information
                Boolean csOutput;
                string csIndexValue = string.Empty;
                // The label-format setting decides below how each placemark is named; its bool
                // result is not consulted.
                csOutput = CALVERENRegistry.Instance.GetKmlLabelFormat(ref csIndexValue);

                // A running label number, used only when the label format matches neither key 118
                // nor key 120; it starts at 1 and grows only when a placemark uses it.
                int lastIndex = 1;
                // Gathers every written point's coordinate text, one per line, for the optional
                // line placemark after the loop. Rows that fail the filters add nothing.
                string csLineCoordinates = string.Empty;

                // Counts selected visible rows for the sample test, including rows later skipped
                // for having no signal.
                int iIndex = 0; //-------for sample-------
                // Rows are visited in grid order, not in the order they were selected.
                foreach (DataGridViewRow oRow in this.dgvDataSpreadSheet.Rows)
                {
                    if (oRow.Selected)
                    {
                        if (oRow.Visible == true)
                        {
                            // Incremented before the signal and filter tests, so with a step of 3
                            // only the 3rd, 6th, 9th and later counted rows can pass, whatever the
                            // earlier rows held.
                            iIndex = iIndex + 1; //-------for sample-------

                            // Satellite count and precision are converted for every selected
                            // visible row, even those the status test then skips.
                            int iFilterSatellites2 = Convert.ToInt32(oRow.Cells[mszSatellitesColumn].Value);
                            // A row is skipped when its status cell text equals key 116. With
                            // filtering on, a row passes only if the count is a multiple of the
                            // step, satellites are at least the threshold, and precision is at
                            // most the threshold. For example step 2, satellites 6 against 4,
                            // precision 2.5 against 3 passes on an even count.
                            float fFilterPrecision2 = Convert.ToSingle(oRow.Cells[mszPrecisionColumn].Value);
                            
                            //has GPS signal
                            if (string.Compare(oRow.Cells[mszGpsQualityColumn].Value.ToString(), CALVERENLanguageText.Instance.Translate("116")) != 0)
                            {
                                //parameter filter
                                if (ciFilterDataLogs == false || (iIndex % iOutputSample == 0 && iFilterSatellites2 >= iFilterSatellites && fFilterPrecision2 <= iFilterPrecision))
                                {
                                        //----------<Placemark>---------- 
                                        oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("117"));
                                        // Format key 118 names the placemark from two cells joined
                                        // by the key 119 separator, key 120 uses one cell's text,
                                        // and any other value uses the running number.
                                        if (string.Compare(csIndexValue, CALVERENLanguageText.Instance.Translate("118")) == 0)
                                        {
                                            oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("60"), oRow.Cells[mszUnitIdColumn].Value + CALVERENLanguageText.Instance.Translate("119") + oRow.Cells[mszReferenceColumn].Value);
                                        }
                                        else if (string.Compare(csIndexValue, CALVERENLanguageText.Instance.Translate("120")) == 0)
                                        {
                                            oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("60"), oRow.Cells[mszSequenceColumn].Value.ToString());
                                        }
                                        else
                                        {
                                            oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("60"), lastIndex.ToString());
                                            // Only this branch advances the number, so labels run
                                            // 1, 2, 3 over written placemarks.
                                            lastIndex++;
                                        }

                                        // The same two cells used in the first name format are
                                        // also written as their own elements, whatever the label
                                        // format.
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("17"), oRow.Cells[mszUnitIdColumn].Value.ToString());
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("126"), oRow.Cells[mszReferenceColumn].Value.ToString());
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("127"), oRow.Cells[mszSatellitesColumn].Value.ToString()); //GPS satellites
                                        //GPS status
                                        string csGPSStatusValue = string.Empty;
                                        // GetKmlDescriptionInformation fills the row description through its ref
                                        // parameter; the result is written as is.
                                        GetKmlDescriptionInformation(oRow, ref csGPSStatusValue);
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("128"), csGPSStatusValue);

                                        //value of latitude, longitude and altitude
                                        double dLatitude = Double.Parse(oRow.Cells[mszLatitudeColumn].Value.ToString(), CultureInfo.CurrentCulture);
                                        // Coordinates are parsed with the current culture and
                                        // rewritten with InvariantCulture; under a comma-decimal
                                        // culture "51,5" becomes "51.5".
                                        string str_Lat = dLatitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                        double dLongitude = Double.Parse(oRow.Cells[mszLongitudeColumn].Value.ToString(), CultureInfo.CurrentCulture);
                                        string str_Long = dLongitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                        double dAltitude = Double.Parse(oRow.Cells[mszAltitudeColumn].Value.ToString(), CultureInfo.CurrentCulture);
                                        string str_Alt = dAltitude.ToString(System.Globalization.CultureInfo.InvariantCulture);

                                        // The element opened with key 129 holds latitude,
                                        // longitude and altitude followed by four fixed settings,
                                        // all from translated keys.
                                        oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("129"));
                                        //----------------output geo location coordinates---------
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("130"), str_Lat);
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("131"), str_Long);
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("132"), str_Alt);
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("133"), CALVERENLanguageText.Instance.Translate("134"));
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("135"), CALVERENLanguageText.Instance.Translate("136"));
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("147"), CALVERENLanguageText.Instance.Translate("136"));
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("148"), CALVERENLanguageText.Instance.Translate("149"));

                                        // Closes the element opened with key 129; the point
                                        // geometry follows as a sibling inside the placemark.
                                        oXmlWriter.WriteEndElement();

                                        oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("137"));
                                        // Longitude comes first, then latitude, then altitude, the
                                        // order KML coordinates use. The separator is the key 138
                                        // text.
                                        string dataString = str_Long + CALVERENLanguageText.Instance.Translate("138") + str_Lat + CALVERENLanguageText.Instance.Translate("138") + str_Alt;
                                        // Appended with Environment.NewLine, so the line placemark
                                        // receives one point per line in write order.
                                        csLineCoordinates = csLineCoordinates + dataString + Environment.NewLine;
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("140"), dataString);
                                        oXmlWriter.WriteEndElement();

                                        // Every point placemark gets the same style reference text
                                        // from key 150.
                                        oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("88"), CALVERENLanguageText.Instance.Translate("150"));

                                        // Closes the placemark; the satellite, status and
                                        // coordinate elements above must stay between its start
                                        // and this end.
                                        oXmlWriter.WriteEndElement();	//end of Placemark
                                }
                            }
                        }
                    }
                }

                //--------- end of write data --------

                if (ciDisplayLine == true)
                {
                    //----------draw a line to connect all the points---------------
                    oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("117"));
                    //---------Name-------
                    oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("60"), CALVERENLanguageText.Instance.Translate("141"));
                    // The line placemark gets its own fixed name and the style reference from key
                    // 142, written only when the line style was also written.
                    oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("88"), CALVERENLanguageText.Instance.Translate("142"));
                    oXmlWriter.WriteStartElement(CALVERENLanguageText.Instance.Translate("143"));
                    oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("144"), CALVERENLanguageText.Instance.Translate("145"));
                    // All gathered points in write order; if no row passed the filters, the
                    // coordinates are empty.
                    oXmlWriter.WriteElementString(CALVERENLanguageText.Instance.Translate("140"), csLineCoordinates);

                    // The first end closes the line geometry, the second closes its placemark.
                    oXmlWriter.WriteEndElement();
                    oXmlWriter.WriteEndElement();	//end of Placemark
                }

                // These three ends close the folder, the document and the root in the reverse of
                // their opening order; missing one would leave the XML unbalanced.
                oXmlWriter.WriteEndElement();	//end of Folder
                oXmlWriter.WriteEndElement(); //end of <Document>
                oXmlWriter.WriteEndElement();
                oXmlWriter.WriteEndDocument();

                // Flush and Close run only on the success path; after an exception control goes
                // straight to the catch.
                oXmlWriter.Flush();
                oXmlWriter.Close();
            }
            catch (Exception ex)
            {
                // Every failure is logged with the message from key 146 and handled here, so the
                // caller sees no exception and no result flag.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write(CALVERENLanguageText.Instance.Translate("146"), ex);
            }
        }
    }
}
