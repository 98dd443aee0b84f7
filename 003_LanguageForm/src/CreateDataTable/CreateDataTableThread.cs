using System;
using System.Threading;

namespace BrariVel.CreateDataTable
{
	///-------------------------------------------------------------------------
	/// public class CreateDataTableThread
	///
	/// Worker that builds the translation table for the editor's filters on a
	/// background thread and hands the form back its finished callback
	///-------------------------------------------------------------------------
	public class CreateDataTableThread
	{
		private ManualResetEvent mStopEvent;
		private ManualResetEvent mStoppedEvent;
		private LanguageForm.LanguageForm mForm;
		private string mszLevel1Filter;
		private string mszLevel2Filter;

		public CreateDataTableThread( ManualResetEvent stopEvent, ManualResetEvent stoppedEvent, LanguageForm.LanguageForm form,
			string szLevel1Filter, string szLevel2Filter )
		{
			mStopEvent      = stopEvent;
			mStoppedEvent   = stoppedEvent;
			mForm           = form;
			mszLevel1Filter = szLevel1Filter;
			mszLevel2Filter = szLevel2Filter;
		}

		///---------------------------------------------------------------------
		/// public void Run()
		///
		/// Builds the table, then calls the form's finished callback on its own
		/// thread, which closes the please-wait dialog
		///---------------------------------------------------------------------
		public void Run()
		{
			try
			{
				mForm.CreateDataTable( mszLevel1Filter, mszLevel2Filter );
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "CreateDataTableThread::Run", e );
			}
			finally
			{
				if( mForm.IsHandleCreated )
				{
					BrariVel.PleaseWait.PleaseWaitModal.Wait( mForm );
					mForm.Invoke( mForm.mCreateDataTableThreadFinished );
				}
			}
		}
	}
}
