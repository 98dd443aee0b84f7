/*
 * Writes the locator settings edited in the menu editor to the EEPROM of a USB-connected device on
 * a worker thread, and reports progress through the system message log. Run checks the USB link
 * and battery, then WriteConfiguration01 checks the editor state against the product's menu
 * configuration. If those checks pass, it calls the block writers in a fixed order: modes,
 * antennas, two marker tables, global radio settings, one of two menu-and-log layouts, and custom
 * frequencies. Several blocks carry a checksum built here as a wrapping sum of their values, and
 * each writer catches and logs its own exceptions. Run sets MenuEditorData.Instance.Status true at
 * the start and several failure paths clear it. When Run ends, the owning form is notified on its
 * UI thread.
 */
namespace ValtaVan.CALVERENThread
{
    using CALVERENCommon;
    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.LanguageData;
    using ValtaVan.Classes.Hardware.Locator;
    using CALVERENCommon.USBInterface;
    using CALVERENCommon.WebServiceInterface;
    using ValtaVan.MenuForm;
    using ValtaVan.CALVERENData;
    using ValtaVan.CALVERENMessage;
    using ValtaVan.SystemMessageData;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Holds the stop events and the owning form passed in by its creator; Run is the entry point
    /// and, besides the constructor, the only public member.
    /// </summary>
    public class SettingWriteThread
    {
        private const uint TIMEOUT_MS = 1000;
        private const uint WAIT_INTERVAL_MS = 50;
        /// <summary>
        /// Start of the custom-frequency block, which is written as a count word followed by five
        /// frequency words, 24 bytes in all.
        /// </summary>
        private const uint CUSTOM_FREQUENCIES_INDEX = EepromMessage.EE_ADR_CUSTOM_FREQ;
        /// <summary>
        /// Written as the first word of the custom-frequency block, matching the five slots read
        /// from the form.
        /// </summary>
        private const uint CUSTOM_FREQUENCIES_COUNT = 5;
        /// <summary>
        /// Used as the address of the 4-byte checksum of the five flagged frequency words; the
        /// count itself goes into the main block.
        /// </summary>
        private const uint CUSTOM_FREQUENCIES_COUNT_INDEX = 2328;
        /// <summary>
        /// EEPROM addresses of the primary and secondary marker tables, each written as nine values
        /// followed by their sum.
        /// </summary>
        private const uint MARKERS_INDEX = 0x600;
        private const uint SECOND_MARKERS_INDEX = 0x610;
        private const byte MODE_COUNT_PDC = 7;
        private const byte MODE_COUNT_PDA = 6;
        /// <summary>
        /// Signalled by the owner to request a stop; WaitTime checks it without blocking.
        /// </summary>
        private ManualResetEvent m_stopping;
        /// <summary>
        /// Set by WaitTime once a stop request has been seen, so the owner can wait on it.
        /// </summary>
        private ManualResetEvent m_stopped;
        /// <summary>
        /// May be null; Run checks it before the completion callback, and
        /// SaveCustomFrequenciesConfiguration reads the custom-frequency control from it.
        /// </summary>
        private ValtaVan.MenuForm.MenuForm m_menuForm;

        public SettingWriteThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, ValtaVan.MenuForm.MenuForm form)
        {
            this.m_stopping = eventStop;
            this.m_stopped = eventStopped;
            this.m_menuForm = form;
        }

