/*
 * Value-type record of one frequency setting; a default instance has every flag false and
 * frequency 0.
 */
using Microsoft.Win32.SafeHandles;

using ValtaVan.CALVERENMessage;

using System.Management;
using ValtaVan.CALVERENData;

namespace ValtaVan.CALVERENThread
{   
    public struct CustomFrequency
    {
        public bool enabled;
        public bool sonde_line;
        public uint frequency;
        public bool cd_enabled;
    }
}
