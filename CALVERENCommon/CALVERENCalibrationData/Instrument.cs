/*
 * Holds the details of one instrument as strings: model, description, serial number, calibration
 * date and due date. It renders these as an XML fragment. Both constructors assign through the
 * properties: the default one leaves every value empty, and the copy constructor takes all five
 * from another Instrument. WriteXML escapes each value before inserting it. If building the text
 * throws, it logs the exception through the shared ExceptionLog instance and returns an empty
 * string instead of failing.
 */
#region Using Directives

using System;

#endregion

namespace CALVERENCommon.CALVERENCalibrationData
{
    public class Instrument
    {
        #region Private Members

        /// <summary>
        /// The dates are kept as text, so no format, and no order between CalDate and CalDue, is
        /// enforced.
        /// </summary>
        private string mszModel;
        private string mszDescription;
        private string mszSerial;
        private string mszCalDate;
        private string mszCalDue;

        #endregion

        #region Constructors

        //********************************************************************
        //********************************************************************
        public Instrument()
        {
            //-----------------------
            Model = String.Empty;
            // Empty starting values mean WriteXML on a fresh object produces empty Model, Desc,
            // Serial, CalDate and CalDue elements.
            Description = String.Empty;
            Serial = String.Empty;
            CalDate = String.Empty;
            CalDue = String.Empty;

            //-----------------------
        }// end Instrument

        #endregion

        #region Public Methods
        //********************************************************************
        //********************************************************************
        public Instrument(Instrument i)
        {
            //-----------------------
            Model = i.Model;
            // i must not be null, since each line reads one of its properties.
            Description = i.Description;
            Serial = i.Serial;
            CalDate = i.CalDate;
            CalDue = i.CalDue;

            //-----------------------
        }// end Instrument

        //********************************************************************
        //********************************************************************
        public String WriteXML()
        {
            //-----------------------
            String strXMLout = String.Empty;
            //-----------------------
            try
            {
                // SecurityElement.Escape turns <, >, &, quote and apostrophe into entities, so a
                // Description of "A&B" becomes "A&amp;B" and cannot break the markup. Description
                // is written under the shorter tag Desc.
                strXMLout = String.Format
                (
                    "<Instrument>" +
                    "<Model>{0}</Model>" + Environment.NewLine +
                    "<Desc>{1}</Desc>" + Environment.NewLine +
                    "<Serial>{2}</Serial>" + Environment.NewLine +
                    "<CalDate>{3}</CalDate>" + Environment.NewLine +
                    "<CalDue>{4}</CalDue>" + Environment.NewLine +
                    "</Instrument>" + Environment.NewLine,
                    System.Security.SecurityElement.Escape(Model), System.Security.SecurityElement.Escape(Description),
                    System.Security.SecurityElement.Escape(Serial), System.Security.SecurityElement.Escape(CalDate),
                    System.Security.SecurityElement.Escape(CalDue)
                );
            }
            catch (Exception e)
            {
                // The empty return tells the caller that no entry was produced; the exception
                // itself is only recorded in the log, not rethrown.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Error Writing Instrument Entry", e);
                return String.Empty;
            }
            return strXMLout;
        }

        #endregion

        #region Properties

        //********************************************************************
        //********************************************************************
        public string Model
        {
            // These are plain pass-through properties with no checks; the stored text stays
            // unescaped, and only WriteXML's output is escaped.
            get { return mszModel; }
            set { mszModel = value; }
        }

        //********************************************************************
        //********************************************************************
        public string Description
        {
            get { return mszDescription; }
            set { mszDescription = value; }
        }

        //********************************************************************
        //********************************************************************
        public string Serial
        {
            get { return mszSerial; }
            set { mszSerial = value; }
        }

        //********************************************************************
        //********************************************************************
        public string CalDate
        {
            get { return mszCalDate; }
            set { mszCalDate = value; }
        }

        //********************************************************************
        //********************************************************************
        public string CalDue
        {
            get { return mszCalDue; }
            set { mszCalDue = value; }
        }

        #endregion
    }
}
