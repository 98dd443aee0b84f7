using System;
using System.Collections.Generic;

namespace ValtaVan.CALVERENMessage
{
    public partial class EepromMessage
    {
        //===========================================================================
        // Write each value as one byte, at consecutive addresses from ulAddress
        // (as the identification reads the mode and antenna flags back); the
        // first error, or 0
        //===========================================================================
        public static int Write(UInt32 ulAddress, List<UInt32> ulData)
        {
            int nResult = 0;
            for (int i = 0; i < ulData.Count; i++)
            {
                int nWrite = Write(ulAddress + (UInt32)i, (UInt32)(byte)ulData[i]);
                if (nResult == 0)
                {
                    nResult = nWrite;
                }
            }
            return nResult;
        }
    }
}
