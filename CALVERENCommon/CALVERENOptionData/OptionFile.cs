/*
 * Loads the saved menu settings from an XML file into a list of MenuConfigurationValue, and saves
 * that list back. The file path is fixed at construction. Read replaces the list, and Write writes
 * the whole list, overwriting the file. The setting methods only change the list in memory, so the
 * caller must call Write to keep their changes. MenuData returns the live list, so callers can
 * also edit it directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace CALVERENCommon.CALVERENOptionData
{
    //==============================================================================
    // The saved settings of the menu-option editor, <Data>options.xml:
    //   <Options>
    //     <Setting Name="..." RDMDisplay="...">
    //       <Option ID="3" Option="MENUSETUP.DEPTH_UNITS" Page="MENUSETUP" Value="1" Available="0"/>
    //       <CustomFrequency Enabled="True" SondeLine="False" Frequency="512"/>
    //     </Setting>
    //   </Options>
    // A setting is known by its name and RDM display.
    //==============================================================================
    public class OptionFile
    {
        private readonly string mszFilePath;
        private List<MenuConfigurationValue> mMenuData = new List<MenuConfigurationValue>();

        public OptionFile(string szFilePath)
        {
            mszFilePath = szFilePath;
        }

        public List<MenuConfigurationValue> MenuData
        {
            get { return mMenuData; }
        }

        #region File
        //===========================================================================
        // Read the file; a missing file is no settings, an unreadable one leaves
        // the settings empty and returns false
        //===========================================================================
        public bool Read()
        {
            // The list is cleared before anything else, so a missing file or a failed read both
            // leave no settings.
            mMenuData.Clear();
            try
            {
                if (!System.IO.File.Exists(mszFilePath))
                {
                    return true;
                }
                // The root element's name is not checked; only its direct Setting children are
                // read, and other elements are ignored.
                foreach (XElement setting in XDocument.Load(mszFilePath).Root.Elements("Setting"))
                {
                    MenuConfigurationValue value = new MenuConfigurationValue();
                    // Casting a missing attribute to string gives null, so ?? turns a missing
                    // Name, RDMDisplay, Option or Page into an empty string.
                    value.Name = (string)setting.Attribute("Name") ?? string.Empty;
                    value.RDMDisplay = (string)setting.Attribute("RDMDisplay") ?? string.Empty;
                    foreach (XElement option in setting.Elements("Option"))
                    {
                        // ID, Value and Available are required: a missing one makes the int cast
                        // throw, and so does text that is not an integer. Either way the catch
                        // below drops every setting, not just this one.
                        value.AddOption(new MenuOptionValue((int)option.Attribute("ID"), (string)option.Attribute("Option") ?? string.Empty,
                            (string)option.Attribute("Page") ?? string.Empty, (int)option.Attribute("Value"), (int)option.Attribute("Available")));
                    }
                    foreach (XElement frequency in setting.Elements("CustomFrequency"))
                    {
                        CustomFrequency customFrequency = new CustomFrequency();
                        // Enabled, SondeLine and Frequency are required too. The uint cast takes
                        // the full 32-bit word, including the flag bits that sit above the
                        // frequency.
                        customFrequency.enabled = (bool)frequency.Attribute("Enabled");
                        customFrequency.sonde_line = (bool)frequency.Attribute("SondeLine");
                        customFrequency.frequency = (uint)frequency.Attribute("Frequency");
                        value.CustomFrequencies.Add(customFrequency);
                    }
                    mMenuData.Add(value);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("OptionFile.Read " + mszFilePath, ex);
                // Clears whatever was read before the failure, so a bad file never leaves half its
                // settings loaded.
                mMenuData.Clear();
                return false;
            }
        }

        /// <summary>
        /// Builds the whole document in memory before saving, so a failure while building it leaves
        /// the old file as it was; on any exception it logs the error and returns false, and the
        /// list is not changed.
        /// </summary>
        public bool Write()
        {
            try
            {
                XElement root = new XElement("Options");
                foreach (MenuConfigurationValue value in mMenuData)
                {
                    // XAttribute does not accept a null value, so a setting whose Name or
                    // RDMDisplay was set to null makes Write fail and return false.
                    XElement setting = new XElement("Setting", new XAttribute("Name", value.Name), new XAttribute("RDMDisplay", value.RDMDisplay));
                    foreach (MenuOptionValue option in value.MenuOptionValue)
                    {
                        setting.Add(new XElement("Option", new XAttribute("ID", option.ID), new XAttribute("Option", option.Option),
                            new XAttribute("Page", option.Page), new XAttribute("Value", option.Value), new XAttribute("Available", option.Available)));
                    }
                    foreach (CustomFrequency frequency in value.CustomFrequencies)
                    {
                        setting.Add(new XElement("CustomFrequency", new XAttribute("Enabled", frequency.enabled),
                            new XAttribute("SondeLine", frequency.sonde_line), new XAttribute("Frequency", frequency.frequency.ToString(CultureInfo.InvariantCulture))));
                    }
                    root.Add(setting);
                }
                // Save replaces any existing file at the path.
                new XDocument(root).Save(mszFilePath);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("OptionFile.Write " + mszFilePath, ex);
                return false;
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Matches on Name alone, across all RDM displays, whereas DeleteSetting and RenameSetting
        /// match on Name and RDMDisplay together.
        /// </summary>
        public bool NameExists(string szName)
        {
            return mMenuData.Exists(m => m.Name == szName);
        }

        //===========================================================================
        // Keep a copy of the setting, so later changes to the caller's object
        // don't reach the saved one
        //===========================================================================
        public void AddMenuData(MenuConfigurationValue value)
        {
            MenuConfigurationValue copy = new MenuConfigurationValue();
            copy.Name = value.Name;
            copy.RDMDisplay = value.RDMDisplay;
            foreach (MenuOptionValue option in value.MenuOptionValue)
            {
                copy.AddOption(new MenuOptionValue(option.ID, option.Option, option.Page, option.Value, option.Available));
            }
            foreach (CustomFrequency frequency in value.CustomFrequencies)
            {
                CustomFrequency frequencyCopy = new CustomFrequency();
                frequencyCopy.enabled = frequency.enabled;
                frequencyCopy.sonde_line = frequency.sonde_line;
                frequencyCopy.frequency = frequency.frequency;
                copy.CustomFrequencies.Add(frequencyCopy);
            }
            // No duplicate check: adding a Name and RDMDisplay pair that already exists gives two
            // entries, which DeleteSetting then removes together and RenameSetting renames
            // together.
            mMenuData.Add(copy);
        }

        public void DeleteSetting(string szName, string szRDMDisplay)
        {
            // Removes every entry with this name and display; when none matches, nothing changes.
            mMenuData.RemoveAll(m => m.Name == szName && m.RDMDisplay == szRDMDisplay);
        }

        public void RenameSetting(string szName, string szRDMDisplay, string szNewName)
        {
            // Renames every entry that matches. The new name is not checked against existing ones,
            // so it can collide with another setting.
            foreach (MenuConfigurationValue value in mMenuData.FindAll(m => m.Name == szName && m.RDMDisplay == szRDMDisplay))
            {
                value.Name = szNewName;
            }
        }
        #endregion
    }
}
