/*
 * Holds the language-file tag names of the EMS validation and related messages as string
 * constants. Each value is the key a lookup uses.
 */
namespace ValtaVan.CALVERENMessage
{
    //==============================================================================
    // The language-file tags of the EMS validation messages; they are looked up
    // with no text of their own (Clean), so only the language file gives them one
    //==============================================================================
    public static class LanguageTagName
    {
        /// <summary>
        /// Only the string values matter to a lookup, and they need not match the member names, as
        /// MsgEmsValidationSucessful and MsgThereIsAProblemVeltarelEms show. Changing a value means
        /// changing the language file too.
        /// </summary>
        public const string MsgWebServerNotConnectCaption = "MSG_WEB_SERVER_NOT_CONNECT_CAPTION";
        public const string MsgNotDefaultThreshold = "MSG_NOT_DEFAULT_THRESHOLD";
        public const string ManualCmdPowerOnResetLogUpdateSuccessMsg = "MANUAL_CMD_POWER_ON_RESET_LOG_UPDATE_SUCCESS_MSG";
        public const string ManualCmdPowerOnResetLogUpdateFailedMsg = "MANUAL_CMD_POWER_ON_RESET_LOG_UPDATE_FAILED_MSG";
        public const string MsgIoControllerNotReset = "MSG_IO_CONTROLLER_NOT_RESET";
        public const string PCMPageLabelCommLinkSuccessMsg = "PCM_PAGE_LABEL_COMM_LINK_SUCCESS_MSG";
        public const string MsgEmsValidationFailed = "MSG_EMS_VALIDATION_FAILED";
        public const string MsgEmsValidationSucessful = "MSG_EMS_VALIDATION_SUCCESSFUL";
        public const string MsgEmsValidationMarginal = "MSG_EMS_VALIDATION_MARGINAL";
        public const string MsgSelfTestFaultFrequency = "MSG_SELF_TEST_FAULT_FREQUENCY";
        public const string MsgThereIsAProblemVeltarelEms = "MSG_THERE_IS_A_PROBLEM_EMS";
    }

    public static class LanguageTagData
    {
        public const string Clean = "";
    }
}
