// Stand-in for the hidden string table of ServiceRequestForm (A.StringTable and the decoder its
// texts go through). The table's blob is not in the repository, so this yields no text: every
// Get gives an empty string. It decodes nothing. ServiceRequestForm therefore has no captions,
// no fault-code column name and no system-record key for the company address (README).
namespace ValtaVan.ServiceRequestForm
{
    internal static class StringTable
    {
        internal static string Get(int nOffset)
        {
            return string.Empty;
        }
    }
}
