using System;
using System.Collections.Generic;
using CALVERENCommon.CALVERENSurveyData;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.CALVERENData
{
    public class SurveyData
    {

        #region Private Data
        /// <summary>
        /// Instance object
        /// </summary>
        private static SurveyData instance = null;

        /// <summary>
        /// status of the survey
        /// </summary>
        private bool status = false;

        /// <summary>
        /// Start stop
        /// </summary>
        private bool bCancel = false;

        /// <summary>
        /// Delete survey on STOP Button
        /// </summary>
        private bool bDeleteData = false;

        /// <summary>
        /// List of unit lavel survey data
        /// </summary>
        private List<UnitSurveyData> unitSurveyData;

        /// <summary>
        /// Description of the survey
        /// </summary>
        private string surveyDescription;

        /// <summary>
        /// Chart time date time
        /// </summary>
        private DateTime dateTime;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        private SurveyData()
        {
            status = false;
            bCancel = false;
            bDeleteData = false;
            unitSurveyData = new List<UnitSurveyData>();
            surveyDescription = string.Empty;
            dateTime = new DateTime();
        }
        #endregion

        #region Properites
        /// <summary>
        /// Singleton Object
        /// </summary>
        public static SurveyData Instance
        {
            get {
                if (instance == null)
                    instance = new SurveyData();
                return instance;
            }
        }     

        /// <summary>
        /// clear data
        /// </summary>
        public void Clear()
        {
            try
            {
                status = false;
                bCancel = false;
                bDeleteData = false;
                foreach (UnitSurveyData item in unitSurveyData)
                {
                    item.Clear();
                }
                unitSurveyData.Clear();
                surveyDescription = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("NSAControlSurveyData clear", ex);
            }
        }
        /// <summary>
        /// status of survey
        /// </summary>
        public bool Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// cancel flag of survey
        /// </summary>
        public bool Cancel
        {
            get { return bCancel; }
            set { bCancel = value; }
        }

        /// <summary>
        /// Set in START button and reset in Stop button
        /// </summary>
        public bool DeleteData
        {
            get { return bDeleteData; }
            set { bDeleteData=value; }
        }

        /// <summary>
        /// unitSurveyData
        /// </summary>
        public List<UnitSurveyData> UnitSurveyData
        {
            get { return unitSurveyData; }
            set { unitSurveyData = value; }
        }

        /// <summary>
        /// Description of the survey
        /// </summary>
        public string SurveyDescription
        {
            get { return surveyDescription; }
            set { surveyDescription = value; }
        }

        /// <summary>
        /// Date and time of the chart
        /// </summary>
        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }
        #endregion Properites

    }
}
