/*
 * Passes the name of the newly chosen reference selection to ReferenceEventHandler subscribers;
 * the constructor stores it unchanged in a public field.
 */
using System;

namespace LanmeTix.Event
{
	/// <summary>
	/// Event args class for a reference event
	/// </summary>
	public class ReferenceEventArgs : EventArgs
	{
		/// <summary>
		/// Name of the new reference selection.
		/// </summary>
		public string mszReference;
		/// <summary> The constructor for ReferenceEventArgs.
		/// 
		/// </summary>
		public ReferenceEventArgs(string szReference)
		{
			mszReference = szReference;
		}

	}
}
