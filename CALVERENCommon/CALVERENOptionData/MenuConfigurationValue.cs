namespace CALVERENCommon.CALVERENOptionData
{
    //==============================================================================
    // One named set of menu-option values for a model
    //==============================================================================
    public class MenuConfigurationValue
    {
        public string Name = string.Empty;
        public string RDMDisplay = string.Empty;
    }
}
