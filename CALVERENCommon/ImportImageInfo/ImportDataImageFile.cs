/*
 * Holds three file extensions, each with its leading dot, for the data viewer's text exports;
 * nothing here reads or writes a file.
 */
namespace CALVERENCommon.ImportImageInfo
{
    //==============================================================================
    // The extensions of the data viewer's text exports
    //==============================================================================
    public static class ImportDataImageFile
    {
        public const string SemiFile = ".semi";
        public const string CSVFile = ".csv";
        public const string TXTFile = ".txt";
    }
}
