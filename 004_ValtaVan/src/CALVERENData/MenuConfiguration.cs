/*
 * Holds one product's menu setup: an ID, a product string, a display string, a list of pages and a
 * list of options. The constructor starts every field empty rather than null, and Clear returns
 * the object to that state. Options are looked up by their Option string, which lets callers
 * change a value or an availability flag without holding a reference to the option. Modes counts
 * the options that belong to four fixed pages.
 */
using System;
using System.Collections.Generic;

namespace ValtaVan.CALVERENData
{
    public class MenuConfiguration
    {

        private int mnID = 0;
        private string mszProduct = null;
        private string mszRDMDisplay = null;
        /// <summary>
        /// Pages and options are kept in separate lists, and nothing here links one to the other;
        /// only Modes reads an option's Page string.
        /// </summary>
        private List<MenuPage> mlMenuPage = null;
        private List<MenuOption> mlMenuOption = null;

       

        public MenuConfiguration()
        {
            try
            {
                mnID = 0;
                mszProduct = string.Empty;
                mszRDMDisplay = string.Empty;
                mlMenuPage = new List<MenuPage>();
                mlMenuOption = new List<MenuOption>();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuConfiguration.MenuConfiguration", ex);
            }
        }

        /// <summary>
        /// Each child page and option is reset in place before the list is emptied, so any caller
        /// still holding one of those objects sees it blanked too. Any exception is logged, not
        /// rethrown.
        /// </summary>
        public void Clear()
        {
            try
            {
                mnID = 0;
                mszProduct = string.Empty;
                mszRDMDisplay = string.Empty;

                foreach (MenuPage p in mlMenuPage)
                    p.Clear();
                mlMenuPage.Clear();

                foreach (MenuOption o in mlMenuOption)
                    o.Clear();
                mlMenuOption.Clear();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuConfiguration.Clear", ex);
            }
        }

        /// <summary>
        /// Does a linear scan with ordinal string equality and updates only the first option whose
        /// Option matches. If nothing matches, or szOption is null, nothing changes and no error is
        /// reported.
        /// </summary>
        public void SetOptionValue(string szOption, int nValue)
        {
            try
            {
                foreach (MenuOption o in mlMenuOption)
                {
                    if (o.Option == szOption)
                    {
                        o.Value = nValue;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuConfiguration.SetOptionValue", ex);
            }
        }

        /// <summary>
        /// Uses the same first-match lookup as SetOptionValue, but sets the Available flag instead
        /// of Value.
        /// </summary>
        public void SetOptionAvailable(string szOption, int nAvailable)
        {
            try
            {
                foreach (MenuOption o in mlMenuOption)
                {
                    if (o.Option == szOption)
                    {
                        o.Available = nAvailable;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuConfiguration.SetOptionAvailable", ex);
            }
        }

        public int ID
        {
            get { return (mnID); }
            set { mnID = value; }
        }
        
        public string Product
        {
            get { return (mszProduct); }
            set { mszProduct = value; }
        }

        public string RDMDisplay
        {
            get { return (mszRDMDisplay); }
            set { mszRDMDisplay = value; }
        }

        /// <summary>
        /// The setter replaces the whole list, so Clear, SetOption* and Modes then work on
        /// whichever instance was assigned last.
        /// </summary>
        public List<MenuPage> MenuPage
        {
            get { return (mlMenuPage); }
            set { mlMenuPage = value; }
        }

        public List<MenuOption> MenuOption
        {
            get { return (mlMenuOption); }
            set { mlMenuOption = value; }
        }

        /// <summary>
        /// An option is skipped only when its Page differs from all four constants, so each option
        /// on any of those pages adds one. For example, options on the main, tracking and another
        /// page give 2. This getter has no try/catch, unlike the other members.
        /// </summary>
        public int Modes
        {
            get
            {
                int n = 0;
                foreach (MenuOption o in mlMenuOption)
                {
                    if (String.Compare(o.Page, CALVERENCommon.Constants.Constants.MainMenuPage) != 0 &&
                        String.Compare(o.Page, CALVERENCommon.Constants.Constants.TrackingMenuPage) != 0 &&
                        String.Compare(o.Page, CALVERENCommon.Constants.Constants.OscillatorMenuPage) != 0 &&
                        String.Compare(o.Page, CALVERENCommon.Constants.Constants.OtherMenuPage) != 0)
                    {
                        continue;
                    }
                    n += 1;
                }
                return (n);
            }
        }




    }
}
