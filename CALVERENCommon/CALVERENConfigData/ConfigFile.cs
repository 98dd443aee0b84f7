/*
 * Loads and saves the editor's configuration records as XML through reflection. Read empties every
 * list, sends each element to the list whose record class has the element's name, and sets the
 * fields from the attributes. Write does the reverse, with the version first and then the lists in
 * the order of Tables. Clear and the Add methods let a web-service download replace the menu,
 * marker and marker-mode lists before a Write. FindMenuDetails follows a menu option's IDs to its
 * page, option and widget.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using CALVERENCommon.CALVERENWebServerClass;

namespace CALVERENCommon.CALVERENConfigData
{
    //==============================================================================
    // The menu-option editor's configuration, <Data>config.xml: a <Config> root
    // holding one element per record, named after the record's class, with one
    // attribute per field, e.g.
    //   <ConfigData ID="1" Product="PCM" RDMDisplay="PCM Locator" />
    //   <ConfigFeatureLinkData ConfigID="1" MenuOptionID="10" Default="0" />
    //   <MenuData ID="10" PageID="1" OptionID="10" WidgetID="1" />
    // and at most one <Version Product=".." Major=".." Minor=".." Date="yyyy-MM-dd"
    // Description=".." />. The models (ConfigData) link to menu options by ID
    // (features, markers, and modes through ConfigModeData); a menu option
    // (MenuData) is a page, an option and a widget record.
    // The menu, marker and marker-mode records and the version are the ones the
    // web service supplies: Clear empties those, ready for a download.
    //==============================================================================
    public class ConfigFile
    {
        private const string szRoot = "Config";
        private const string szVersion = "Version";
        private const string szDateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Set once by the constructor; Read and Write both use this path.
        /// </summary>
        private readonly string mszFilePath;

        public List<ConfigData> ConfigData = new List<ConfigData>();
        public List<ConfigFeatureLinkData> ConfigFeatureLinkData = new List<ConfigFeatureLinkData>();
        public List<ConfigMarkerLinkData> ConfigMarkerLinkData = new List<ConfigMarkerLinkData>();
        public List<ConfigModeLinkData> ConfigModeLinkData = new List<ConfigModeLinkData>();
        public List<ConfigModeData> ConfigModeData = new List<ConfigModeData>();
        public List<ConfigPageData> ConfigPageData = new List<ConfigPageData>();
        public List<ConfigOptionData> ConfigOptionData = new List<ConfigOptionData>();
        public List<ConfigWidgetData> ConfigWidgetData = new List<ConfigWidgetData>();
        public List<MenuData> MenuData = new List<MenuData>();
        public List<MarkerData> MarkerData = new List<MarkerData>();
        public List<MarkerModeData> MarkerModeData = new List<MarkerModeData>();
        public CommonData.Version Version = null;

        public ConfigFile(string szFilePath)
        {
            mszFilePath = szFilePath;
        }

        /// <summary>
        /// Builds a new array on each call, but its entries are the field lists themselves, so
        /// clearing or filling an entry changes the field. Its order is the order in which Write
        /// saves the records.
        /// </summary>
        private IList[] Tables
        {
            get
            {
                return new IList[] { ConfigData, ConfigFeatureLinkData, ConfigMarkerLinkData, ConfigModeLinkData, ConfigModeData,
                    ConfigPageData, ConfigOptionData, ConfigWidgetData, MenuData, MarkerData, MarkerModeData };
            }
        }

        #region File
        //===========================================================================
        // Read the file; false, with no records, if it is missing or unreadable
        //===========================================================================
        public bool Read()
        {
            // Starts from empty lists and no version, so a second Read doesn't add to the records
            // of the first.
            foreach (IList table in Tables)
            {
                table.Clear();
            }
            Version = null;
            try
            {
                foreach (XElement element in XDocument.Load(mszFilePath).Root.Elements())
                {
                    if (element.Name.LocalName == szVersion)
                    {
                        Version = new CommonData.Version();
                        Version.Product = (string)element.Attribute("Product") ?? string.Empty;
                        // The int casts throw when Major or Minor is missing or not a number, and
                        // ParseExact throws unless Date is exactly yyyy-MM-dd; any of these fails
                        // the whole read.
                        Version.Major = (int)element.Attribute("Major");
                        Version.Minor = (int)element.Attribute("Minor");
                        Version.Date = new CommonData.Date(DateTime.ParseExact((string)element.Attribute("Date"), szDateFormat, CultureInfo.InvariantCulture));
                        Version.Description = (string)element.Attribute("Description") ?? string.Empty;
                        // A later Version element replaces an earlier one.
                        continue;
                    }
                    foreach (IList table in Tables)
                    {
                        // Elements are matched to a list's record class by simple class name only;
                        // an element that matches no class is skipped without error.
                        Type recordType = table.GetType().GetGenericArguments()[0];
                        if (recordType.Name == element.Name.LocalName)
                        {
                            object record = Activator.CreateInstance(recordType);
                            foreach (XAttribute attribute in element.Attributes())
                            {
                                // An attribute with no public field of that name makes GetField
                                // return null, and SetValue then throws and fails the read. Fields
                                // with no attribute keep their defaults, such as 0 or an empty
                                // string.
                                FieldInfo field = recordType.GetField(attribute.Name.LocalName);
                                // Converts the text to the field's type with the invariant
                                // culture: "1" gives int 1, while a non-numeric value for an int
                                // field throws and fails the read.
                                field.SetValue(record, Convert.ChangeType(attribute.Value, field.FieldType, CultureInfo.InvariantCulture));
                            }
                            table.Add(record);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("ConfigFile.Read " + mszFilePath, ex);
                // Empties the lists again, so a read that fails partway leaves no partial records.
                foreach (IList table in Tables)
                {
                    table.Clear();
                }
                return false;
            }
        }

        public bool Write()
        {
            try
            {
                XElement root = new XElement(szRoot);
                if (Version != null)
                {
                    // Written first and only when set, so a file saved after Clear has no Version
                    // element.
                    root.Add(new XElement(szVersion, new XAttribute("Product", Version.Product), new XAttribute("Major", Version.Major),
                        new XAttribute("Minor", Version.Minor), new XAttribute("Date", Version.Date.ToDateTime().ToString(szDateFormat, CultureInfo.InvariantCulture)),
                        new XAttribute("Description", Version.Description)));
                }
                foreach (IList table in Tables)
                {
                    foreach (object record in table)
                    {
                        XElement element = new XElement(record.GetType().Name);
                        foreach (FieldInfo field in record.GetType().GetFields())
                        {
                            // Every public field becomes an attribute, converted with the
                            // invariant culture so that numbers read back the same on any machine.
                            // Read depends on these names matching the fields.
                            element.Add(new XAttribute(field.Name, Convert.ToString(field.GetValue(record), CultureInfo.InvariantCulture)));
                        }
                        root.Add(element);
                    }
                }
                // Save overwrites the whole file, so any record in the file that is not in the
                // lists is lost.
                new XDocument(root).Save(mszFilePath);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("ConfigFile.Write " + mszFilePath, ex);
                return false;
            }
        }

        //===========================================================================
        // Empty the records the web service supplies
        //===========================================================================
        public void Clear()
        {
            // The model, link, mode, page, option and widget lists are kept, and nothing reaches
            // the file until Write is called.
            MenuData.Clear();
            MarkerData.Clear();
            MarkerModeData.Clear();
            Version = null;
        }
        #endregion

        #region Web service records
        /// <summary>
        /// Appends without checking for an existing ID; FindMenuDetails then uses the first record
        /// with that ID.
        /// </summary>
        public void AddMenuData(MenuData data)
        {
            MenuData.Add(data);
        }

        public void AddMarkerData(MarkerData data)
        {
            MarkerData.Add(data);
        }

        public void AddMarkerModeData(MarkerModeData data)
        {
            MarkerModeData.Add(data);
        }
        #endregion

        #region Menu details
        //===========================================================================
        // The page, option and widget of a menu option; the strings stay as they
        // were when the menu option or one of its records isn't there
        //===========================================================================
        public void FindMenuDetails(int nMenuOptionID, ref string szPage, ref string szPageName, ref string szPageLanguageTag,
            ref string szOption, ref string szWidget, ref string szDefaultText, ref string szLanguageTag,
            ref string szDefaultOptionsText, ref string szOptionsLanguageTag, ref string szDefaultDisclaimerText, ref string szDisclaimerLanguageTag)
        {
            // Find returns the first match, so with duplicate IDs the earliest record wins. An
            // unknown menu option leaves every string as the caller passed it.
            MenuData menu = MenuData.Find(m => m.ID == nMenuOptionID);
            if (menu == null)
            {
                return;
            }
            // Page, option and widget are looked up separately, so a missing one leaves only its
            // own strings unchanged.
            ConfigPageData page = ConfigPageData.Find(p => p.ID == menu.PageID);
            if (page != null)
            {
                szPage = page.Page;
                szPageName = page.Name;
                szPageLanguageTag = page.LanguageTag;
            }
            ConfigOptionData option = ConfigOptionData.Find(o => o.ID == menu.OptionID);
            if (option != null)
            {
                szOption = option.Option;
                szDefaultText = option.DefaultText;
                szLanguageTag = option.LanguageTag;
                szDefaultOptionsText = option.DefaultOptionsText;
                szOptionsLanguageTag = option.OptionsLanguageTag;
                szDefaultDisclaimerText = option.DefaultDisclaimerText;
                szDisclaimerLanguageTag = option.DisclaimerLanguageTag;
            }
            ConfigWidgetData widget = ConfigWidgetData.Find(w => w.ID == menu.WidgetID);
            if (widget != null)
            {
                szWidget = widget.Widget;
            }
        }
        #endregion
    }
}
