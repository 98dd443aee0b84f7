/*
 * Describes one menu page as three strings: a page key, its fallback text and a language tag.
 * Equality and hashing both use all three strings, so two pages with equal text count as the same
 * item in hash sets, dictionaries and list searches such as Contains. Both constructors and Clear
 * set the fields, and they log any exception instead of throwing it.
 */
using System;

namespace ValtaVan.CALVERENData
{
    public class MenuPage : IEquatable<MenuPage>
    {
        private String mszPage          = null;
        private String mszDefaultText   = null;
        private String mszLanguageTag   = null;
        
        public MenuPage()
        {
            try
            {
                mszPage         = string.Empty;
                mszDefaultText  = string.Empty;
                mszLanguageTag  = string.Empty;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuPage.MenuPage", ex);
            }
        }

        /// <summary>
        /// Stores the arguments as given, so null values are kept. GetHashCode and Equals both
        /// handle null fields.
        /// </summary>
        public MenuPage(string szPage, string szDefaultText, string szLanguageTag)
        {
            try
            {
                mszPage         = szPage;
                mszDefaultText  = szDefaultText;
                mszLanguageTag  = szLanguageTag;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuPage.MenuPage", ex);
            }
        }

        /// <summary>
        /// Compares Page, DefaultText and LanguageTag with the string == operator, which is ordinal
        /// and case-sensitive. Every field must match.
        /// </summary>
        public bool Equals(MenuPage other)
        {
            if (this.Page == other.Page && this.DefaultText == other.DefaultText &&
                this.LanguageTag == other.LanguageTag)
                return (true);
            return (false);
        }

        /// <summary>
        /// Any object that is not a MenuPage, including null, gives false before the typed overload
        /// runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            MenuPage other = obj as MenuPage;
            return (other != null && Equals(other));
        }

        /// <summary>
        /// Uses the usual 17/31 hash combine, wrapped in unchecked so overflow wraps around instead
        /// of throwing. A null field adds 0. This keeps pages that are equal under Equals giving
        /// the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (mszPage == null ? 0 : mszPage.GetHashCode());
                hash = hash * 31 + (mszDefaultText == null ? 0 : mszDefaultText.GetHashCode());
                hash = hash * 31 + (mszLanguageTag == null ? 0 : mszLanguageTag.GetHashCode());
                return (hash);
            }
        }

        /// <summary>
        /// Sets the fields to empty strings rather than null, the same state the parameterless
        /// constructor creates.
        /// </summary>
        public void Clear()
        {
            try
            {
                mszPage = string.Empty;
                mszDefaultText = string.Empty;
                mszLanguageTag = string.Empty;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuPage.Clear", ex);
            }
        }

        public string Page
        {
            get { return (mszPage); }
            set { mszPage = value; }
        }

        public string DefaultText
        {
            get { return (mszDefaultText); }
            set { mszDefaultText = value; }
        }

        public string LanguageTag
        {
            get { return (mszLanguageTag); }
            set { mszLanguageTag = value; }
        }


    }
}
