using System;
using System.Windows.Forms;

namespace LanguageForm
{
	///-------------------------------------------------------------------------
	/// static class Program
	///
	/// The start of the translation editor: LanguageForm.exe [Level1[.Level2]]
	///-------------------------------------------------------------------------
	static class Program
	{
		[STAThread]
		static void Main( string[] args )
		{
			// The data folder and its shipped files (the language file among them)
			// are set up as ValtaVan sets them up.
			ValtaVan.Program.SetUpDataFolder();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );
			Application.Run( new global::LanguageForm.LanguageForm( args ?? new string[ 0 ] ) );
		}
	}
}
