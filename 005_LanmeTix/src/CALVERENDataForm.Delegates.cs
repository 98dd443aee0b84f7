/*
 * Part of the data form that declares three parameterless delegates for signalling finished
 * populate, filter and reference work, and a routine that empties the grid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Security.Principal;
using SyteVik;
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

		private void ClearGrid()
		{
			dgvDataSpreadSheet.DataSource = (object)null;
			dgvDataSpreadSheet.Rows.Clear();
		}
	}
}
