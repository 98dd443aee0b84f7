namespace CALVERENCommon.SurveyCert
{
    //==============================================================================
    // A survey certificate's serial number is PRODUCT-digits; a recyclable unit's
    // product ends in this text, which is not part of the product's name
    //==============================================================================
    public static class SurveyCert
    {
        public const string szRecyclableText = "RECYCLABLE";
    }
}
