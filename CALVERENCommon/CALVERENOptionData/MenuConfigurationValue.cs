/*
 * Holds one named menu setting for an RDM display: its list of option values and its list of
 * custom-frequency channels, which OptionFile reads, writes and copies. Options are looked up by
 * ID or by option name with List.Find, so only the first match counts. The setters change an
 * existing option and never add one. The getters return 0 for a missing option, so a caller cannot
 * tell "absent" from a stored 0.
 */
using System.Collections.Generic;

namespace CALVERENCommon.CALVERENOptionData
{
    //==============================================================================
    // One named set of menu-option values for a model
    //==============================================================================
    public class MenuConfigurationValue
    {
        /// <summary>
        /// An empty Name makes UseSetting false, so a cleared or new set is never offered as a
        /// saved setting.
        /// </summary>
        public string Name = string.Empty;
        public string RDMDisplay = string.Empty;
        public List<MenuOptionValue> MenuOptionValue = new List<MenuOptionValue>();
        public List<CustomFrequency> CustomFrequencies = new List<CustomFrequency>();

        /// <summary>
        /// Empties the two lists in place rather than replacing them, so any code holding those
        /// list objects sees them empty too.
        /// </summary>
        public void Clear()
        {
            Name = string.Empty;
            RDMDisplay = string.Empty;
            MenuOptionValue.Clear();
            CustomFrequencies.Clear();
        }

        /// <summary>
        /// No duplicate check: if a second option has the same ID or name, Find reaches only the
        /// first one, so the later one is never read or set.
        /// </summary>
        public void AddOption(MenuOptionValue option)
        {
            MenuOptionValue.Add(option);
        }

        /// <summary>
        /// Does nothing when no option has this ID; call AddOption first to create it.
        /// </summary>
        public void SetOptionValue(int nID, int nValue)
        {
            MenuOptionValue option = MenuOptionValue.Find(o => o.ID == nID);
            if (option != null)
            {
                option.Value = nValue;
            }
        }

        public void SetOptionAvailable(int nID, int nAvailable)
        {
            MenuOptionValue option = MenuOptionValue.Find(o => o.ID == nID);
            if (option != null)
            {
                option.Available = nAvailable;
            }
        }

        //===========================================================================
        // An option's value or availability, by ID or by name; 0 when the set
        // has no such option
        //===========================================================================
        public int GetOptionValue(int nID)
        {
            MenuOptionValue option = MenuOptionValue.Find(o => o.ID == nID);
            return option == null ? 0 : option.Value;
        }

        /// <summary>
        /// The name comparison uses string ==, so it is ordinal and case-sensitive.
        /// </summary>
        public int GetOptionValue(string szOption)
        {
            MenuOptionValue option = MenuOptionValue.Find(o => o.Option == szOption);
            return option == null ? 0 : option.Value;
        }

        public int GetOptionAvailable(int nID)
        {
            MenuOptionValue option = MenuOptionValue.Find(o => o.ID == nID);
            return option == null ? 0 : option.Available;
        }

        public int GetOptionAvailable(string szOption)
        {
            MenuOptionValue option = MenuOptionValue.Find(o => o.Option == szOption);
            return option == null ? 0 : option.Available;
        }

        //===========================================================================
        // Whether this is a saved setting for the model: it has a name and
        // belongs to the model's RDM display
        //===========================================================================
        public bool UseSetting(string szRDMDisplay)
        {
            // A null Name also fails the test; RDMDisplay is compared with ==, so a null argument
            // matches only a null RDMDisplay.
            return !string.IsNullOrEmpty(Name) && RDMDisplay == szRDMDisplay;
        }
    }
}
