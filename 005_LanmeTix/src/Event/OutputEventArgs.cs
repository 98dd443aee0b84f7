/*
 * Carries the output file to OutputEventHandler subscribers through a public field that the
 * constructor sets.
 */
using System;

namespace LanmeTix.Event
{
	/// <summary>
	/// Event args for creating an output event.
	/// </summary>
	public class OutputEventArgs : EventArgs
	{
		/// <summary>
		/// The output file.
		/// </summary>
		public string mszFile;
		/// <summary> The constructor for OutputEventArgs.
		/// 
		/// </summary>
		public OutputEventArgs(string szFile)
		{
			mszFile = szFile;
		}

	}
}
