#region Using directives

using System;
using System.Windows.Forms;

using CALVERENCommon.ExceptionLog;
using CALVERENCommon.USBInterface;
using ValtaVan.SystemMessageData;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.LanguageData;                                     

#endregion

namespace ValtaVan.CALVERENMessage
{

    /// <summary>
    /// Class for sending a command to the DUT to perform an emergency response system validation.
    /// </summary>
    public class EmsValidationMessage : ValidationMessage
    {        
        #region Constants
        private const int EmsAddressBase = 0x4000;
        private const int EmsAddressLimit = 0x5FFF;
        private const int EmsDataOffset1 = 0x100;
        private const int EmsDataOffset2 = 0x120;
        private const int EmsDataOffset3 = 0x140;
        private const int EmsDataOffset4 = 0x200;
        private const int EmsDataOffset5 = 0x220;
        private const int EmsSelfTestDataOffset = 0x240;
        private const int EmsDataOffset7 = 0x520;
        private const int EmsDataOffset8 = 0x540;
        #endregion

        #region Fields
        private float selfTestLowThreshold;
        private float selfTestMediumThreshold;
        private float selfTestHighThreshold;
        #endregion

        #region Enumerations
        #region enum MarkerType
        /// <summary>Locate marker types.</summary>
        public enum MarkerType
        {
            /// <summary>None.</summary>
            OMNI_MARKER_UNUSED = 0,
            /// <summary>Power.</summary>
            OMNI_MARKER_POWER,
            /// <summary>Water.</summary>
            OMNI_MARKER_WATER,
            /// <summary>PDE Power.</summary>
            OMNI_MARKER_PDE_POWER,
            /// <summary>Sanitary.</summary>
            OMNI_MARKER_SANITARY,
            /// <summary>Telephone.</summary>
            OMNI_MARKER_TELEPHONE,
            /// <summary>Gas.</summary>
            OMNI_MARKER_GAS,
            /// <summary>Cable Television.</summary>
            OMNI_MARKER_CATV,
            /// <summary>Non-potable.</summary>
            OMNI_MARKER_NON_POTABLE,
            /// <summary>PFR Power.</summary>
            OMNI_MARKER_PFR_POWER,
            /// <summary>Maximum enumeration value.</summary>
            OMNI_MARKER_MAX,
            /// <summary>Undefined.</summary>
            UNDEFINED               
        }
        #endregion
        #region enum MarkerGain
        /// <summary>Locate marker gains.</summary>
        public enum MarkerGain
        {
            /// <summary>Low.</summary>
            LOW = 0,
            /// <summary>Medium.</summary>
            MED,
            /// <summary>High.</summary>
            HIGH,
            /// <summary>Undefined.</summary>
            UNDEFINED              
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the EMS validation message class.
        /// </summary>        
        public EmsValidationMessage()
        {
            //Set the default threshold values for the LS depth probe.
            selfTestLowThreshold = 0.02F;
            selfTestMediumThreshold = 0.01F;
            selfTestHighThreshold = 0.01F;            
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sends the command to perform an emergency response system validation.
        /// </summary>
        /// <param name="emsValidationData">The returned detection data for the emergency response system validation.</param>
        /// <returns>A value of 0 if the validation sequence completes; otherwise, a non-zero value.</returns>
        public int Send(ref CALVERENCommon.CALVERENCalibrationData.EmsValidationData emsValidationData)
        {
            int returnValue = 0;
            try
            {                
                string systemCaption = string.Empty;
                string systemMessageText;

                //Check if the Web Server is not connected.
                if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                {
                    //Get the string tags for the title and message text for a system message.
                    systemCaption = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgWebServerNotConnectCaption, LanguageTagData.Clean);
                    systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgNotDefaultThreshold, LanguageTagData.Clean);
                    //Display a system message.
                    MessageBox.Show(systemMessageText, systemCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                string thresholdValue = string.Empty;
                string thresholdType = string.Empty;
                //Get the LS depth probe threshold values for the emergency response system from the database.
                int queryResult = WebServiceInterface.Instance.GetSystemRecord("ls_threshold_standard", ref thresholdValue, ref thresholdType);
                if (queryResult != -1) selfTestLowThreshold = Convert.ToSingle(thresholdValue, System.Globalization.CultureInfo.InvariantCulture);
                queryResult = WebServiceInterface.Instance.GetSystemRecord("ls_threshold_marginal", ref thresholdValue, ref thresholdType);
                if (queryResult != -1) selfTestMediumThreshold = Convert.ToSingle(thresholdValue, System.Globalization.CultureInfo.InvariantCulture);
                queryResult = WebServiceInterface.Instance.GetSystemRecord("ls_threshold_premium", ref thresholdValue, ref thresholdType);
                if (queryResult != -1) selfTestHighThreshold = Convert.ToSingle(thresholdValue, System.Globalization.CultureInfo.InvariantCulture);               

                System.Threading.Thread.Sleep(1000);

                //3X self test data                
                uint selfTestData = 0;
                uint emsSelfTestAddressBase = 0x4000;
                uint emsSelfTestDataAddressOffset = 0x240; //576
                //Get the estimated EMS fault frequency.
                queryResult = ReadValue(emsSelfTestAddressBase + emsSelfTestDataAddressOffset, ref selfTestData);
                int estimatedFaultFrequency = (int)selfTestData;

                #region console writeline
                Console.WriteLine("\r\n=========== Emergency Response System Self Test Data (3X) ===========");
                Console.WriteLine("\r\nEstimated fault frequency: " + estimatedFaultFrequency);
                #endregion

                //Low                                                                                
                //Get the EMS self test data (3X) for low.
                emsSelfTestDataAddressOffset += 2;
                queryResult = ReadValue(emsSelfTestAddressBase + emsSelfTestDataAddressOffset, ref selfTestData);
                emsValidationData.SelfTestLowTopLL = selfTestData - (selfTestData * selfTestLowThreshold);
                emsValidationData.SelfTestLowTopHL = selfTestData + (selfTestData * selfTestLowThreshold);
                
                #region console writeline
                Console.WriteLine("\r\nData received remote is received: " + emsValidationData.SelfTestLowTopLL + " AND " + emsValidationData.SelfTestLowTopHL);
                Console.WriteLine("\r\n" + selfTestData + " X SelfTestLowThreshold = " + selfTestLowThreshold);
                #endregion

                emsSelfTestDataAddressOffset += 2;
                queryResult = ReadValue(emsSelfTestAddressBase + emsSelfTestDataAddressOffset, ref selfTestData);
                emsValidationData.SelfTestLowBottomLL = selfTestData - (selfTestData * selfTestLowThreshold);
                emsValidationData.SelfTestLowBottomHL = selfTestData + (selfTestData * selfTestLowThreshold);

                #region console writeline
                Console.WriteLine("\r\nData received remote is received: " + emsValidationData.SelfTestLowBottomLL + " AND " + emsValidationData.SelfTestLowBottomHL);
                Console.WriteLine("\r\n" + selfTestData + " X SelfTestLowThreshold = " + selfTestLowThreshold);
                #endregion

                //Medium                
                emsSelfTestDataAddressOffset += 2;
                queryResult = ReadValue(emsSelfTestAddressBase + emsSelfTestDataAddressOffset, ref selfTestData);
                emsValidationData.SelfTestMediumLL = selfTestData - (selfTestData * selfTestMediumThreshold);
                emsValidationData.SelfTestMediumHL = selfTestData + (selfTestData * selfTestMediumThreshold);

                #region console writeline
                Console.WriteLine("\r\nData received remote is received: " + emsValidationData.SelfTestMediumLL + " AND " + emsValidationData.SelfTestMediumHL);
                Console.WriteLine("\r\n" + selfTestData + " X SelfTestMediumThreshold = " + selfTestMediumThreshold);
                #endregion

                //High
                emsSelfTestDataAddressOffset += 2;                          
                emsSelfTestDataAddressOffset += 2;                
                queryResult = ReadValue(emsSelfTestAddressBase + emsSelfTestDataAddressOffset, ref selfTestData);
                emsValidationData.SelfTestHighLL = selfTestData - (selfTestData * selfTestHighThreshold);
                emsValidationData.SelfTestHighHL = selfTestData + (selfTestData * selfTestHighThreshold);

                #region console writeline
                Console.WriteLine("\r\nData received remote is received: " + emsValidationData.SelfTestHighLL + " AND " + emsValidationData.SelfTestHighHL);
                Console.WriteLine("\r\n" + selfTestData + " X SelfTestHighThreshold = " + selfTestHighThreshold);
                #endregion

                //Note: Power down the framework. The framework will power back up by reading the I/O controller.

                //See if there was a power on alarm.            
                uint powerOnAlarmState = 0;
                queryResult = GetPowerUpAlarmStatus(ref powerOnAlarmState);

                //Check if there is a power on alarm.
                if (powerOnAlarmState == 1)
                {
                    //Get the string tags for the title and message text for a system message.
                    systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.ManualCmdPowerOnResetLogUpdateSuccessMsg, LanguageTagData.Clean);
                    SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                }
                //No power on alarm.
                else
                {
                    //Check if the Web Server is connected before displaying a system message.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.ManualCmdPowerOnResetLogUpdateFailedMsg, LanguageTagData.Clean);
                        //Display a system message to the technician.
                        MessageBox.Show(systemMessageText, systemCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    //Get the power on alarm state again.
                    queryResult = GetPowerUpAlarmStatus(ref powerOnAlarmState);
                    //Check if there is a power on alarm.
                    if (powerOnAlarmState == 1)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.ManualCmdPowerOnResetLogUpdateSuccessMsg, LanguageTagData.Clean);
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }
                    //No power on alarm.
                    else
                    {
                        //Check if the Web Server is connected before displaying a system message.
                        if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                        {
                            //Get the string tags for the title and message text for a system message.
                            systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.ManualCmdPowerOnResetLogUpdateFailedMsg, LanguageTagData.Clean);
                            SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                        }
                    }
                }

