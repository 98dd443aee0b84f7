// Stand-in for A.StringDecoder: the decoder of the strings that the first commit hides in an
// encrypted resource that is not in the repository (DESIGN.md "Hidden strings"). It decodes
// nothing and yields no text: every string it stands for is empty. SurveyCollectionData's field
// names and the name of its settings file are such strings, so the field chooser has no fields
// and the survey table shows all its columns in the table builder's order.
namespace A
{
    internal static class StringDecoder
    {
        internal static string Decode(int iOffset)
        {
            return string.Empty;
        }
    }
}
