using System;

namespace BrariVel.LanguageEvent
{
	///-------------------------------------------------------------------------
	/// public class FindEventArgs
	///
	/// One search asked for in the find form
	///-------------------------------------------------------------------------
	public class FindEventArgs: EventArgs
	{
		// The search goes forwards (true) or backwards from the current cell
		public bool mbForwards;
		// Name of the column to search, or SHOW_ALL for every column
		public string mszColumn;
		// Text to look for
		public string mszText;
		// The whole cell must equal the text, not just hold it
		public bool mbMatchWholeWord;
		// Upper and lower case must match
		public bool mbMatchCase;
	}
}
