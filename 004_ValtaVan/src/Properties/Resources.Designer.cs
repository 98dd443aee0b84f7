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

        internal static global::System.Drawing.Bitmap WriteSetup3
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WriteSetup3"); }
        }

        internal static global::System.Drawing.Bitmap Settings
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Settings"); }
        }

        internal static global::System.Drawing.Bitmap New
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("New"); }
        }

        internal static global::System.Drawing.Bitmap Open
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Open"); }
        }

        internal static global::System.Drawing.Bitmap Rename
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rename"); }
        }

        internal static global::System.Drawing.Bitmap Delete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Delete"); }
        }

        internal static global::System.Drawing.Bitmap Exit
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Exit"); }
        }

        internal static global::System.Drawing.Bitmap Close
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Close"); }
        }

        internal static global::System.Drawing.Bitmap QuikView
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("QuikView"); }
        }

        internal static global::System.Drawing.Bitmap WriteSoftware
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WriteSoftware"); }
        }

        internal static global::System.Drawing.Bitmap Send
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Send"); }
        }

        internal static global::System.Drawing.Bitmap Read
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Read"); }
        }

        internal static global::System.Drawing.Bitmap Reference
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reference"); }
        }
    }
}
