/*
 * Holds the survey store most recently read for the data singleton. ReadSurveyFile passes
 * mSurveyData by ref to CALVERENSurveyData.Read, so whatever object Read leaves there is what
 * SurveyData returns afterwards.
 */
namespace CALVERENCommon.CALVERENData
{
    //==============================================================================
    // The surveys: the survey store last read (see CALVERENSurveyData)
    //==============================================================================
    public partial class CALVERENData
    {
        /// <summary>
        /// Starts as an empty store so SurveyData has an object to return before any file is read.
        /// </summary>
        private CALVERENSurveyData.CALVERENSurveyData mSurveyData = new CALVERENSurveyData.CALVERENSurveyData();

        public CALVERENSurveyData.CALVERENSurveyData SurveyData
        {
            get { return mSurveyData; }
        }

        public bool ReadSurveyFile(string szFileName)
        {
            return CALVERENSurveyData.CALVERENSurveyData.Read(szFileName, ref mSurveyData);
        }
    }
}
