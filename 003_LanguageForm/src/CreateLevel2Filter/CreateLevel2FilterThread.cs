using System;
using System.Threading;

namespace BrariVel.CreateLevel2Filter
{
	///-------------------------------------------------------------------------
	/// public class CreateLevel2FilterThread
	///
	/// Worker that builds the level-2 filter list of a level-1 group on a
	/// background thread and hands the form back its finished callback
	///-------------------------------------------------------------------------
	public class CreateLevel2FilterThread
	{
		private ManualResetEvent mStopEvent;
		private ManualResetEvent mStoppedEvent;
		private LanguageForm.LanguageForm mForm;
		private string mszLevel1Filter;

		public CreateLevel2FilterThread( ManualResetEvent stopEvent, ManualResetEvent stoppedEvent, LanguageForm.LanguageForm form,
			string szLevel1Filter )
		{
			mStopEvent      = stopEvent;
			mStoppedEvent   = stoppedEvent;
			mForm           = form;
			mszLevel1Filter = szLevel1Filter;
		}

		///---------------------------------------------------------------------
		/// public void Run()
		///
		/// Builds the list, then calls the form's finished callback on its own
		/// thread, which closes the please-wait dialog
		///---------------------------------------------------------------------
		public void Run()
		{
			try
			{
				mForm.CreateLevel2Filter( mszLevel1Filter );
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "CreateLevel2FilterThread::Run", e );
			}
			finally
			{
				if( mForm.IsHandleCreated )
				{
					BrariVel.PleaseWait.PleaseWaitModal.Wait( mForm );
					mForm.Invoke( mForm.mCreateLevel2FilterThreadFinished );
				}
			}
		}
	}
}
