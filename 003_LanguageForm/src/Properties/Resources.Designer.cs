namespace BrariVel.Properties
{
	///-------------------------------------------------------------------------
	/// Strongly typed access to Resources.resx (blank placeholder images)
	///-------------------------------------------------------------------------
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
				if( object.ReferenceEquals( resourceMan, null ) )
				{
					resourceMan = new global::System.Resources.ResourceManager( "BrariVel.Properties.Resources", typeof( Resources ).Assembly );
				}
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap Import
		{
			get { return ( global::System.Drawing.Bitmap )ResourceManager.GetObject( "Import" ); }
		}

		internal static global::System.Drawing.Bitmap Export
		{
			get { return ( global::System.Drawing.Bitmap )ResourceManager.GetObject( "Export" ); }
		}

		internal static global::System.Drawing.Bitmap Save
		{
			get { return ( global::System.Drawing.Bitmap )ResourceManager.GetObject( "Save" ); }
		}
	}
}