        /// <summary>
        /// Status is set true up front and cleared on the USB and battery failure paths, and
        /// WriteConfiguration01 may clear it too. Exceptions are logged, not rethrown, and the
        /// finally block posts the closing message and calls the form's completion delegate, so the
        /// form hears of the end even after a failure.
        /// </summary>
        public void Run()
        {
            try
            {
                string text;
                string tfName;
                string message;
                text = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_22");
                SytemMessageData.Instance.Text(text, SytemMessageData.Message.Information);
                MenuEditorData.Instance.Status = true;
                int res;
                res = 0;
                // Nothing can be written without a device on USB; the else branch reports that and
                // clears Status.
                if(USBInterface.GetConnected())
                {
                    text = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_27");
                    SytemMessageData.Instance.Text(text, SytemMessageData.Message.Information);
                    // A missing web service is only reported here and writing goes on, but marker
                    // validation, the Tracker mode trim and custom-frequency saving all depend on
                    // this state later.
                    if(WebServiceInterface.WebServiceConnected != WebServiceInterface.WebServiceConnectedEnum.Connected)
                    {
                        text = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_91");
                        SytemMessageData.Instance.Text(text, SytemMessageData.Message.Information);
                    }

                    // The battery test must pass before any EEPROM write; a false result posts
                    // warnings and clears Status instead of writing.
                    bool b = USBMessage.BatteryTest(false, ref res);

                    if (b == false)
                    {
                        tfName = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_21");
                        message = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_23");
                        SytemMessageData.Instance.Text(tfName, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                        MenuEditorData.Instance.Status = false;
                    }
                    else
                    {
                        res = this.WriteConfiguration01();
                    }
                }
                else
                {
                    tfName = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_24");
                    message = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_26");
                    SytemMessageData.Instance.Text(tfName, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                    MenuEditorData.Instance.Status = false;
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("SettingWriteThread::Run", exception);
            }
            finally
            {
                string str4 = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_31");
                SytemMessageData.Instance.Text(str4, SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                // Invoke runs the delegate on the form's UI thread and blocks this thread until it
                // returns; the checks skip it when there is no form or no window handle.
                if ((this.m_menuForm != null) && this.m_menuForm.IsHandleCreated)
                {
                    this.m_menuForm.Invoke(this.m_menuForm.mWriteSettingThreadFinished);
                }
            }
        }



        /// <summary>
        /// Checks the editor state and, only if every check passes, writes all blocks in order.
        /// Returns 0 on every path; the outcome is reported through messages and Status.
        /// </summary>
        private int WriteConfiguration01()
        {
            int result = 0;
            try
            {

                List<MenuConfiguration> list = MenuEditorData.Instance.MenuConfiguration;
                // Picks the menu configuration whose ID equals the connected unit's product type.
                // If none matches, Find returns null, the next line throws, and the catch below
                // logs it and clears Status.
                MenuConfiguration mc = list.Find(delegate(MenuConfiguration m) { return m.ID == ValtaVan.ConnectionManager.ProductTypeInfo.Instance.UnitHeader.ProductType; });

                // The editor's RDMDisplay must equal that of the product's configuration;
                // otherwise nothing is written and Status is cleared.
                if (MenuEditorData.Instance.MenuConfigurationValue.RDMDisplay == mc.RDMDisplay)
                {
                    {
                        // Runs before the checks below, which read LocatorSetting.Instance; mc is
                        // passed by reference, so this call may replace it.
                        MenuEditorData.Instance.WriteLocatorSettings(ref mc);

                        // Becomes true when a check fails, and any true value skips all writes
                        // below. It also keeps STRING_25 from being posted twice when both checks
                        // fail.
                        bool writeGlobal = false;

                        if (LocatorSetting.Instance.AnyModeEnabled == false)
                        {
                            string text = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_25");
                            SytemMessageData.Instance.Text(text, SytemMessageData.Message.Error);
                            text = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_29");
                            SytemMessageData.Instance.Text(text, SytemMessageData.Message.Error);

                            writeGlobal = true;
                        }

                        // An empty marker selection blocks writing only when the web service is
                        // NotConnected; in any other state it is accepted.
                        if (LocatorSetting.Instance.MarkerEnabledData.AnyMarkerEnabled == false
                            && (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.NotConnected))
                        {
                            if (writeGlobal == false)
                            {
                                string text = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_25");
                                SytemMessageData.Instance.Text(text, SytemMessageData.Message.Error);
                            }
                            string text2 = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_30");
                            SytemMessageData.Instance.Text(text2, SytemMessageData.Message.Error);

                            writeGlobal = true;
                        }

                        if (writeGlobal == false)
                        {
                            // For Tracker products with the web service connected, the last
                            // CustomFrequencies.Count mode flags are cut off before writing.
                            // Example: 12 flags and 5 custom frequencies give RemoveRange(7, 5),
                            // which leaves 7. This changes the shared list, and a count larger
                            // than the list throws into the outer catch.
                            if (mc.Product.StartsWith("Tracker") && WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.Connected)
                            {
                                int setToZero = LocatorSetting.Instance.ModeEnabledFlags.Count;
                                LocatorSetting.Instance.ModeEnabledFlags.RemoveRange(setToZero - LocatorSetting.Instance.CustomFrequencies.Count, LocatorSetting.Instance.CustomFrequencies.Count);
                            }

                            // Writes go in this order, and each writer swallows its own
                            // exceptions, so a failed block does not stop the next one.
                            WriteModes01(LocatorSetting.Instance.ModeEnabledFlags);
                            WriteAntenna01(LocatorSetting.Instance.AntennaEnabledFlags);
                            WriteMarkers01(LocatorSetting.Instance.MarkerEnabledData);
                            WriteSecondMarkers01(LocatorSetting.Instance.MarkerEnabledEnabledData);

                                WriteRadio01(LocatorSetting.Instance.GlobalModeData);
                                // GpsMode is copied into MenuAndLogData before either menu-and-log
                                // writer runs, because both layouts put it in byte 7.
                                LocatorSetting.Instance.MenuAndLogData.GpsMode = LocatorSetting.Instance.GlobalModeData.GpsMode;
                                // LGT, Tracker and Navigator products use the 14-byte layout,
                                // which also holds compass state and arrow type, so those are
                                // copied in first. Every other product gets the 11-byte layout
                                // plus a separate compass write.
                                if (mc.Product.StartsWith("LGT") || mc.Product.StartsWith("Tracker") || mc.Product.StartsWith("Navigator"))
                                {
                                    LocatorSetting.Instance.MenuAndLogData.CompassState = LocatorSetting.Instance.GlobalModeData.Compass;
                                    LocatorSetting.Instance.MenuAndLogData.ArrowType = LocatorSetting.Instance.GlobalModeData.PeakPlusArrowType;
                                    WriteMenuAndLogSettings01Pdc(LocatorSetting.Instance.MenuAndLogData);
                                }
                                else
                                {
                                    WriteMenuAndLogSettings01Pda(LocatorSetting.Instance.MenuAndLogData);
                                    WriteCompass01(LocatorSetting.Instance.GlobalModeData.Compass);
                                }
                                // Runs last and reads the form's custom-frequency control
                                // directly; it returns without writing when the web service is
                                // NotConnected.
                                SaveCustomFrequenciesConfiguration();
                            
                        }
                    }
                }
                else
                {
                    // The RDMDisplay mismatch is reported as an error and stops before any EEPROM
                    // access.
                    string txt = LanguageData.Instance.GetTagFromName("MenuEditorForm", "STRING_28");
                    SytemMessageData.Instance.Text(txt, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    MenuEditorData.Instance.Status = false;
                }
            }
            catch (Exception exception)
            {
                // Any exception escaping the steps above, including a missing configuration, ends
                // the write and clears Status.
                ExceptionLog.Instance.Write("SettingWriteThread::Run", exception);
                MenuEditorData.Instance.Status = false;
            }
            return result;
        }



        /// <summary>
        /// Writes the mode enable flags as one list at the enablement address, with no padding or
        /// checksum; for Tracker products the list may already be shortened.
        /// </summary>
        private void WriteModes01(List<uint> modes)
        {
            try
            {
                EepromMessage.Write(EepromMessage.EE_ADR_ENABLEMENT, modes);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteModes01", exception);
            }
        }

        /// <summary>
        /// Builds ten words: the nine marker values in fixed order, then their sum, which wraps
        /// modulo 2^32 in the default unchecked context. Example: Power 1, Gas 1 and the rest 0
        /// give [1,0,0,0,0,1,0,0,0,2].
        /// </summary>
        private void WriteMarkers01(MarkerData primary)
        {
            try
            {
                uint num = 0;
                List<uint> list = new List<uint>();
                list.Add(primary.Power);
                num += primary.Power;
                list.Add(primary.Water);
                num += primary.Water;
                list.Add(primary.PDEPower);
                num += primary.PDEPower;
                list.Add(primary.Sanitary);
                num += primary.Sanitary;
                list.Add(primary.Telephone);
                num += primary.Telephone;
                list.Add(primary.Gas);
                num += primary.Gas;
                list.Add(primary.Catv);
                num += primary.Catv;
                list.Add(primary.NonPotable);
                num += primary.NonPotable;
                list.Add(primary.PFRPower);
                num += primary.PFRPower;
                list.Add(num);
                EepromMessage.Write(MARKERS_INDEX, list);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteMarkers01", exception);
            }
        }

        /// <summary>
        /// Same ten-word layout and sum as WriteMarkers01, written to the secondary table address.
        /// </summary>
        private void WriteSecondMarkers01(MarkerData secondary)
        {
            try
            {
                uint num = 0;
                List<uint> list = new List<uint>();
                list.Add(secondary.Power);
                num += secondary.Power;
                list.Add(secondary.Water);
                num += secondary.Water;
                list.Add(secondary.PDEPower);
                num += secondary.PDEPower;
                list.Add(secondary.Sanitary);
                num += secondary.Sanitary;
                list.Add(secondary.Telephone);
                num += secondary.Telephone;
                list.Add(secondary.Gas);
                num += secondary.Gas;
                list.Add(secondary.Catv);
                num += secondary.Catv;
                list.Add(secondary.NonPotable);
                num += secondary.NonPotable;
                list.Add(secondary.PFRPower);
                num += secondary.PFRPower;
                list.Add(num);
                EepromMessage.Write(SECOND_MARKERS_INDEX, list);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteSecondMarkers01", exception);
            }
        }

        /// <summary>
        /// Pads the list with zeros up to four entries before writing, and writes longer lists
        /// whole. The zeros are added to the caller's list, so AntennaEnabledFlags itself grows.
        /// Example: [1,0] becomes [1,0,0,0].
        /// </summary>
        private void WriteAntenna01(List<uint> list)
        {
            try
            {
                while (list.Count < 4)
                {
                    list.Add(0);
                }
                EepromMessage.Write(EepromMessage.EE_ADR_AERIAL_EN, list);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteAntenna01", exception);
            }
        }        
        
        /// <summary>
        /// Same padding and write as WriteAntenna01, under the same log tag.
        /// </summary>
        private void WriteAntenna02(List<uint> list)
        {
            try
            {
                while (list.Count < 4)
                {
                    list.Add(0);
                }
                EepromMessage.Write(EepromMessage.EE_ADR_AERIAL_EN, list);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteAntenna01", exception);
            }
        }

        /// <summary>
        /// Writes ten global settings one by one to addresses 0 to 9, each cut to its low byte, and
        /// a one-byte sum of them to address 15. The sum is kept in a byte, so it wraps modulo 256.
        /// Example: PcmMode 1, Volume 3, Language 2 and the rest 0 give 6; values 200 and 100 would
        /// give 44.
        /// </summary>
        private void WriteRadio01(GlobalModeData radio)
        {
            try
            {
                byte pcm = 0;
                pcm += (byte)radio.PcmMode;
                pcm += (byte)radio.RD8k1Mode;
                pcm += (byte)radio.Volume;
                pcm += (byte)radio.PowerFrequency;
                pcm += (byte)radio.ActiveType;
                pcm += (byte)radio.Measure;
                pcm += (byte)radio.DepthUnits;
                pcm += (byte)radio.BatteryType;
                pcm += (byte)radio.StrikeAlert;
                pcm += (byte)radio.Language;

                EepromMessage.Write(0, (uint)(byte)radio.PcmMode);
                EepromMessage.Write(1, (uint)(byte)radio.RD8k1Mode);
                EepromMessage.Write(2, (uint)(byte)radio.Volume);
                EepromMessage.Write(3, (uint)(byte)radio.PowerFrequency);
                EepromMessage.Write(4, (uint)(byte)radio.ActiveType);
                EepromMessage.Write(5, (uint)(byte)radio.Measure);
                EepromMessage.Write(6, (uint)(byte)radio.DepthUnits);
                EepromMessage.Write(7, (uint)(byte)radio.BatteryType);
                EepromMessage.Write(8, (uint)(byte)radio.StrikeAlert);
                EepromMessage.Write(9, (uint)(byte)radio.Language);
                EepromMessage.Write(15, (uint)pcm);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteRadio01", exception);
            }
        }

        /// <summary>
        /// Writes the low byte of p to the compass enable address and to address 2076, so both hold
        /// the same value.
        /// </summary>
        private void WriteCompass01(uint p)
        {
            try
            {
                EepromMessage.Write(EepromMessage.EE_ADR_COMPASS_EN, (uint)(byte)p);
                EepromMessage.Write(2076, (uint)(byte)p);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteRadio01", exception);
            }
        }

        /// <summary>
        /// 14-byte layout: thirteen settings, each cut to its low byte, in bytes 0 to 12, followed
        /// by a checksum byte.
        /// </summary>
        private void WriteMenuAndLogSettings01Pdc(MenuAndLogData md)
        {
            try{
                byte[] menuAndLog = new byte[14];
                menuAndLog[0] = (byte)md.BluetoothState;
                menuAndLog[1] = (byte)md.TransmiterPower;
                menuAndLog[2] = (byte)md.BluetoothClass;
                menuAndLog[3] = (byte)md.BluetoothProtocol;
                menuAndLog[4] = (byte)md.AssciiFormat;
                menuAndLog[5] = (byte)md.AssciiMData;
                menuAndLog[6] = (byte)md.LogPcPda;
                menuAndLog[7] = (byte)md.GpsMode;
                menuAndLog[8] = (byte)md.MarkerType;
                menuAndLog[9] = (byte)md.MarkerLoopState;
                menuAndLog[10] = (byte)md.ArrowType;
                menuAndLog[11] = (byte)md.CompassState;
                menuAndLog[12] = (byte)md.LogMode;

                // Sums bytes 0 to 12 into byte 13, which starts at zero in a new array. Stopping
                // before the last index keeps the checksum out of its own sum, and byte addition
                // wraps modulo 256. Example: bytes 1, 2 and 255 with the rest zero give 2.
                for (int i = 0; i < menuAndLog.Length - 1; i++)
                {
                    menuAndLog[13] += menuAndLog[i];
                }
                // Both layouts go to the same address; the explicit length makes the write 14
                // bytes here and 11 in the other layout.
                EepromMessage.Write(EepromMessage.EE_ADR_MENU_AND_LOG_MODE, menuAndLog, (uint)menuAndLog.Length);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteMenuAndLogSettings01Pdc", exception);
            }
        }

        /// <summary>
        /// 11-byte layout: the first ten fields of the 14-byte layout in the same positions, with
        /// the checksum in byte 10 and no arrow type, compass state or log mode.
        /// </summary>
        private void WriteMenuAndLogSettings01Pda(MenuAndLogData md)
        {
            try
            {
                byte[] menuAndLog = new byte[11];
                menuAndLog[0] = (byte)md.BluetoothState;
                menuAndLog[1] = (byte)md.TransmiterPower;
                menuAndLog[2] = (byte)md.BluetoothClass;
                menuAndLog[3] = (byte)md.BluetoothProtocol;
                menuAndLog[4] = (byte)md.AssciiFormat;
                menuAndLog[5] = (byte)md.AssciiMData;
                menuAndLog[6] = (byte)md.LogPcPda;
                menuAndLog[7] = (byte)md.GpsMode;
                menuAndLog[8] = (byte)md.MarkerType;
                menuAndLog[9] = (byte)md.MarkerLoopState;

                // Sums bytes 0 to 9 into byte 10, wrapping modulo 256.
                for (int i = 0; i < menuAndLog.Length - 1; i++)
                {
                    menuAndLog[10] += menuAndLog[i];
                }
                EepromMessage.Write(EepromMessage.EE_ADR_MENU_AND_LOG_MODE, menuAndLog, (uint)menuAndLog.Length);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WriteMenuAndLogSettings01Pda", exception);
            }
        }

        /// <summary>
        /// Stop check that does not block: it returns true and sets m_stopped if a stop was
        /// requested, and returns false otherwise or if the check throws.
        /// </summary>
        private bool WaitTime()
        {
            bool result;
            try
            {
                // A zero timeout makes WaitOne return at once with the event's current state; true
                // asks it to leave the synchronization context first.
                if(this.m_stopping.WaitOne(0, true))
                {
                    this.m_stopped.Set();
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("SettingWriteThread::WaitTime", exception);
                result = false;
            }
            return result;
        }



        /// <summary>
        /// Writes the five custom-frequency slots from the form, with type flags merged into each
        /// frequency word, then a separate checksum. Only the NotConnected state skips it; any
        /// other web service state goes ahead.
        /// </summary>
        private void SaveCustomFrequenciesConfiguration()
        {
            // Do not save if web service is not available.
            if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.NotConnected)
            {
                return;
            }

            try
            {
                CustomFrequency cf1;
                CustomFrequency cf2;
                CustomFrequency cf3;
                CustomFrequency cf4;
                CustomFrequency cf5;
                // Slots are numbered 1 to 5 in the control. Each local is a struct filled field by
                // field, so every field must be set before the list initializer below copies it.
                cf1.enabled = m_menuForm.customFrequenciesControl.IsEnabled(1);
                cf2.enabled = m_menuForm.customFrequenciesControl.IsEnabled(2);
                cf3.enabled = m_menuForm.customFrequenciesControl.IsEnabled(3);
                cf4.enabled = m_menuForm.customFrequenciesControl.IsEnabled(4);
                cf5.enabled = m_menuForm.customFrequenciesControl.IsEnabled(5);
                cf1.frequency = m_menuForm.customFrequenciesControl.GetFrequency(1);
                cf2.frequency = m_menuForm.customFrequenciesControl.GetFrequency(2);
                cf3.frequency = m_menuForm.customFrequenciesControl.GetFrequency(3);
                cf4.frequency = m_menuForm.customFrequenciesControl.GetFrequency(4);
                cf5.frequency = m_menuForm.customFrequenciesControl.GetFrequency(5);

                // Take the sonde/cd selections
                cf1.sonde_line = m_menuForm.customFrequenciesControl.IsSonde(1);
                cf2.sonde_line = m_menuForm.customFrequenciesControl.IsSonde(2);
                cf3.sonde_line = m_menuForm.customFrequenciesControl.IsSonde(3);
                cf4.sonde_line = m_menuForm.customFrequenciesControl.IsSonde(4);
                cf5.sonde_line = m_menuForm.customFrequenciesControl.IsSonde(5);

                cf1.cd_enabled = m_menuForm.customFrequenciesControl.IsCheckedCD(1);
                cf2.cd_enabled = m_menuForm.customFrequenciesControl.IsCheckedCD(2);
                cf3.cd_enabled = m_menuForm.customFrequenciesControl.IsCheckedCD(3);
                cf4.cd_enabled = m_menuForm.customFrequenciesControl.IsCheckedCD(4);
                cf5.cd_enabled = m_menuForm.customFrequenciesControl.IsCheckedCD(5);

                // Prepare cf1 value to write into device
                if (m_menuForm.customFrequenciesControl.IsSonde(1))
                {
                    // A sonde slot gets bits 31 and 30 and ignores CD; otherwise a CD-checked slot
                    // gets bit 29, and a plain slot keeps its raw value. The frequency must stay
                    // below 2^29 to remain apart from these flags. Example: 33000 (0x80E8) becomes
                    // 0xC00080E8 as a sonde and 0x200080E8 with CD.
                    cf1.frequency = (uint)cf1.frequency | (uint)Math.Pow(2, 31 /* Sonde has to be selected */) | (uint)Math.Pow(2, 30 /* Radio or Sonde has to be selected, here Sonde had been selected */);
                }
                else
                {
                    cf1.frequency = m_menuForm.customFrequenciesControl.IsCheckedCD(1) ? (uint)cf1.frequency | (uint)Math.Pow(2, 29 /* Radio has to be selected */) : (uint)cf1.frequency;
                }

                // Prepare cf2 value to write into device
                if (m_menuForm.customFrequenciesControl.IsSonde(2))
                {
                    // Same flag rules as slot 1; Math.Pow gives exact powers of two here, so each
                    // cast yields a single-bit mask.
                    cf2.frequency = (uint)cf2.frequency | (uint)Math.Pow(2, 31) | (uint)Math.Pow(2, 30);
                }
                else
                {
                    cf2.frequency = m_menuForm.customFrequenciesControl.IsCheckedCD(2) ? (uint)cf2.frequency | (uint)Math.Pow(2, 29) : (uint)cf2.frequency;
                }

                // Prepare cf3 value to write into device
                if (m_menuForm.customFrequenciesControl.IsSonde(3))
                {
                    cf3.frequency = (uint)cf3.frequency | (uint)Math.Pow(2, 31) | (uint)Math.Pow(2, 30);
                }
                else
                {
                    cf3.frequency = m_menuForm.customFrequenciesControl.IsCheckedCD(3) ? (uint)cf3.frequency | (uint)Math.Pow(2, 29) : (uint)cf3.frequency;
                }

                // Prepare cf4 value to write into device
                if (m_menuForm.customFrequenciesControl.IsSonde(4))
                {
                    cf4.frequency = (uint)cf4.frequency | (uint)Math.Pow(2, 31) | (uint)Math.Pow(2, 30);
                }
                else
                {
                    cf4.frequency = m_menuForm.customFrequenciesControl.IsCheckedCD(4) ? (uint)cf4.frequency | (uint)Math.Pow(2, 29) : (uint)cf4.frequency;
                }

                // Prepare cf5 value to write into device
                if (m_menuForm.customFrequenciesControl.IsSonde(5))
                {
                    cf5.frequency = (uint)cf5.frequency | (uint)Math.Pow(2, 31) | (uint)Math.Pow(2, 30);
                }
                else
                {
                    cf5.frequency = m_menuForm.customFrequenciesControl.IsCheckedCD(5) ? (uint)cf5.frequency | (uint)Math.Pow(2, 29) : (uint)cf5.frequency;
                }

                // The list holds copies of the structs taken after the flags were merged; only
                // each frequency word is written below.
                List<CustomFrequency> customFrequenciesConfigWithoutCount = new List<CustomFrequency>
                {
                    cf1,
                    cf2,
                    cf3,
                    cf4,
                    cf5
                };

                // Sum of the five flagged words, without the leading count. It wraps modulo 2^32,
                // so two sonde slots alone overflow. Example: 0xC00080E8 twice gives 0x800101D0.
                uint checksum = 0;

                List<uint> frequenciesInBytesWithCount = new List<uint>();
                // The count word comes first, giving six words: 5, then slots 1 to 5.
                frequenciesInBytesWithCount.Add(CUSTOM_FREQUENCIES_COUNT);
                foreach (var frequency in customFrequenciesConfigWithoutCount)
                {
                    checksum += frequency.frequency;
                    frequenciesInBytesWithCount.Add(frequency.frequency);
                }

                uint[] uintArray = frequenciesInBytesWithCount.ToArray();
                byte[] byteArray = new byte[uintArray.Length * 4];
                // BlockCopy copies the raw memory of the uint array, with its count given in
                // bytes, so each word lands in the platform's byte order; six words make 24 bytes.
                Buffer.BlockCopy(uintArray, 0, byteArray, 0, byteArray.Length);
                // Writes the count and the five frequency words as one 24-byte block.
                EepromMessage.Write(CUSTOM_FREQUENCIES_INDEX, byteArray, (uint)(uintArray.Length * 4));

                byte[] uintByteCheckSum = BitConverter.GetBytes(checksum);
                // The checksum goes to its own address as four bytes from BitConverter, also in
                // platform byte order, after the main block is written.
                EepromMessage.Write(CUSTOM_FREQUENCIES_COUNT_INDEX, uintByteCheckSum, 4);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("SettingWriteThread::SaveCustomFrequenciesConfiguration", exception);
            }
        }

    }
}