                //Power down the framework. The framework will power back up by reading the data acquisition board with an 
                //I/O reset.
                queryResult = SendFrmwrkCntrlMessage(true);

                System.Threading.Thread.Sleep(500);

                //Note:  Do not wait for the framework I/O controller to reset. Check for the framework I/O reset to occur. 
                //This will save time in doing the EMS validation.
            
                //Check for the framework initialized flag.  The flag gets cleared on I/O reset.
                uint initializedFlag = 0;
                int tryLimit = 5;
                do
                {
                    queryResult = GetInitializedFlagStatus(ref initializedFlag);
                    --tryLimit;
                    //Pause for one second for another try to check for the I/O reset.
                    System.Threading.Thread.Sleep(1000);

                } while (initializedFlag != 0 && tryLimit > 0);

                //Check if the I/O controller was not reset.
                if (initializedFlag != 0)
                {
                    //Check if the Web Server is connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgIoControllerNotReset, LanguageTagData.Clean);
                        //Display a system message.                    
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);

                        emsValidationData.BootStatus = false;
                    }
                    //Web Server is connected.
                    else
                    {
                        emsValidationData.BootStatus = true;
                    }
                }
                //The I/O controller was reset.
                else
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.PCMPageLabelCommLinkSuccessMsg, LanguageTagData.Clean);
                        //Display a system message.                    
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }

                    emsValidationData.BootStatus = true;                                     
                }

                #region console writeline
                Console.WriteLine("\r\nBoot status: " + emsValidationData.BootStatus);
                #endregion

                //Initialize the marker type.
                MarkerType markerType = MarkerType.UNDEFINED;

                //Initialize the masking and worst gain ratio data.
                uint maskingData = 0;
                uint worstGainRatio = 0;
                
                //Set the Locate Marker type to the maximum enumeration value.
                queryResult = SetLocateMarkerType(MarkerType.OMNI_MARKER_MAX);

                //Set the Locate Marker gain to low.
                queryResult = SetLocateMarkerGain(MarkerGain.LOW);
                
                //Wait 4 seconds.
                System.Threading.Thread.Sleep(4000);

                //Get the Locate Marker data.
                uint detectionDataTop = 0;
                uint detectionDataBottom = 0;                
                queryResult = GetLocateMarkerData(ref detectionDataTop, ref detectionDataBottom, ref worstGainRatio, ref maskingData, ref markerType);
                //Set the detection data to return the the function caller.
                emsValidationData.LowTopResult = detectionDataTop;
                emsValidationData.LowBottomResult = detectionDataBottom;                               
                
                //Check if the value is within the warning threshold.
                if ((emsValidationData.LowTopResult < emsValidationData.SelfTestLowTopLL) || 
                    (emsValidationData.LowTopResult > emsValidationData.SelfTestLowTopHL))
                {
                    //Check if the Web Server is not connected before a displaying system message.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationFailed, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                        emsValidationData.LowTopStatus = false;
                    }
                    //Web Server is connected.
                    else
                    {
                        //Down load data so that server
                        //can do a self test validation.
                        emsValidationData.LowTopStatus = true;
                    }
                }
                //The value is within limits.
                else
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationSucessful, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }
                    emsValidationData.LowTopStatus = true;
                }

                //Check if the value is within the warning threshold.
                if ((emsValidationData.LowBottomResult < emsValidationData.SelfTestLowBottomLL) ||
                    (emsValidationData.LowBottomResult > emsValidationData.SelfTestLowBottomHL))
                {
                    //Check if the Web Server is not connected before a displaying system message.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationFailed, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                        emsValidationData.LowBottomStatus = false;
                    }
                    //Web Server is connected.
                    else
                    {
                        //Down load data so that server
                        //can do a self test validation.
                        emsValidationData.LowBottomStatus = true;
                    }
                }
                //The value is within limits.
                else
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationSucessful, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }
                    emsValidationData.LowBottomStatus = true;
                }

                #region console writeline
                Console.WriteLine("\r\nResult top received: " + emsValidationData.LowTopResult + " " + emsValidationData.LowTopStatus);
                Console.WriteLine("\r\nResult bottom received: " + emsValidationData.LowBottomResult + " " + emsValidationData.LowBottomStatus);
                #endregion

                //Set the Locate Marker type to Gas.
                queryResult = SetLocateMarkerType(MarkerType.OMNI_MARKER_GAS);

                //Set the Locate Marker gain to medium.
                queryResult = SetLocateMarkerGain(MarkerGain.MED);               

                //Estimted EMS fault frequency.
                float estimatedFaultFrequencyinHz = (float)(150 * 1000 * 1000) / (estimatedFaultFrequency + 1); //(2* 75E6)/(estimatedFaultFrequency + 1)
                systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgSelfTestFaultFrequency, LanguageTagData.Clean);
                SystemMessageData.SytemMessageData.Instance.Text(systemMessageText + estimatedFaultFrequencyinHz.ToString(), SystemMessageData.SytemMessageData.Message.Information);

                //Set the self test madium gain.
                if (SendSelfTest((uint)estimatedFaultFrequency / 2, 1) != 0)
                {
                    systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgThereIsAProblemVeltarelEms, LanguageTagData.Clean);
                    SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                    //Stop fault.
                    SendSelfTest(0, 0);
                }

                //Wait 4 seconds.
                System.Threading.Thread.Sleep(4000);

                //Get the Locate Marker data.                
                queryResult = GetLocateMarkerData(ref detectionDataTop, ref detectionDataBottom, ref worstGainRatio, ref maskingData, ref markerType);
                //Set the detection data to return the the function caller.
                emsValidationData.MediumTopResult = detectionDataTop;
                emsValidationData.MediumBottomResult = detectionDataBottom;
                emsValidationData.MediumTopStatus = true;
                
                //Check if the value is within the warning threshold.
                if ((emsValidationData.MediumTopResult < emsValidationData.SelfTestMediumLL) ||
                    (emsValidationData.MediumTopResult > emsValidationData.SelfTestMediumHL))
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationMarginal, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                        emsValidationData.MediumTopStatus = false;
                    }                    
                }
                //The value is within limits.
                else
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationSucessful, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }                    
                }

                emsValidationData.MediumBottomStatus = true;

                //Check if the value is within the warning threshold.
                if ((emsValidationData.MediumBottomResult < emsValidationData.SelfTestMediumLL) ||
                    (emsValidationData.MediumBottomResult > emsValidationData.SelfTestMediumHL))
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationMarginal, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                        emsValidationData.MediumBottomStatus = false;
                    }
                }
                //The value is within limits.
                else
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationSucessful, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }                    
                }

                #region console writeline
                Console.WriteLine("\r\nResult received: " + emsValidationData.MediumTopResult + " " + emsValidationData.MediumTopStatus);
                Console.WriteLine("\r\nResult received: " + emsValidationData.MediumBottomResult + " " + emsValidationData.MediumBottomStatus);
                #endregion

                //Set the Locate Marker gain to high.
                queryResult = SetLocateMarkerGain(MarkerGain.HIGH);
                                
                //Wait 4 seconds.
                System.Threading.Thread.Sleep(4000);

                //Get the Locate Marker data.
                queryResult = GetLocateMarkerData(ref detectionDataTop, ref detectionDataBottom, ref worstGainRatio, ref maskingData, ref markerType);
                //Set the detection data to the to return the the function caller.
                emsValidationData.HighTopResult = detectionDataTop;
                emsValidationData.HighBottomResult = detectionDataBottom;
                emsValidationData.HighTopStatus = true;

                //Check if the value is within the warning threshold.
                if ((emsValidationData.HighTopResult < emsValidationData.SelfTestHighLL) ||
                    (emsValidationData.HighTopResult > emsValidationData.SelfTestHighHL))
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationFailed, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                        emsValidationData.HighTopStatus = false;
                    }
                    
                }
                //The value is within limits.
                else
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationSucessful, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }                    
                }

                emsValidationData.HighBottomStatus = true;

                //Check if the value is within the warning threshold.
                if ((emsValidationData.HighBottomResult < emsValidationData.SelfTestHighLL) ||
                        (emsValidationData.HighBottomResult > emsValidationData.SelfTestHighHL))
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationFailed, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Error);
                        emsValidationData.HighBottomStatus = false;
                    }
                }
                //The value is within limits.
                else
                {
                    //Check if the Web Server is not connected.
                    if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.False)
                    {
                        //Get the string tags for the title and message text for a system message.
                        systemMessageText = LanguageData.Instance.GetTagFromName(LanguageTagName.MsgEmsValidationSucessful, LanguageTagData.Clean);
                        //Display a system message. 
                        SystemMessageData.SytemMessageData.Instance.Text(systemMessageText, SystemMessageData.SytemMessageData.Message.Information);
                    }
                }

                #region console writeline
                Console.WriteLine("\r\nResult received: " + emsValidationData.HighTopResult + " " + emsValidationData.HighTopStatus);
                Console.WriteLine("\r\nResult received: " + emsValidationData.HighBottomResult + " " + emsValidationData.HighBottomStatus);
                #endregion

                //Send the framework control message with the power down state cleared.
                queryResult = SendFrmwrkCntrlMessage(false);

                //Stop fault.
                SendSelfTest(0, 0);

                System.Threading.Thread.Sleep(500);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Emergency Response System self tes failed ", ex);
                returnValue = -1;
            }
            return returnValue;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sends a command to check if there was a framework power on alarm.
        /// </summary>
        /// <param name="powerUpAlarmState">Powered up alarm status.</param>
        /// <returns>A value of 0 if the command is successfully send; otherwise, return a USB error value.</returns>
        private Int32 GetPowerUpAlarmStatus(ref uint powerUpAlarmState)
        {
            Int32 returnValue = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint commandLength = 0x04;  //Length does not include command and length byte.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandByte, (uint)3);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandLength, commandLength);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandValue, (uint)0x025F);  //Power on alarm status.
                returnValue = USBInterface.SendCommand();
                //Check if there is a USB I/O error.
                if (returnValue != 0)
                {
                   return returnValue;
                }
                uint responseLength = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandLength);
                if (responseLength != commandLength)
                {
                    Console.WriteLine("Length does not match. Recieved " + responseLength + " expected: " + commandLength);
                }

                powerUpAlarmState = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandValue);
            }
            catch(Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Get power up alarm error.  ", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Sends a command to check the framework controller initialized flag.
        /// </summary>
        /// <param name="initializedFlagState">Initialized flag status.</param>
        /// <returns>A value of 0 if the command is successfully send; otherwise, return a USB error value.</returns>
        private Int32 GetInitializedFlagStatus(ref uint initializedFlagState)
        {
            Int32 returnValue = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint commandLength = 0x04;  //Length does not include command and length byte.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandByte, (uint)3);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandLength, commandLength);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandValue, (uint)0x0262);  //Initialized flag status.
                returnValue = USBInterface.SendCommand();
                
                //Check if there is a USB I/O error.
                if (returnValue != 0)
                {
                    return returnValue;
                }
                uint responseLength = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandLength);
                if (responseLength != commandLength)
                {
                    Console.WriteLine("Length does not match. Recieved " + responseLength + " expected: " + commandLength);
                }
                
                initializedFlagState = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandValue);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Get initialized flag status error.  ", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Sends a command to toggle the DUT controller to power up and power down the DUT.  The
        /// PDE will read the I/O controller after a power up.
        /// </summary>
        /// <param name="powerDown">Power state.</param>
        /// <returns>A value of 0 if the command is successfully send; otherwise, return a USB error value.</returns>
        private Int32 SendFrmwrkCntrlMessage(bool powerDown)
        {
            Int32 returnValue = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint commandLength = 0x03;  //Length does not include command and length byte.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandByte, (uint)4);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandLength, commandLength);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandValue, (uint)0x0261);  //Framework control.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandParameter1, (uint)(powerDown == true ? 1 : 0));  //Power state.

                returnValue = USBInterface.SendCommand();
                //Check if there is a USB I/O error.
                if (returnValue != 0)
                {
                    return returnValue;
                }
                uint responseLength = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandLength);
                if (responseLength != commandLength)
                {
                    Console.WriteLine("Length does not match. Recieved " + responseLength + " expected: " + commandLength);
                }
                
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Send framework control message error.  ", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Sends a command to set the locate marker type to use for the detection.
        /// </summary>
        /// <param name="markerType">Locate Marker Type.</param>
        /// <returns>A value of 0 if the command is successfully send; otherwise, return a USB error value.</returns>
        private Int32 SetLocateMarkerType(MarkerType markerType)
        {
            Int32 returnValue = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint commandLength = 0x03;  //Length does not include command and length byte.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandByte, (uint)4);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandLength, commandLength);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandValue, (uint)0x0263);  //Locate marker type.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandParameter1, (uint)markerType);
                //Send thhe message.                
                returnValue = USBInterface.SendCommand();
                //Check if there is a USB I/O error.
                if (returnValue != 0)
                {
                    return returnValue;
                }
                uint responseLength = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandLength);
                if (responseLength != commandLength)
                {
                    Console.WriteLine("Length does not match. Recieved " + responseLength + " expected: " + commandLength);
                }
                
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Set locate marker type error.  ", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Sends a command to set the locate marker gain to use for the detection.
        /// </summary>
        /// <param name="markerGain">Locate Marker Gain.</param>
        /// <returns>A value of 0 if the command is successfully send; otherwise, return a USB error value.</returns>
        private Int32 SetLocateMarkerGain(MarkerGain markerGain)
        {
            Int32 returnValue = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint commandLength = 0x03;  //Length does not include command and length byte.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandByte, (uint)4);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandLength, commandLength);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandValue, (uint)0x0265);    //Locate marker gain.                
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandParameter1, (uint)markerGain);
                //Send the message.                
                returnValue = USBInterface.SendCommand();
                //Check if there is a USB I/O error.
                if (returnValue != 0)
                {
                    return returnValue;
                }
                uint responseLength = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandLength);
                if (responseLength != commandLength)
                {
                    Console.WriteLine("Length does not match. Recieved " + responseLength + " expected: " + commandLength);
                }
                
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Set locate marker gain error.  ", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Sends a command to get the Locate Marker data from the DUT.
        /// </summary>
        /// <param name="detectionDataTop">Backup switch top detection data: 0 - 255.</param>
        /// <param name="detectionDataBottom">Backup switch bottom detection data: 0 - 255.</param>
        /// <param name="worstGainRatio">Worst gain ratio: 0 - 255.</param>
        /// <param name="maskingData">Masking: 0 - 255.</param>
        /// <param name="markerType">The locate marker type.</param>
        /// <returns>A value of 0 if the command is successfully send; otherwise, return a USB error value.</returns>
        private Int32 GetLocateMarkerData(ref uint detectionDataTop, ref uint detectionDataBottom, ref uint worstGainRatio, ref uint maskingData, ref MarkerType markerType)
        {
            Int32 returnValue = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint commandLength = 0x08;  //Length does not include command and length byte.
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandByte, (uint)3);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandLength, commandLength);
                USBInterface.SetCommandMessage(CommandMessageOffset.CommandValue, (uint)0x0264);    //Locate marker data.
                returnValue = USBInterface.SendCommand();
                //Check if there is a USB I/O error.
                if (returnValue != 0)
                {
                    return returnValue;
                }
                uint responseLength = USBInterface.GetResponseMessage(ResponseMessageOffset.CommandLength);
                if (responseLength != commandLength)
                {
                    Console.WriteLine("Length does not match. Recieved " + responseLength + " expected: " + commandLength);
                }
                
                int responseOffset = ResponseMessageOffset.CommandParameter1;
                markerType = (MarkerType)USBInterface.GetResponseMessage(responseOffset++);
                detectionDataTop = USBInterface.GetResponseMessage(responseOffset++);
                detectionDataBottom = USBInterface.GetResponseMessage(responseOffset++);
                worstGainRatio = USBInterface.GetResponseMessage(responseOffset++);
                maskingData = USBInterface.GetResponseMessage(responseOffset);

            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Get locate marker data error.  ", ex);
            }
            return returnValue;
        }
        #endregion
    }
}
