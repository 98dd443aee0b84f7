/*
 * Keeps the menu editor's configuration state and copies option values both ways between it and
 * the shared LocatorSetting singleton. Two separate instances exist, and Instance picks one on
 * every access from the current web service connection state, so the two never share data.
 * WriteLocatorSettings walks the options of a given configuration, looks each one up in
 * menuConfigurationValue, and rebuilds LocatorSetting's flag lists and global and marker fields.
 * ReadLocatorSettings walks the same options and hands the flags back by position into the given
 * configuration. For this reason both methods need the same option order and the same page names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ValtaVan.MenuForm;
using ValtaVan.Classes.Hardware.Locator;
using ValtaVan.CALVERENThread;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENOptionData;
using CALVERENCommon.WebServiceInterface;

// Disables CS0414 - A referral field 'xxx' is assigned but never used
#pragma warning disable 414

namespace ValtaVan.CALVERENData
{
    /// <summary>
    /// Each setting is matched by its option key or its page name. Flags in the lists are matched
    /// only by position, so the order in which options are walked is part of the contract.
    /// </summary>
    public class MenuEditorData
    {
        public static MenuForm.MenuForm mForm;
        // The word in a model's product name that marks a pipe and cable locator
        public static string Pipe_CableKeyword = "PCM";
        /// <summary>
        /// Used while the web service reports WS_NO. The other instance is used in every other
        /// state, so switching the connection state changes which data callers see.
        /// </summary>
        static MenuEditorData instance = null;
        static MenuEditorData instanceWs = null;

        /// <summary>
        /// Backing field for Status. It is false after construction and after Clear, and only the
        /// Status setter makes it true.
        /// </summary>
        bool MenuConfigurationStatus;
        /// <summary>
        /// The configurations are exposed and replaced through the MenuConfiguration property.
        /// Clear empties each one before emptying the list.
        /// </summary>
        List<MenuConfiguration> menuConfigurationList;

        /// <summary>
        /// This is the source of the option values and availabilities that WriteLocatorSettings
        /// copies into LocatorSetting.
        /// </summary>
        MenuConfigurationValue menuConfigurationValue;
        /// <summary>
        /// Within this class it is only cleared and exposed through MenuSettingValue.
        /// </summary>
        MenuConfigurationValue menuSettingValue;

        /// <summary>
        /// The constructor is private, so objects are created only through Instance. If an
        /// exception is thrown here, it is logged and the object is still returned with any fields
        /// that were not yet set.
        /// </summary>
        private MenuEditorData()
        {
            try
            {
                this.MenuConfigurationStatus = false;
                this.menuConfigurationList = new List<MenuConfiguration>();
                menuConfigurationValue = new MenuConfigurationValue();
                menuSettingValue = new MenuConfigurationValue();
            }
            catch(Exception ex)
            {
                ExceptionLog.Instance.Write( "MenuEditorData::MenuEditorData() ", ex );
            }
        }

        /// <summary>
        /// The property of Instance method.
        /// </summary>
        public static MenuEditorData Instance
        {
            get
            {
                // Both branches create their object lazily on first use and return the same object
                // on later calls in that state.
                if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.WS_NO)
                {
                    if (null == instance)
                    {
                        instance = new MenuEditorData();
                    }    
                    return instance;
                }

                if (null == instanceWs)
                {
                    instanceWs = new MenuEditorData();
                }
                return instanceWs;
            }
        }

        /// <summary>
        /// Clear the data of MenuEditorData.
        /// </summary>
        public void Clear()
        {
            try
            {
                // Each configuration clears its own contents before the list drops its references
                // to them.
                foreach (MenuConfiguration menuCfg in menuConfigurationList)
                {
                   menuCfg.Clear();
                }
                this.menuConfigurationList.Clear();
                menuConfigurationValue.Clear();
                menuSettingValue.Clear();
                MenuConfigurationStatus = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write( "MenuEditorData::Clear() ", ex );
            }
        }

        public void CheckLocatorSettings(
            ref bool bMarkerEnabled,
            ref bool bLocatorEnabled)
        {
        }

        /// <summary>
        ///  Write the locator setting item's value.
        /// </summary>
        public void WriteLocatorSettings(ref MenuConfiguration menuCfg)
        {
            try
            {
                // Both lists are emptied first so that each call rebuilds them from scratch.
                // Without this, repeated writes would append after the previous flags and shift
                // the positions that ReadLocatorSettings depends on.
                LocatorSetting.Instance.AntennaEnabledFlags.Clear();
                LocatorSetting.Instance.ModeEnabledFlags.Clear();

                foreach (MenuOption insertItems in menuCfg.MenuOption)
                {
                    // The page is taken from the matched value, not from the option itself. If no
                    // value has the same Option, Find returns null and the exception from the next
                    // line is logged, leaving the flag lists only partly rebuilt.
                    MenuOptionValue menuOptionValue = menuConfigurationValue.MenuOptionValue.Find(p => p.Option == insertItems.Option);
                    // Pages are compared exactly. For options whose pages are ANTENNA, POWER,
                    // ANTENNA and GAS with values 1, 0, 1 and 1, AntennaEnabledFlags becomes [1,
                    // 1] and ModeEnabledFlags becomes [0, 1]. Options on any other page add no
                    // flag.
                    if (string.Compare(menuOptionValue.Page, "ANTENNA") == 0)
                    {
                        LocatorSetting.Instance.AntennaEnabledFlags.Add((uint)menuOptionValue.Value);
                    }
                    else if (string.Compare(menuOptionValue.Page, "POWER") == 0 ||
                             string.Compare(menuOptionValue.Page, "WATER") == 0 ||
                             string.Compare(menuOptionValue.Page, "SANITARY") == 0 ||
                             string.Compare(menuOptionValue.Page, "TELEPHONE") == 0 ||
                             string.Compare(menuOptionValue.Page, "GAS") == 0)
                    {
                        LocatorSetting.Instance.ModeEnabledFlags.Add((uint)menuOptionValue.Value);
                    }
                }

                // Only when the web service is connected, one flag per custom frequency is
                // appended after the mode flags: 1 when enabled, 0 otherwise. ReadLocatorSettings
                // reads them back from that same position.
                if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.WS_YES)
                {
                    uint value = 0;
                    for (int index = 0; index < LocatorSetting.Instance.CustomFrequencies.Count; index++)
                    {
                        value = LocatorSetting.Instance.CustomFrequencies[index].enabled ? (uint)0x01 : (uint)0x00;
                        LocatorSetting.Instance.ModeEnabledFlags.Add(value);
                    }
                }
                
                // write the global mode setting
                LocatorSetting.Instance.GlobalModeData.PowerFrequency       = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.POWER_FREQUENCY");
                // The global mode fields, the marker values and the marker availabilities are all
                // taken from menuConfigurationValue by option key and do not depend on the options
                // walked above.
                LocatorSetting.Instance.GlobalModeData.DepthUnits           = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.DEPTH_UNITS");
                LocatorSetting.Instance.GlobalModeData.BatteryType          = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.BATTERY_TYPE");
                LocatorSetting.Instance.GlobalModeData.StrikeAlert          = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.STRIKE_ALERT");
                LocatorSetting.Instance.GlobalModeData.Language             = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.LANGUAGE");
                LocatorSetting.Instance.GlobalModeData.Compass              = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.COMPASS");
                LocatorSetting.Instance.GlobalModeData.GpsMode              = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.GPS");
                LocatorSetting.Instance.GlobalModeData.PeakPlusArrowType    = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.PEAK_PLUS_ARROW");
                
                // write the markers setting values
                LocatorSetting.Instance.MarkerEnabledData.Power             = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_POWER");
                LocatorSetting.Instance.MarkerEnabledData.Water             = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_WATER");
                LocatorSetting.Instance.MarkerEnabledData.PDEPower          = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_PDEPOWER");
                LocatorSetting.Instance.MarkerEnabledData.Sanitary          = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_SANITARY");
                LocatorSetting.Instance.MarkerEnabledData.Telephone         = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_TELEPHONE");
                LocatorSetting.Instance.MarkerEnabledData.Gas               = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_GAS");
                LocatorSetting.Instance.MarkerEnabledData.Catv              = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_CATV");
                LocatorSetting.Instance.MarkerEnabledData.NonPotable        = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_NONPOTABLE");
                LocatorSetting.Instance.MarkerEnabledData.PFRPower          = (uint)menuConfigurationValue.GetOptionValue("MENUSETUP.ENABLE_PFRPOWER");
                
                // write the make toggles setting values
                LocatorSetting.Instance.MarkerEnabledEnabledData.Power          = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_POWER");
                // The same ENABLE_ keys as the block above, but this block copies each option's
                // availability rather than its value.
                LocatorSetting.Instance.MarkerEnabledEnabledData.Water          = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_WATER");
                LocatorSetting.Instance.MarkerEnabledEnabledData.PDEPower       = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_PDEPOWER");
                LocatorSetting.Instance.MarkerEnabledEnabledData.Sanitary       = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_SANITARY");
                LocatorSetting.Instance.MarkerEnabledEnabledData.Telephone      = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_TELEPHONE");
                LocatorSetting.Instance.MarkerEnabledEnabledData.Gas            = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_GAS");
                LocatorSetting.Instance.MarkerEnabledEnabledData.Catv           = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_CATV");
                LocatorSetting.Instance.MarkerEnabledEnabledData.NonPotable     = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_NONPOTABLE");
                LocatorSetting.Instance.MarkerEnabledEnabledData.PFRPower       = (uint)menuConfigurationValue.GetOptionAvailable("MENUSETUP.ENABLE_PFRPOWER");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write( "MenuEditorData::WriteLocatorSettings() ", ex );
            }
        }

        /// <summary>
        /// Read the locator settings value.
        /// </summary>
        public void ReadLocatorSettings(ref MenuConfiguration menuCfg)
        {
            try
            {
                // The method does nothing unless LocatorSetting has been flagged for reading. The
                // flag is cleared only at the end of a full pass, so a given set of locator data
                // is applied once.
                if( LocatorSetting.Instance.ReadLocatorSetting == false )
                    return;

                // These are positions in AntennaEnabledFlags and ModeEnabledFlags, advanced as
                // matching pages are met.
                int antennaCount = 0;
                int modeMenuCount = 0;
                
                foreach (MenuOption menuOption in menuCfg.MenuOption)
                {
                    if (string.Compare(menuOption.Page, "ANTENNA") == 0)
                    {
                        // If the configuration has more ANTENNA options than there are antenna
                        // flags, the index throws. The exception is logged and the method returns
                        // before ReadLocatorSetting is cleared, so the next call tries again.
                        menuOption.Value = (int)LocatorSetting.Instance.AntennaEnabledFlags[antennaCount++];
                    }
                    else if (string.Compare(menuOption.Page, "POWER") == 0 ||
                             string.Compare(menuOption.Page, "WATER") == 0 ||
                             string.Compare(menuOption.Page, "SANITARY") == 0 ||
                             string.Compare(menuOption.Page, "TELEPHONE") == 0 ||
                             string.Compare(menuOption.Page, "GAS") == 0)
                    {
                        menuOption.Value = (int)LocatorSetting.Instance.ModeEnabledFlags[modeMenuCount++];
                    }
                }

                // Custom frequency flags are read from where the mode flags ended, matching the
                // order WriteLocatorSettings used. For example, with three mode pages and two
                // custom frequencies, ModeEnabledFlags[3] and [4] set the two frequencies.
                if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.WS_YES)
                {
                    for (int index = 0; index < LocatorSetting.Instance.CustomFrequencies.Count; index++)
                    {
                        var customFrequency = LocatorSetting.Instance.CustomFrequencies.ElementAt(index);
                        // Only a flag of exactly 1 enables the frequency, and any other value
                        // disables it.
                        customFrequency.enabled = (LocatorSetting.Instance.ModeEnabledFlags[modeMenuCount++] == 1) ? true : false;
                        // The changed element is stored back at the same index so that the list
                        // holds the updated entry.
                        LocatorSetting.Instance.CustomFrequencies[index] = customFrequency;
                    }
                }
                
                // read the global mode setting
                menuCfg.SetOptionValue("MENUSETUP.POWER_FREQUENCY", (int)LocatorSetting.Instance.GlobalModeData.PowerFrequency);
                // Unlike WriteLocatorSettings, which reads from menuConfigurationValue, these
                // values are written into the menuCfg passed in.
                menuCfg.SetOptionValue("MENUSETUP.DEPTH_UNITS", (int)LocatorSetting.Instance.GlobalModeData.DepthUnits );
                menuCfg.SetOptionValue("MENUSETUP.BATTERY_TYPE", (int)LocatorSetting.Instance.GlobalModeData.BatteryType );
                menuCfg.SetOptionValue("MENUSETUP.STRIKE_ALERT", (int)LocatorSetting.Instance.GlobalModeData.StrikeAlert );
                menuCfg.SetOptionValue("MENUSETUP.LANGUAGE", (int)LocatorSetting.Instance.GlobalModeData.Language );
                menuCfg.SetOptionValue("MENUSETUP.COMPASS", (int)LocatorSetting.Instance.GlobalModeData.Compass );
                menuCfg.SetOptionValue("MENUSETUP.GPS", (int)LocatorSetting.Instance.GlobalModeData.GpsMode );
                menuCfg.SetOptionValue("MENUSETUP.PEAK_PLUS_ARROW", (int)LocatorSetting.Instance.GlobalModeData.PeakPlusArrowType );
                
                // read the markers setting values
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_POWER", (int)LocatorSetting.Instance.MarkerEnabledData.Power );
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_WATER", (int)LocatorSetting.Instance.MarkerEnabledData.Water );
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_PDEPOWER", (int)LocatorSetting.Instance.MarkerEnabledData.PDEPower );
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_SANITARY", (int)LocatorSetting.Instance.MarkerEnabledData.Sanitary );
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_TELEPHONE", (int)LocatorSetting.Instance.MarkerEnabledData.Telephone );
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_GAS", (int)LocatorSetting.Instance.MarkerEnabledData.Gas );
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_CATV", (int)LocatorSetting.Instance.MarkerEnabledData.Catv);
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_NONPOTABLE", (int)LocatorSetting.Instance.MarkerEnabledData.NonPotable);
                menuCfg.SetOptionValue("MENUSETUP.ENABLE_PFRPOWER", (int)LocatorSetting.Instance.MarkerEnabledData.PFRPower);
                
                // read the make toggles setting values
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_POWER", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.Power );
                // These mirror the availability block in WriteLocatorSettings and set each marker
                // option's availability in menuCfg.
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_WATER", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.Water );
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_PDEPOWER", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.PDEPower );
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_SANITARY", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.Sanitary );
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_TELEPHONE", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.Telephone );
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_GAS", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.Gas );
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_CATV", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.Catv);
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_NONPOTABLE", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.NonPotable);
                menuCfg.SetOptionAvailable("MENUSETUP.ENABLE_PFRPOWER", (int)LocatorSetting.Instance.MarkerEnabledEnabledData.PFRPower);

                // Reached only after every step above has succeeded, which marks this locator data
                // as applied.
                LocatorSetting.Instance.ReadLocatorSetting = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write( "MenuEditorData::ReadLocatorSettings() ", ex );
            }
        }

        #region Properties
        /// <summary>
        /// The property for MenuConfigurationStatus variable.
        /// </summary>
        public bool Status
        {
            get
            {
                // Returns the flag as last set. Clear and construction leave it false.
                return this.MenuConfigurationStatus;
            }
            
            set
            {
                this.MenuConfigurationStatus = value;
            }
        }

        /// <summary>
        /// The property for MenuConfiguration variable.
        /// </summary>
        public List<MenuConfiguration> MenuConfiguration
        {
            get
            {
                return this.menuConfigurationList;
            }

            set
            {
                // The setter replaces the list reference, so a later Clear empties the new list
                // and leaves the old one untouched.
                this.menuConfigurationList = value;
            }
        }

        /// <summary>
        /// The property for MenuConfigurationValue variable.
        /// </summary>
        public MenuConfigurationValue MenuConfigurationValue
        {
            get
            {
                // WriteLocatorSettings reads this field on each call, so a replacement assigned
                // here is used by the next write.
                return menuConfigurationValue;
            }
            set
            {
                // Replacing the object here also changes what Clear empties.
                menuConfigurationValue = value;
            }
        }

        /// <summary>
        /// The property for MenuSettingValue variable.
        /// </summary>
        public MenuConfigurationValue MenuSettingValue
        {
            get
            {
                // Returns the second value set, which Clear empties together with
                // menuConfigurationValue.
                return menuSettingValue;
            }
            set
            {
                // The assigned object is the one a later Clear empties.
                menuSettingValue = value;
            }
        }

        #endregion
    }    
}
