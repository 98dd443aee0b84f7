namespace ValtaVan.Properties
{
    //==============================================================================
    // Strongly typed access to Resources.resx
    //==============================================================================
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ValtaVan.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Apply
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Apply"); }
        }

        internal static global::System.Drawing.Bitmap DORRIVIA_LOGO_R_RGB
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DORRIVIA_LOGO_R_RGB"); }
        }

        internal static global::System.Drawing.Bitmap RENTADEX_LOGO_R_Horizontal_RGB
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RENTADEX_LOGO_R_Horizontal_RGB"); }
        }
    }
}
