/*
 * Part of the data form that declares three parameterless delegates for signalling finished
 * populate, filter and reference work. It has two event handlers that both forward to one shared
 * method, and a routine that empties the grid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Security.Principal;
using SyteVik;
using LanmeTix.AppSession;
using CALVERENCommon;
using CALVERENCommon.SelectionData;
using LanmeTix.MacroData;

namespace LanmeTix
{
	public partial class CALVERENDataForm : Form
	{
		public delegate void PopulateThreadFinished();
		public delegate void FilterThreadFinished();
		public delegate void ReferenceThreadFinished();

		private void OnActionInvoked(object sender, EventArgs e)
		{
			cfc31574b8e635da5506083973001a9ba(sender, e);
		}

		/// <summary>
		/// Passes on the same sender and arguments as OnActionInvoked, so either event gives the
		/// same result.
		/// </summary>
		private void OnAlternateActionInvoked(object sender, EventArgs e)
		{
			cfc31574b8e635da5506083973001a9ba(sender, e);
		}

		private void ClearGrid()
		{
			c471804459a398c326448cad68449fba0.DataSource = (object)null;
			c471804459a398c326448cad68449fba0.Rows.Clear();
		}
	}
}
