/*
 * Serves fixed strings through one shared object. Callers take Instance, which builds the object
 * on first use under a lock, and then pass a number written as text to Translate. Translate looks
 * the number up in a dictionary that is filled when the object is built. Nothing shown changes the
 * dictionary after that, so later calls only read it.
 */
using System.Collections.Generic;

namespace CALVERENCommon.LanguageText
{
    //==============================================================================
    // The fixed texts of the data viewer's KML export, by number: the KML
    // element and attribute names and values (Google Earth's KML 2.2), the
    // colour's opacity prefix, the GPS state of a record without a fix, the
    // placemark label formats of the KML options and the export's error
    // message. A number it doesn't hold is given back as it is.
    //==============================================================================
    public class CALVERENLanguageText
    {
        /// <summary>
        /// Null until Instance first runs. After that, the same object is kept for the rest of the
        /// process.
        /// </summary>
        private static CALVERENLanguageText mInstance = null;
        /// <summary>
        /// Guards the check-and-create in Instance, so that two threads calling it at the same
        /// moment can't each build an object.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// Keys are strings, not ints, because Translate takes a string. Several numbers hold the
        /// same text (73, 136 and 145 all give "1"), so the caller's number, not the text, chooses
        /// the entry. Numbers in the gaps, such as 93 to 115, are not held here.
        /// </summary>
        private readonly Dictionary<string, string> mTexts = new Dictionary<string, string>
        {
            { "17", "Label" },
            { "50", "bb" },
            { "51", "kml" },
            { "52", "xmlns" },
            { "53", "http://www.opengis.net/kml/2.2" },
            { "54", "xmlns:gx" },
            { "55", "http://www.google.com/kml/ext/2.2" },
            { "56", "xmlns:kml" },
            { "57", "xmlns:atom" },
            { "58", "http://www.w3.org/2005/Atom" },
            { "59", "Document" },
            { "60", "name" },
            { "61", "Style" },
            { "62", "id" },
            { "63", "normalState" },
            { "64", "IconStyle" },
            { "65", "color" },
            { "66", "scale" },
            { "67", "Icon" },
            { "68", "href" },
            { "69", "hotSpot" },
            { "70", "x" },
            { "71", "32" },
            { "72", "y" },
            { "73", "1" },
            { "74", "xunits" },
            { "75", "pixels" },
            { "76", "yunits" },
            { "77", "LabelStyle" },
            { "78", "highlightState" },
            { "79", "lineStyle" },
            { "80", "LineStyle" },
            { "81", "width" },
            { "82", "PolyStyle" },
            { "83", "StyleMap" },
            { "84", "pointStyleMap" },
            { "85", "Pair" },
            { "86", "key" },
            { "87", "normal" },
            { "88", "styleUrl" },
            { "89", "#normalState" },
            { "90", "highlight" },
            { "91", "#highlightState" },
            { "92", "Folder" },
            { "116", "NoFix" },
            { "117", "Placemark" },
            { "118", "RX SET" },
            { "119", "/" },
            { "120", "RX ID" },
            { "126", "Description" },
            { "127", "Satellites" },
            { "128", "ExternalData" },
            { "129", "ExtendedData" },
            { "130", "Latitude" },
            { "131", "Longitude" },
            { "132", "Altitude" },
            { "133", "drawOrder" },
            { "134", "100" },
            { "135", "tesselate" },
            { "136", "1" },
            { "137", "Point" },
            { "138", "," },
            { "140", "coordinates" },
            { "141", "Data Log Route" },
            { "142", "#lineStyle" },
            { "143", "LineString" },
            { "144", "tessellate" },
            { "145", "1" },
            { "146", "Fatal error writing the data log KML file" },
            { "147", "extrude" },
            { "148", "AltitudeMode" },
            { "149", "relativeToGround" },
            { "150", "#pointStyleMap" }
        };

        /// <summary>
        /// Private, so Instance is the only way to get the table.
        /// </summary>
        private CALVERENLanguageText()
        {
        }

        public static CALVERENLanguageText Instance
        {
            get
            {
                // The lock is taken on every call, not only the first one. The null check inside
                // it means only the first caller constructs the object.
                lock (padlock)
                {
                    if (mInstance == null)
                    {
                        mInstance = new CALVERENLanguageText();
                    }
                    return mInstance;
                }
            }
        }

        /// <summary>
        /// szKey must not be null, because Dictionary.TryGetValue throws ArgumentNullException on a
        /// null key.
        /// </summary>
        public string Translate(string szKey)
        {
            string szText;
            // Example: Translate("51") gives "kml", while Translate("93") gives "93" back. A
            // missing text therefore shows up as its number instead of failing.
            return mTexts.TryGetValue(szKey, out szText) ? szText : szKey;
        }
    }
}
