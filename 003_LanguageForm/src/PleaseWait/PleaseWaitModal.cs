using System;
using System.Threading;
using System.Windows.Forms;

namespace BrariVel.PleaseWait
{
	///-------------------------------------------------------------------------
	/// internal static class PleaseWaitModal
	///
	/// The workers' finished callbacks close the please-wait dialog that the
	/// form shows modally just after starting the worker. Mono may run a call
	/// marshalled with Invoke while ShowDialog is still setting the dialog up;
	/// Close on a dialog whose window is not made yet disposes it, and the form
	/// then waits on a dialog that never closes. So a worker waits until the
	/// dialog is modal (5 seconds at most) before it calls back.
	///-------------------------------------------------------------------------
	internal static class PleaseWaitModal
	{
		public static void Wait( Form form )
		{
			for( int i = 0; i < 500; i++ )
			{
				if( ( bool )form.Invoke( new Func<bool>( IsModal ) ) )
					return;
				Thread.Sleep( 10 );
			}
		}

		private static bool IsModal()
		{
			foreach( Form openForm in Application.OpenForms )
			{
				if( openForm is ValtaVan.PleaseWaitForm.PleaseWaitForm && openForm.Modal && openForm.IsHandleCreated )
					return true;
			}
			return false;
		}
	}
}
