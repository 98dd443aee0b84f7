using CALVERENCommon;
using CALVERENCommon.SelectionData;
using System.Windows.Forms;

namespace LanmeTix.Event
{
	/// <summary>
	/// CancelEventHandler is the class handler for cancel events.
	/// </summary>
	public delegate void CancelEventHandler(object source, System.EventArgs e);
	/// <summary>
	/// OutputEventHandler is the class handler for create output events.
	/// </summary>
	public delegate void OutputEventHandler (object source, OutputEventArgs e); 
	/// <summary>
	/// FilterEventHandler is the class handler for filter
	/// </summary>
	public delegate void FilterEventHandler (object source, System.EventArgs e); 
	/// <summary>
	/// ReferenceEventHandler is the class handler for reference
	/// </summary>
	public delegate void ReferenceEventHandler (object source, ReferenceEventArgs e); 
	/// <summary>
	/// FieldEventHandler is the class handler for field
	/// </summary>
	public delegate void FieldEventHandler (object source, System.EventArgs e);  
	/// <summary>
	/// DisplayEventHandler is the class handler for display
	/// </summary>
	public delegate void DisplayEventHandler (object source, System.EventArgs e);  
}
