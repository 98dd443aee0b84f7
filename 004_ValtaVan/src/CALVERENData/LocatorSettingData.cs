using System;
using System.Collections.Generic;
using System.Linq;
using CALVERENCommon.ExceptionLog;
using ValtaVan.CALVERENThread;

namespace ValtaVan.CALVERENData
{
    // This is used to save the locator setting.
    public class LocatorSettingData
    {
        private GlobalModeData globalModeData;
        private MenuAndLogData menuAndLogData;
        private List<uint> antennaEnabledFlags;
        private List<uint> modeEnabledFlags;
        private MarkerData markerEnabledData;
        private MarkerData markerEnabledEnabledData;
        private bool readLocatorSetting;
        private List<CustomFrequency> customFrequencies;

        // Constructor
        public LocatorSettingData()
        {
            try
            {
                this.readLocatorSetting = false;
                this.antennaEnabledFlags = new List<UInt32>();
                this.globalModeData = new GlobalModeData();
                this.modeEnabledFlags = new List<UInt32>();
                this.markerEnabledData = new MarkerData();
                this.markerEnabledEnabledData = new MarkerData();
                this.customFrequencies = new List<CustomFrequency>();
                this.menuAndLogData = new MenuAndLogData();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("[LocatorSettingData::LocatorSettingData]", ex);
            }
        }

        // Clear the Locator Setting.
        public void Clear()
        {
            try
            {
                this.antennaEnabledFlags.Clear();
                this.globalModeData.Clear();
                this.modeEnabledFlags.Clear();
                this.markerEnabledData.Clear();
                this.markerEnabledEnabledData.Clear();
                this.menuAndLogData.Clear();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("[LocatorSettingData::Clear]", ex);
            }
        }

        // The flag to indicate whether one or more modes enabled.
        public bool AnyModeEnabled
        {
            get
            {
                return this.ModeEnabledFlags.Contains(1);
            }
        }

        // This is used to save the global mode setting.
        public GlobalModeData GlobalModeData
        {
            get { return this.globalModeData; }
            set { this.globalModeData = value; }
        }
         
        // This is used to save the menu and log mode setting.
        public MenuAndLogData MenuAndLogData
        {
            get { return this.menuAndLogData; }
            set { this.menuAndLogData = value; }
        }

        // Get and set the flags to indicate whether the antennas is enabled.
        public List<uint> AntennaEnabledFlags
        {
            get { return this.antennaEnabledFlags; }
            set { this.antennaEnabledFlags = value; }
        }

        // Get and set the flags to indicate whether the modes is enabled.
        public List<uint> ModeEnabledFlags
        {
            get { return this.modeEnabledFlags; }
            set { this.modeEnabledFlags = value; }
        }
        
        // Get and set the Marker ON Frequency Data.
        public MarkerData MarkerEnabledData
        {
            get { return this.markerEnabledData; }
            set { this.markerEnabledData = value; }
        }

        // Get and set the Marker ON/OFF Frequency Data.
        public MarkerData MarkerEnabledEnabledData
        {
            get { return this.markerEnabledEnabledData; }
            set { this.markerEnabledEnabledData = value; }
        }

        // Get and set the read locator setting flag.
        public bool ReadLocatorSetting
        {
            get { return this.readLocatorSetting; }
            set { this.readLocatorSetting = value; }
        }

        // Custom Frequencies
        public List<CustomFrequency> CustomFrequencies
        {
            get { return this.customFrequencies; }
            set { this.customFrequencies = value; }
        }
    }
}
