/*
 * Holds one calibration report: text header fields such as serial number, date, product,
 * technician, five location lines, temperature, humidity and rig details, plus lists of instrument
 * rows and frequency rows. The object is filled either by ParseCommaSeparatedString, which walks
 * delimited tokens through a state machine, or by ReadXML, which pulls the same values out of an
 * XPath document. WriteXML turns the current state back into an XML fragment. Clear resets every
 * field and both lists; the text parser calls it first, but ReadXML does not, so it adds its rows
 * to any already present. Errors in parsing and writing are written to the ExceptionLog singleton
 * and reported by return value, not rethrown.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using CALVERENCommon.ExceptionLog;

namespace CALVERENCommon.CALVERENCalibrationData
{
    using ExceptionLog = CALVERENCommon.ExceptionLog.ExceptionLog;

    /// <summary>
    /// Plain holder for one report, with two loaders and one writer sharing the same fields and
    /// lists. Nothing here locks, so one instance should not be loaded from two threads at once.
    /// </summary>
    public class FlashCalibrationData
    {
        /// <summary>
        /// Each state says what the next token in the delimited text will mean. Key states such as
        /// STATE_SERIAL expect a value. Header states expect one fixed column name. Row states
        /// expect the next cell of an instrument or frequency row.
        /// </summary>
        private enum ParseState
        {
            /// <summary>
            /// Between records: the next token must start a record (INST_CALIBRATION,
            /// HOST_CALIBRATION or HEADER), or the parse stops.
            /// </summary>
            STATE_START,
            /// <summary>
            /// After INST_CALIBRATION: the next token is a key name, and its value follows as the
            /// token after that.
            /// </summary>
            STATE_GOT_INSTRUMENT_CALIBRATION,
            STATE_SERIAL,
            STATE_CALDATE,
            STATE_PRODUCT,
            STATE_CALTECH,
            STATE_LOCATION1,
            STATE_LOCATION2,
            STATE_LOCATION3,
            STATE_LOCATION4,
            STATE_LOCATION5,
            STATE_TEMPERATURE,
            STATE_RELHUMIDITY,
            STATE_SEQFILE,
            STATE_ITCC_VERSION,
            STATE_RIG_ID,
            STATE_RIG_DESCRIPTION,
            /// <summary>
            /// After HEADER: the next token picks the row layout, INSTRUMENTS or FREQUENCIES.
            /// </summary>
            STATE_HOST_CALIBRATION,
            /// <summary>
            /// The four instrument header states check the column names Description, Serial,
            /// CalDate and CalDue in that order.
            /// </summary>
            STATE_INSTRUMENT_HEADER1,
            STATE_INSTRUMENT_HEADER2,
            STATE_INSTRUMENT_HEADER3,
            STATE_INSTRUMENT_HEADER4,
            /// <summary>
            /// The five frequency header states check the column names Value, Uncertainty,
            /// HighLimit, LowLimit and Status in that order.
            /// </summary>
            STATE_FREQUENCY_HEADER1,
            STATE_FREQUENCY_HEADER2,
            STATE_FREQUENCY_HEADER3,
            STATE_FREQUENCY_HEADER4,
            STATE_FREQUENCY_HEADER5,
            STATE_FREQUENCIES_TO_REPORT,
            /// <summary>
            /// The five instrument row states hold the cells Model, Description, Serial, CalDate
            /// and CalDue, in the order the tokens arrive.
            /// </summary>
            STATE_INSTRUMENT_MODEL,
            STATE_INSTRUMENT_DESCRIPTION,
            STATE_INSTRUMENT_SERIAL,
            STATE_INSTRUMENT_CALDATE,
            STATE_INSTRUMENT_CALDUE,
            /// <summary>
            /// The six frequency row states hold the cells Freq, Value, Uncertainty, HighLimit,
            /// LowLimit and Status, in that order.
            /// </summary>
            STATE_FREQUENCY_ID,
            STATE_FREQUENCY_VALUE,
            STATE_FREQUENCY_UNCERTAINTY,
            STATE_FREQUENCY_HIGHLIMIT,
            STATE_FREQUENCY_LOWLIMIT,
            STATE_FREQUENCY_STATUS
        };

        /// <summary>
        /// Holds the layout picked by the last HEADER record. Every later HOST_CALIBRATION row is
        /// read with that layout until another HEADER record changes it.
        /// </summary>
        private enum ParseMethod
        {
            /// <summary>
            /// No HEADER seen yet; a HOST_CALIBRATION row in this state makes the parse fail.
            /// </summary>
            PARSE_METHOD_NONE,
            PARSE_METHOD_INSTRUMENTS,
            PARSE_METHOD_FREQUENCIES,
        };

        /// <summary>
        /// All the text fields start as empty strings after Clear. The setters accept anything,
        /// including null.
        /// </summary>
        private string m_szSerialNumber;
        private string m_szCalibrationDate;
        private string m_szProduct;
        private string m_szTechnicianID;
        private string m_szLocation1;
        private string m_szLocation2;
        private string m_szLocation3;
        private string m_szLocation4;
        private string m_szLocation5;
        private string m_szTemperature;
        private string m_szRelativeHumidity;
        private string m_szSequenceFile;
        private string m_szITCCVersion;
        private string m_szRigID;
        private string m_szRigDescription;

        /// <summary>
        /// Instrument rows in the order they were read. Rows are added by either loader and removed
        /// only by Clear. The Instrument property hands this same list to callers.
        /// </summary>
        private List<Instrument> m_cInstruments;
        /// <summary>
        /// Frequency rows in the order they were read, kept the same way as the instrument list.
        /// </summary>
        private List<Frequency> m_cFrequencies;

        /// <summary>
        /// Both lists must exist before Clear runs, because Clear empties them; calling Clear first
        /// would throw a NullReferenceException.
        /// </summary>
        public FlashCalibrationData()
        {
            m_cInstruments = new List<Instrument>();
            m_cFrequencies = new List<Frequency>();
            Clear();
        }

        /// <summary>
        /// Resets the object to empty strings and empty lists, keeping the same two list objects.
        /// Any caller holding the list from the Instrument property sees it emptied too.
        /// </summary>
        public void Clear()
        {
            m_szSerialNumber = string.Empty;
            m_szCalibrationDate = string.Empty;
            m_szProduct = string.Empty;
            m_szTechnicianID = string.Empty;
            m_szLocation1 = string.Empty;
            m_szLocation2 = string.Empty;
            m_szLocation3 = string.Empty;
            m_szLocation4 = string.Empty;
            m_szLocation5 = string.Empty;
            m_szTemperature = string.Empty;
            m_szRelativeHumidity = string.Empty;
            m_szSequenceFile = string.Empty;
            m_szITCCVersion = string.Empty;
            m_szRigID = string.Empty;
            m_szRigDescription = string.Empty;

            m_cInstruments.Clear();
            m_cFrequencies.Clear();
        }

        public string FullAddress
        {
            get
            {
                string szAddress = string.Empty;

                // Location1 is used as it stands. If it is null and no later line is set, the
                // result is null.
                szAddress = Location1;
                if (!string.IsNullOrEmpty(Location2))
                {
                    szAddress = szAddress + "," + Location2;
                }
                
                if (!string.IsNullOrEmpty(Location3))
                {
                    szAddress = szAddress + "," + Location3;
                }
                
                if (!string.IsNullOrEmpty(Location4))
                {
                    szAddress = szAddress + "," + Location4;
                }
                
                if (!string.IsNullOrEmpty(Location5))
                {
                    szAddress = szAddress + "," + Location5;
                }
                return szAddress;
            }
        }

        //return true if parsed correctly with no errors
        //return false if not
        public bool ParseCommaSeparatedString(string szText)
        {
            // Where the state machine stands. It moves one step for each token and must return to
            // STATE_START after each complete record.
            ParseState nParseState;
            // Starts as PARSE_METHOD_NONE for every call, so the text must carry its own HEADER
            // record before any HOST_CALIBRATION rows.
            ParseMethod cParseMethod;
            // Working objects that collect the cells of the current row. The same object is reused
            // for every row and is not reset between rows. Each finished row is added as a new
            // object built from it.
            Instrument cElementInfo;
            Frequency cFrequency;
            //step 1: Separate the calibration report string into individual key-value pairs
            string[] szaElementPairs;
            try
            {
                nParseState = ParseState.STATE_START;
                cParseMethod = ParseMethod.PARSE_METHOD_NONE;
                // Clear runs before the split. A null input then throws inside the try, is logged,
                // and returns false with the object already emptied.
                Clear();
                cElementInfo = new Instrument();
                cFrequency = new Frequency();
                
                //separate the element pairs to separate the key,value pairs
                szaElementPairs = szText.Split(new string[] { "|", "," }, System.StringSplitOptions.None);
                //step 2: Walk through the key-value pairs and populate the calibration report data with 
                //the key-value pair
                foreach (string szElementPair in szaElementPairs)
                {
                    // Both "|" and "," split tokens, so a key and its value, or two row cells, can
                    // be joined by either one. StringSplitOptions.None keeps empty tokens.
                    // Example: "INST_CALIBRATION|SN|123" sets SerialNumber to "123" and goes back
                    // to STATE_START.
                    switch (nParseState)
                    {
                        // Record markers are matched without regard to case, as are all key and
                        // header names below.
                        case ParseState.STATE_START:
                            if (0 == string.Compare(szElementPair, "INST_CALIBRATION", true))
                            {
                                nParseState = ParseState.STATE_GOT_INSTRUMENT_CALIBRATION;
                            }
                            else
                            {
                                // A HOST_CALIBRATION row is only readable once a HEADER record has
                                // picked a layout; the layout decides whether instrument or
                                // frequency cells follow.
                                if (0 == string.Compare(szElementPair, "HOST_CALIBRATION", true))
                                {
                                    if (ParseMethod.PARSE_METHOD_INSTRUMENTS == cParseMethod)
                                    {
                                        nParseState = ParseState.STATE_INSTRUMENT_MODEL;
                                    }
                                    else if (ParseMethod.PARSE_METHOD_FREQUENCIES == cParseMethod)
                                    {
                                        nParseState = ParseState.STATE_FREQUENCY_ID;
                                    }
                                    else
                                    {
                                        // HOST_CALIBRATION before any HEADER: the parse fails,
                                        // keeping whatever was stored before this token.
                                        return false;
                                    }
                                }
                                else if (0 == string.Compare(szElementPair, "HEADER", true))
                                {
                                    // HEADER must be followed by INSTRUMENTS or FREQUENCIES and
                                    // then that layout's full list of column names.
                                    nParseState = ParseState.STATE_HOST_CALIBRATION;
                                }
                                else
                                {
                                    // Any other token between records, including an empty one from
                                    // two separators in a row or a trailing separator, ends the
                                    // parse with success. The tokens after it are not read.
                                    return true;
                                }
                            }
                            break;

                        // Key names map one to one onto the value states. "Host_ID" and
                        // "Host_Description" fill the rig fields. A key that is repeated later
                        // simply overwrites the earlier value.
                        case ParseState.STATE_GOT_INSTRUMENT_CALIBRATION:
                            if (0 == string.Compare(szElementPair, "SN", true))
                            {
                                nParseState = ParseState.STATE_SERIAL;
                            }
                            else if (0 == string.Compare(szElementPair, "Calibration Date", true))
                            {
                                nParseState = ParseState.STATE_CALDATE;
                            }
                            else if (0 == string.Compare(szElementPair, "Product", true))
                            {
                                nParseState = ParseState.STATE_PRODUCT;
                            }
                            else if (0 == string.Compare(szElementPair, "Technician_ID", true))
                            {
                                nParseState = ParseState.STATE_CALTECH;
                            }
                            else if (0 == string.Compare(szElementPair, "Location1", true))
                            {
                                nParseState = ParseState.STATE_LOCATION1;
                            }
                            else if (0 == string.Compare(szElementPair, "Location2", true))
                            {
                                nParseState = ParseState.STATE_LOCATION2;
                            }
                            else if (0 == string.Compare(szElementPair, "Location3", true))
                            {
                                nParseState = ParseState.STATE_LOCATION3;
                            }
                            else if (0 == string.Compare(szElementPair, "Location4", true))
                            {
                                nParseState = ParseState.STATE_LOCATION4;
                            }
                            else if (0 == string.Compare(szElementPair, "Location5", true))
                            {
                                nParseState = ParseState.STATE_LOCATION5;
                            }
                            else if (0 == string.Compare(szElementPair, "Temperature", true))
                            {
                                nParseState = ParseState.STATE_TEMPERATURE;
                            }
                            else if (0 == string.Compare(szElementPair, "Relative_Humidity", true))
                            {
                                nParseState = ParseState.STATE_RELHUMIDITY;
                            }
                            else if (0 == string.Compare(szElementPair, "Sequence_File", true))
                            {
                                nParseState = ParseState.STATE_SEQFILE;
                            }
                            else if (0 == string.Compare(szElementPair, "ITCC_Version", true))
                            {
                                nParseState = ParseState.STATE_ITCC_VERSION;
                            }
                            else if (0 == string.Compare(szElementPair, "Host_ID", true))
                            {
                                nParseState = ParseState.STATE_RIG_ID;
                            }
                            else if (0 == string.Compare(szElementPair, "Host_Description", true))
                            {
                                nParseState = ParseState.STATE_RIG_DESCRIPTION;
                            }
                            else
                            {
                                // An unknown key name is a failure; the fields stored before it
                                // stay set.
                                return false;
                            }
                            break;
                        // Each value state stores the token as it is, empty strings included, then
                        // returns to STATE_START for the next record.
                        case ParseState.STATE_SERIAL:
                            m_szSerialNumber = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_CALDATE:
                            // Keeps the first eight characters and puts a space after the sixth.
                            // Example: "ABCDEFGHIJ" becomes "ABCDEF GH". A token shorter than
                            // eight characters throws ArgumentOutOfRangeException, which the catch
                            // below turns into a false return.
                            m_szCalibrationDate = szElementPair.Substring(0, 8).Insert(6, " ");
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_PRODUCT:
                            m_szProduct = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_CALTECH:
                            m_szTechnicianID = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_LOCATION1:
                            m_szLocation1 = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_LOCATION2:
                            m_szLocation2 = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_LOCATION3:
                            m_szLocation3 = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_LOCATION4:
                            m_szLocation4 = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_LOCATION5:
                            m_szLocation5 = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_TEMPERATURE:
                            m_szTemperature = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_RELHUMIDITY:
                            m_szRelativeHumidity = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_SEQFILE:
                            m_szSequenceFile = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_ITCC_VERSION:
                            m_szITCCVersion = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_RIG_ID:
                            m_szRigID = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        case ParseState.STATE_RIG_DESCRIPTION:
                            m_szRigDescription = szElementPair;
                            nParseState = ParseState.STATE_START;
                            break;
                        // Sets the layout before checking the column names. It therefore stays in
                        // force even if a later header name does not match and the parse returns
                        // false.
                        case ParseState.STATE_HOST_CALIBRATION:
                            if (0 == string.Compare(szElementPair, "INSTRUMENTS", true))
                            {
                                cParseMethod = ParseMethod.PARSE_METHOD_INSTRUMENTS;
                                nParseState = ParseState.STATE_INSTRUMENT_HEADER1;
                            }
                            else if (0 == string.Compare(szElementPair, "FREQUENCIES", true))
                            {
                                cParseMethod = ParseMethod.PARSE_METHOD_FREQUENCIES;
                                nParseState = ParseState.STATE_FREQUENCY_HEADER1;
                            }
                            else
                            {
                                return false;
                            }
                            break;

                        // The header names must appear in exact order, each as its own token. Any
                        // deviation fails the parse. After the last name the machine returns to
                        // STATE_START, ready for rows.
                        case ParseState.STATE_INSTRUMENT_HEADER1:
                            if (0 == string.Compare(szElementPair, "Description", true))
                            {
                                nParseState = ParseState.STATE_INSTRUMENT_HEADER2;
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case ParseState.STATE_INSTRUMENT_HEADER2:
                            if (0 == string.Compare(szElementPair, "Serial", true))
                            {
                                nParseState = ParseState.STATE_INSTRUMENT_HEADER3;
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case ParseState.STATE_INSTRUMENT_HEADER3:
                            if (0 == string.Compare(szElementPair, "CalDate", true))
                            {
                                nParseState = ParseState.STATE_INSTRUMENT_HEADER4;
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case ParseState.STATE_INSTRUMENT_HEADER4:
                            if (0 == string.Compare(szElementPair, "CalDue", true))
                            {
                                // The instrument header is complete. Example of a whole header
                                // record: "HEADER|INSTRUMENTS|Description|Serial|CalDate|CalDue".
                                nParseState = ParseState.STATE_START;
                            }
                            else
                            {
                                return false;
                            }
                            break;

                        // Frequency header check. Example of a whole record:
                        // "HEADER|FREQUENCIES|Value|Uncertainty|HighLimit|LowLimit|Status".
                        case ParseState.STATE_FREQUENCY_HEADER1:
                            if (0 == string.Compare(szElementPair, "Value", true))
                            {
                                nParseState = ParseState.STATE_FREQUENCY_HEADER2;
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case ParseState.STATE_FREQUENCY_HEADER2:
                            if (0 == string.Compare(szElementPair, "Uncertainty", true))
                            {
                                nParseState = ParseState.STATE_FREQUENCY_HEADER3;
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case ParseState.STATE_FREQUENCY_HEADER3:
                            if (0 == string.Compare(szElementPair, "HighLimit", true))
                            {
                                nParseState = ParseState.STATE_FREQUENCY_HEADER4;
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case ParseState.STATE_FREQUENCY_HEADER4:
                            if (0 == string.Compare(szElementPair, "LowLimit", true))
                            {
                                nParseState = ParseState.STATE_FREQUENCY_HEADER5;
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case ParseState.STATE_FREQUENCY_HEADER5:
                            if (0 == string.Compare(szElementPair, "Status", true))
                            {
                                // The frequency header is complete; HOST_CALIBRATION rows are now
                                // read as six frequency cells.
                                nParseState = ParseState.STATE_START;
                            }
                            else
                            {
                                return false;
                            }
                            break;

                        // An instrument row has five cells after HOST_CALIBRATION. Example:
                        // "HOST_CALIBRATION|M1|Meter|S9|d1|d2" gives Model M1, Description Meter,
                        // Serial S9, CalDate d1 and CalDue d2.
                        case ParseState.STATE_INSTRUMENT_MODEL:
                            cElementInfo.Model = szElementPair;
                            nParseState = ParseState.STATE_INSTRUMENT_DESCRIPTION;
                            break;

                        case ParseState.STATE_INSTRUMENT_DESCRIPTION:
                            cElementInfo.Description = szElementPair;
                            nParseState = ParseState.STATE_INSTRUMENT_SERIAL;
                            break;

                        case ParseState.STATE_INSTRUMENT_SERIAL:
                            cElementInfo.Serial = szElementPair;
                            nParseState = ParseState.STATE_INSTRUMENT_CALDATE;
                            break;

                        case ParseState.STATE_INSTRUMENT_CALDATE:
                            cElementInfo.CalDate = szElementPair;
                            nParseState = ParseState.STATE_INSTRUMENT_CALDUE;
                            break;

                        // The row is added only when its last cell arrives. If the text ends
                        // partway through a row, that row is dropped and the method still returns
                        // true.
                        case ParseState.STATE_INSTRUMENT_CALDUE:
                            cElementInfo.CalDue = szElementPair;
                            m_cInstruments.Add(new Instrument(cElementInfo));
                            nParseState = ParseState.STATE_START;
                            break;

                        // A frequency row has six cells after HOST_CALIBRATION: Freq, Value,
                        // Uncertainty, HighLimit, LowLimit, Status.
                        case ParseState.STATE_FREQUENCY_ID:
                            cFrequency.Freq = szElementPair;
                            nParseState = ParseState.STATE_FREQUENCY_VALUE;
                            break;

                        case ParseState.STATE_FREQUENCY_VALUE:
                            cFrequency.Value = szElementPair;
                            nParseState = ParseState.STATE_FREQUENCY_UNCERTAINTY;
                            break;

                        case ParseState.STATE_FREQUENCY_UNCERTAINTY:
                            cFrequency.Uncertainty = szElementPair;
                            nParseState = ParseState.STATE_FREQUENCY_HIGHLIMIT;
                            break;

                        case ParseState.STATE_FREQUENCY_HIGHLIMIT:
                            cFrequency.HighLimit = szElementPair;
                            nParseState = ParseState.STATE_FREQUENCY_LOWLIMIT;
                            break;

                        case ParseState.STATE_FREQUENCY_LOWLIMIT:
                            cFrequency.LowLimit = szElementPair;
                            nParseState = ParseState.STATE_FREQUENCY_STATUS;
                            break;

                        // The last cell completes the frequency row, which is added to the list
                        // before returning to STATE_START.
                        case ParseState.STATE_FREQUENCY_STATUS:
                            cFrequency.Status = szElementPair;
                            m_cFrequencies.Add(new Frequency(cFrequency));
                            nParseState = ParseState.STATE_START;
                            break;

                        // Any state without a case of its own ends the parse as a failure.
                        default:
                            return false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception ends the parse. Fields and rows read before the failing token are
                // kept and not rolled back.
                ExceptionLog.Instance.Write("Error with parsing calibration string", ex);
                return false;
            }
            // Reached when every token has been used, even if the machine stopped partway through
            // a record.
            return true;
        }

        /// <summary>
        /// Loads the report from an XML document laid out under a CalibrationData element. Every
        /// path starts with "//", so it searches the whole document, not just from the navigator's
        /// position. The text fields are overwritten, while rows are added to the existing lists
        /// because Clear is not called. If any expected element is missing, SelectSingleNode gives
        /// null and reading Value throws. The exception is logged, and the fields and rows read
        /// before it stay as they are.
        /// </summary>
        public void ReadXML(XPathNavigator xmlNavigator)
        {

            try
            {
                // The element names differ from the property names in places: TechID fills
                // TechnicianID, Humidity fills RelativeHumidity, and MRXVersion fills ITCCVersion.
                SerialNumber = xmlNavigator.SelectSingleNode("//CalibrationData/SerialNumber").Value;
                CalibrationDate = xmlNavigator.SelectSingleNode("//CalibrationData/CalibrationDate").Value;
                Product = xmlNavigator.SelectSingleNode("//CalibrationData/Product").Value;
                TechnicianID = xmlNavigator.SelectSingleNode("//CalibrationData/TechID").Value;
                Location1 = xmlNavigator.SelectSingleNode("//CalibrationData/Location1").Value;
                Location2 = xmlNavigator.SelectSingleNode("//CalibrationData/Location2").Value;
                Location3 = xmlNavigator.SelectSingleNode("//CalibrationData/Location3").Value;
                Location4 = xmlNavigator.SelectSingleNode("//CalibrationData/Location4").Value;
                Location5 = xmlNavigator.SelectSingleNode("//CalibrationData/Location5").Value;
                Temperature = xmlNavigator.SelectSingleNode("//CalibrationData/Temperature").Value;
                RelativeHumidity = xmlNavigator.SelectSingleNode("//CalibrationData/Humidity").Value;
                SequenceFile = xmlNavigator.SelectSingleNode("//CalibrationData/SequenceFile").Value;
                ITCCVersion = xmlNavigator.SelectSingleNode("//CalibrationData/MRXVersion").Value;
                RigID = xmlNavigator.SelectSingleNode("//CalibrationData/RigID").Value;
                RigDescription = xmlNavigator.SelectSingleNode("//CalibrationData/RigDescription").Value;

                // Each Model element's text is the name of a sibling element that holds that
                // instrument's details. Example: a Model of "M1" is looked up as
                // Instruments/M1/Description, Instruments/M1/Serial, and so on.
                XPathExpression xPathExpression = xmlNavigator.Compile("//CalibrationData/InstrumentCalibrationData/Instruments/Model");
                XPathNodeIterator xpathIterator = xmlNavigator.Select(xPathExpression);
                while (xpathIterator.MoveNext())
                {
                    // The clone is a navigator separate from the iterator. Reading its value, and
                    // the lookups below, which go through xmlNavigator, do not move the iterator.
                    XPathNavigator xpathNode = xpathIterator.Current.Clone();
                    Instrument currentInstrument = new Instrument();
                    currentInstrument.Model = xpathNode.Value;

                    string element = string.Empty;
                    // The model text is placed straight into the XPath. Text that is not a valid
                    // element name makes the query throw, which ends the load through the catch.
                    // When two Model elements share a name, SelectSingleNode returns the first
                    // match, so both instruments get the same details.
                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Instruments/{0}/Description", currentInstrument.Model);
                    currentInstrument.Description = xmlNavigator.SelectSingleNode(element).Value;

                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Instruments/{0}/Serial", currentInstrument.Model);
                    currentInstrument.Serial = xmlNavigator.SelectSingleNode(element).Value;

                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Instruments/{0}/CalDate", currentInstrument.Model);
                    currentInstrument.CalDate = xmlNavigator.SelectSingleNode(element).Value;

                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Instruments/{0}/CalDue", currentInstrument.Model);
                    currentInstrument.CalDue = xmlNavigator.SelectSingleNode(element).Value;

                    // Added as a new Instrument built from the local one, in document order.
                    m_cInstruments.Add(new Instrument(currentInstrument));
                }
                
                // Frequencies use the same scheme as instruments: each Freq element's text names
                // the sibling element that holds its Value, Uncertainty, HighLimit, LowLimit and
                // Status.
                XPathExpression xPathFreqExpression = xmlNavigator.Compile("//CalibrationData/InstrumentCalibrationData/Frequencies/Freq");
                XPathNodeIterator xpathFreqIterator = xmlNavigator.Select(xPathFreqExpression);
                while (xpathFreqIterator.MoveNext())
                {
                    XPathNavigator xpathNode = xpathFreqIterator.Current.Clone();
                    Frequency currentFrequency = new Frequency();
                    currentFrequency.Freq = xpathNode.Value;
                    
                    string element = string.Empty;
                    // The same rules apply as for models: the Freq text must be a valid element
                    // name, and repeated names resolve to the first match.
                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Frequencies/{0}/Value", currentFrequency.Freq);
                    currentFrequency.Value = xmlNavigator.SelectSingleNode(element).Value;
                    
                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Frequencies/{0}/Uncertainty", currentFrequency.Freq);
                    currentFrequency.Uncertainty = xmlNavigator.SelectSingleNode(element).Value;
                    
                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Frequencies/{0}/HighLimit", currentFrequency.Freq);
                    currentFrequency.HighLimit = xmlNavigator.SelectSingleNode(element).Value;
                    
                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Frequencies/{0}/LowLimit", currentFrequency.Freq);
                    currentFrequency.LowLimit = xmlNavigator.SelectSingleNode(element).Value;
                    
                    element = string.Format("//CalibrationData/InstrumentCalibrationData/Frequencies/{0}/Status", currentFrequency.Freq);
                    currentFrequency.Status = xmlNavigator.SelectSingleNode(element).Value;
                    
                    // Added in document order, after all instruments have been added.
                    m_cFrequencies.Add(new Frequency(currentFrequency));
                }
            }
            catch (System.Exception ex)
            {
                // Logged only. The caller gets no signal that the load stopped early.
                ExceptionLog.Instance.Write("Error with parsing calibration string", ex);
            }
        }

        /// <summary>
        /// Builds an XML fragment: fourteen text elements, one per line in a fixed order, then each
        /// instrument's own XML inside InstrumentCalibrationData, then each frequency's XML inside
        /// a separate Frequencies element. The fragment has no enclosing root element, and
        /// SerialNumber is not among the written elements. Returns an empty string if any step
        /// throws.
        /// </summary>
        public string WriteXML()
        {
            string szXMLDoc;
            try
            {
                // Each line comes from XMLWriteFormat. Example: a Product of "X" writes
                // "<Product>X</Product>" followed by a newline.
                szXMLDoc = XMLWriteFormat("CalibrationDate", CalibrationDate)
                        + XMLWriteFormat("Product", Product)
                        + XMLWriteFormat("TechID", TechnicianID)
                        + XMLWriteFormat("Location1", Location1)
                        + XMLWriteFormat("Location2", Location2)
                        + XMLWriteFormat("Location3", Location3)
                        + XMLWriteFormat("Location4", Location4)
                        + XMLWriteFormat("Location5", Location5)
                        + XMLWriteFormat("Temperature", Temperature)
                        + XMLWriteFormat("Humidity", RelativeHumidity)
                        + XMLWriteFormat("SequenceFile", SequenceFile)
                        + XMLWriteFormat("MRXVersion", ITCCVersion)
                        + XMLWriteFormat("RigID", RigID)
                        + XMLWriteFormat("RigDescription", RigDescription)
                        + "<InstrumentCalibrationData>" + System.Environment.NewLine;

                // Rows are written in list order, using the index accessors and the count
                // properties.
                for (int n = 0; n < this.InstrumentCount; n++)
                {
                    szXMLDoc += this.InstrumentAt(n).WriteXML();
                }

                // Closes the instrument block and opens the frequency block as its sibling, not
                // inside it.
                szXMLDoc +=
                    "</InstrumentCalibrationData>" + System.Environment.NewLine +
                    "<Frequencies>" + System.Environment.NewLine;

                for (int n = 0; n < this.FrequencyCount; n++)
                {
                    szXMLDoc += this.FrequencyAt(n).WriteXML();
                }

                szXMLDoc +=
                    "</Frequencies>" + System.Environment.NewLine;

                return szXMLDoc;
            }
            catch (System.Exception ex)
            {
                ExceptionLog.Instance.Write("Error writing Calibration to XML", ex);
                // Logged, and the caller receives an empty string instead of a partial fragment.
                return string.Empty;
            }
        }

        /// <summary>
        /// Wraps a value in an opening and closing tag named by szKey, followed by
        /// Environment.NewLine. A null value formats as an empty element, for example
        /// "&lt;Location2&gt;&lt;/Location2&gt;".
        /// </summary>
        private string XMLWriteFormat(string szKey, string szValue)
        {
            string retVal = string.Empty;
            try
            {
                // The format uses {0} for both the opening and the closing tag name, so the key
                // only needs to be passed once for that.
                retVal =
                    string.Format("<{0}>{1}</{0}>" + System.Environment.NewLine,
                                    szKey, szValue, szKey);

                return retVal;
            }
            catch (System.Exception ex)
            {
                ExceptionLog.Instance.Write("Error", ex);
                // A failure here gives an empty line, and WriteXML goes on without that element.
                return string.Empty;
            }
        }

        //system calibrator serial number
        public string SerialNumber 
        {
            // Filled by the SN key in the delimited text or by the SerialNumber element in XML.
            // WriteXML does not output it.
            get { return m_szSerialNumber; }
            set { m_szSerialNumber = value; }
        }

        //Calibration date
        public string CalibrationDate
        {
            // From the delimited text this holds the eight-character token with a space inserted.
            // From XML it holds the element text unchanged.
            get { return m_szCalibrationDate; }
            set { m_szCalibrationDate = value; }
        }

        //Product name
        public string Product
        {
            get { return m_szProduct; }
            set { m_szProduct = value; }
        }

        //Technician name
        public string TechnicianID
        {
            get { return m_szTechnicianID; }
            set { m_szTechnicianID = value; }
        }

        //Location where report is generated
        public string Location1
        {
            get { return m_szLocation1; }
            set { m_szLocation1 = value; }
        }

        //Location where report is generated
        public string Location2
        {
            get { return m_szLocation2; }
            set { m_szLocation2 = value; }
        }

        //Location where report is generated
        public string Location3
        {
            get { return m_szLocation3; }
            set { m_szLocation3 = value; }
        }

        //Location where report is generated
        public string Location4
        {
            get { return m_szLocation4; }
            set { m_szLocation4 = value; }
        }

        //Location where report is generated
        public string Location5
        {
            get { return m_szLocation5; }
            set { m_szLocation5 = value; }
        }

        //Temperature where report is generated
        public string Temperature
        {
            get { return m_szTemperature; }
            set { m_szTemperature = value; }
        }

        //Relative Humidity where report is generated
        public string RelativeHumidity
        {
            get { return m_szRelativeHumidity; }
            set { m_szRelativeHumidity = value; }
        }

        //Sequence file that was run
        public string SequenceFile
        {
            get { return m_szSequenceFile; }
            set { m_szSequenceFile = value; }
        }

        //version of ITCC software used to generate calibration
        public string ITCCVersion
        {
            get { return m_szITCCVersion; }
            set { m_szITCCVersion = value; }
        }

        //rig id
        public string RigID
        {
            get { return m_szRigID; }
            set { m_szRigID = value; }
        }

        //rig description
        public string RigDescription
        {
            get { return m_szRigDescription; }
            set { m_szRigDescription = value; }
        }

        // The rig's instruments, as the calibration history stores and lists them
        public List<Instrument> Instrument
        {
            // Returns the live list, not a copy. Adding or removing through it changes what
            // WriteXML outputs and what InstrumentCount reports.
            get { return m_cInstruments; }
        }

        public Instrument InstrumentAt(int nIndex)
        {
            // Uses the List indexer: an index below zero or at or beyond InstrumentCount throws
            // ArgumentOutOfRangeException. The valid range is 0 to InstrumentCount - 1.
            return m_cInstruments[nIndex];
        }

        //number of instruments in the report
        public int InstrumentCount 
        { 
            // WriteXML uses this as the loop bound for InstrumentAt.
            get { return m_cInstruments.Count; } 
        }

        public Frequency FrequencyAt(int nIndex)
        {
            // Same range rule as InstrumentAt: 0 to FrequencyCount - 1, otherwise
            // ArgumentOutOfRangeException.
            return m_cFrequencies[nIndex];
        }

        //number of frequencies in the report
        public int FrequencyCount
        {
            // WriteXML uses this as the loop bound for FrequencyAt. There is no public property
            // for the frequency list itself.
            get { return m_cFrequencies.Count; }
        }
    }
}
