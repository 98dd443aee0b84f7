namespace CALVERENCommon.Utilities
{
    public static partial class Utilities
    {
        //===========================================================================
        // The position of a token in a '|'-separated list, -1 if it isn't there
        //===========================================================================
        public static int FindTokenIndex(string szToken, string szPipeList)
        {
            return System.Array.IndexOf(szPipeList.Split('|'), szToken);
        }
    }
}
