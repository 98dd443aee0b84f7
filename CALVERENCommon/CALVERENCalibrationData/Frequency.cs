/*
 * Holds one calibration frequency point as six strings and turns it into an XML fragment. A new
 * object starts with every value set to String.Empty, and the copy constructor duplicates all six
 * values from another point. Strings are immutable, so later edits to either object do not affect
 * the other. WriteXML reads the properties and places each in its own child element of a Frequency
 * element, returning the text rather than writing it anywhere.
 */
#region Using Directives

using System;

#endregion

namespace CALVERENCommon.CALVERENCalibrationData
{
    public class Frequency
    {
        #region Private Members

        /// <summary>
        /// Both constructors assign these fields through the properties below.
        /// </summary>
        private string mszFreq;
        private string mszValue;
        private string mszUncertainty;
        private string mszHighLimit;
        private string mszLowLimit;
        private string mszStatus;

        #endregion

        #region Constructors

        //********************************************************************
        //********************************************************************
        public Frequency()
        {
            //-----------------------
            Freq = String.Empty;
            // Starting empty means WriteXML on a fresh object emits empty elements such as
            // <Value></Value>.
            Value = String.Empty;
            Uncertainty = String.Empty;
            HighLimit = String.Empty;
            LowLimit = String.Empty;
            Status = String.Empty;
            //-----------------------
        }// end Frequency

        #endregion

        #region Public Methods
        //********************************************************************
        //********************************************************************
        public Frequency(Frequency f)
        {
            //-----------------------
            Freq = f.Freq;
            // Like Freq above, every line reads from f, so f must not be null or a
            // NullReferenceException is thrown.
            Value = f.Value;
            Uncertainty = f.Uncertainty;
            HighLimit = f.HighLimit;
            LowLimit = f.LowLimit;
            Status = f.Status;
            //-----------------------
        }// end Frequency

        //********************************************************************
        //********************************************************************
        public String WriteXML()
        {
            //-----------------------
            String strXMLout = String.Empty;
            //-----------------------
            strXMLout = String.Format
                (
                    "<Frequency>" +
                    "<Freq>{0}</Freq>" + Environment.NewLine +
                    "<Value>{1}</Value>" + Environment.NewLine +
                    "<ExpU>{2}</ExpU>" + Environment.NewLine +
                    "<UpperL>{3}</UpperL>" + Environment.NewLine +
                    "<LowerL>{4}</LowerL>" + Environment.NewLine +
                    "<Status>{5}</Status>" + Environment.NewLine +
                    "</Frequency>" + Environment.NewLine,
                    Freq, Value, Uncertainty, HighLimit, LowLimit, Status
                );
            // Element names differ from property names: Uncertainty goes to ExpU, HighLimit to
            // UpperL and LowLimit to LowerL. Each child element is followed by Environment.NewLine
            // but the opening tag is not. So Freq "1000" and Value "0.5" give
            // "<Frequency><Freq>1000</Freq>", then "<Value>0.5</Value>" on the next line, and so
            // on down to "</Frequency>" with a trailing newline.
            return strXMLout;
        }

        #endregion

        #region Properties

        //********************************************************************
        //********************************************************************
        public string Freq
        {
            // The properties are plain pass-throughs with no checks, so null or any text is
            // accepted and stored unchanged.
            get { return mszFreq; }
            set { mszFreq = value; }
        }

        //********************************************************************
        //********************************************************************
        public string Value
        {
            get { return mszValue; }
            set { mszValue = value; }
        }

        //********************************************************************
        //********************************************************************
        public string Uncertainty
        {
            get { return mszUncertainty; }
            set { mszUncertainty = value; }
        }

        //********************************************************************
        //********************************************************************
        public string HighLimit
        {
            // The limits are text, so nothing here checks that the low limit lies below the high
            // one.
            get { return mszHighLimit; }
            set { mszHighLimit = value; }
        }

        //********************************************************************
        //********************************************************************
        public string LowLimit
        {
            get { return mszLowLimit; }
            set { mszLowLimit = value; }
        }

        //********************************************************************
        //********************************************************************
        public string Status
        {
            get { return mszStatus; }
            set { mszStatus = value; }
        }

        #endregion
    }
}
