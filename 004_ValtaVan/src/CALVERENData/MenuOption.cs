/*
 * Holds one menu option as public fields: three integers, plus strings for the page, option and
 * widget and for the label, options and disclaimer texts with their language tags. The constructor
 * calls Clear, and callers can call Clear again to reuse an instance. Clear sets every number to
 * zero and every string to empty, and it logs any exception to the shared exception log instead of
 * passing it on.
 */
using System;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.CALVERENData
{
    /// <summary>
    /// Data Structure for MenuOption
    /// </summary>
    public class MenuOption
    {
        #region Property Declaration

        /// <summary>
        /// The ID
        /// </summary>
        public int ID;

        /// <summary>
        /// The Value
        /// </summary>
        public int Value;

        /// <summary>
        /// The Available
        /// </summary>
        public int Available;

        /// <summary>
        /// The Page
        /// </summary>
        public string Page;

        /// <summary>
        /// The Option
        /// </summary>
        public string Option;

        /// <summary>
        /// The Widget
        /// </summary>
        public string Widget;

        /// <summary>
        /// The DefaultText
        /// </summary>
        public string DefaultText;

        /// <summary>
        /// The LanguageTag
        /// </summary>
        public string LanguageTag;

        /// <summary>
        /// The DefaultOptionsText
        /// </summary>
        public string DefaultOptionsText;

        /// <summary>
        /// The OptionsLanguageTag
        /// </summary>
        public string OptionsLanguageTag;

        /// <summary>
        /// The DefaultDisclaimerText
        /// </summary>
        public string DefaultDisclaimerText;

        /// <summary>
        /// The DisclaimerLanguageTag
        /// </summary>
        public string DisclaimerLanguageTag;

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public MenuOption()
        {
            // Running Clear here means a new instance starts with empty strings instead of null,
            // and zeros in its numbers.
            this.Clear();
        }

        /// <summary>
        /// Clear the structure's properties
        /// </summary>
        public void Clear()
        {
            // Any exception is caught and logged below, so neither Clear nor the constructor
            // passes it on to the caller.
            try
            {
                // All three integer fields go back to zero.
                this.ID = 0;
                this.Value = 0;
                this.Available = 0;
                // The strings are set to string.Empty rather than null, so callers can read them
                // without a null check until something assigns null.
                this.Page = string.Empty;
                this.Option = string.Empty;
                this.Widget = string.Empty;
                this.DefaultText = string.Empty;
                this.LanguageTag = string.Empty;
                this.DefaultOptionsText = string.Empty;
                this.OptionsLanguageTag = string.Empty;
                this.DefaultDisclaimerText = string.Empty;
                this.DisclaimerLanguageTag = string.Empty;
            }
            catch (Exception exception)
            {
                // The "MenuOption.Clear" text is passed as the log source, so the log entry names
                // this method.
                ExceptionLog.Instance.Write("MenuOption.Clear", exception);
            }
        }
    }
}
