/*
 * Holds the software page's language tags, each paired with a _DEFAULT text where one exists, plus
 * a thread name, format strings and the Write Software button image drawn from the project's
 * embedded resources.
 */
using System.Drawing;

namespace ValtaVan.SoftwareForm
{
    //==============================================================================
    // The software page's texts: language tags with their default texts, names,
    // formats and its button image
    //==============================================================================
    internal static class Resources
    {
        public const string EXMSG_WSETTINGSENCENT = "SoftwareForm";
        public const string STR_DEFAULTFONT = "Microsoft Sans Serif";
        /// <summary>
        /// A bare "{0}" format: string.Format with it yields the argument's text unchanged.
        /// </summary>
        public const string STR_S = "{0}";
        public const string THREAD_NAME_SOFTWARETHREAD_W_SETTINGS = "Software Write Thread";
        public const string LANGUAGE_TAG_WRITESW = "SOFTWAREFORM_WRITE_SOFTWARE_TEXT_IDS";
        public const string LANGUAGE_TAG_WRITESW_DEFAULT = "Write Software";
        public const string LANGUAGE_TAG_WRITESW_TOOLTIP = "SOFTWAREFORM_WRITE_SOFTWARE_TOOL_TIP_IDS";
        public const string LANGUAGE_TAG_WRITESW_TOOLTIP_DEFAULT = "Write the new software to the unit.";
        public const string LANGUAGE_TAG_CONNECTINGTODEVICE = "SOFTWAREFORM_CONNECTING_TO_DEVICE_TEXT_IDS";
        public const string LANGUAGE_TAG_CONNECTINGTODEVICE_DEFAULT = "Writing software to the unit...";
        public const string ASC_SW_LABEL1 = "SOFTWAREFORM_SOFTWARE_VERSION_TEXT_IDS";
        public const string ASC_SW_LABEL1_DEFAULT = "Software Version :  ";
        /// <summary>
        /// This tag alone has no paired default text here.
        /// </summary>
        public const string ASC_SW_LABEL2 = "SOFTWAREFORM_CURRENT_SOFTWARE_VERSION_TEXT_IDS";
        public const string ASC_SW_LABEL3 = "SOFTWAREFORM_NEW_SOFTWARE_VERSION_TEXT_IDS";
        public const string ASC_SW_LABEL3_DEFAULT = "New Software Version Available :";

        /// <summary>
        /// Read through the generated Properties.Resources class on each access.
        /// </summary>
        public static Bitmap WriteSoftware
        {
            get { return Properties.Resources.WriteSoftware; }
        }
    }
}
