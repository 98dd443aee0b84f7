using System;

namespace BrariVel.LanguageEvent
{
	// Raised after the translations have been saved
	public delegate void CallbackEventHandler( object sender, EventArgs e );

	// Raised by the find form for each search
	public delegate void FindEventHandler( object sender, FindEventArgs e );

	// Raised when the find form closes
	public delegate void CloseEventHandler( object sender, EventArgs e );

	// Reloads the editor's table (after a language is added)
	public delegate void CreateDataTableEventHandler( object sender, EventArgs e );
}
