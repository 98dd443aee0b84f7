/*
 * Gives the menu editor one shared, lazily created Configuration. No custom-frequency list is
 * stored here; each read asks LocatorSetting.Instance for its list.
 */
using System.Collections.Generic;
using ValtaVan.Classes.Hardware.Locator;
using ValtaVan.CALVERENThread;

namespace ValtaVan.CALVERENData
{
    //==============================================================================
    // The menu editor's current configuration: its custom frequencies are the
    // ones the custom-frequency control edits (the locator settings' list)
    //==============================================================================
    public class Configuration
    {
        private static Configuration instance = null;
        private static readonly object padlock = new object();

        private Configuration()
        {
        }

        public static Configuration Instance
        {
            get
            {
                // The lock makes concurrent first calls create a single instance.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Configuration();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Returns the locator settings' list as it is at the moment of the call.
        /// </summary>
        public List<CustomFrequency> CustomFrequencies
        {
            get { return LocatorSetting.Instance.CustomFrequencies; }
        }
    }
}
