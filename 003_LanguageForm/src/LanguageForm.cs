/*
 * Edits the shared translation table held by the LanguageData singleton, using a grid, two filter
 * combo boxes and a language drop-down. Loading and filtering happen in steps. A handler starts a
 * worker thread and blocks the UI on a modal please-wait dialog. The worker object is handed this
 * form, and a finished callback rebinds the grid, rebuilds the lists and closes the dialog. The
 * level-1 and level-2 search strings and their combo indices are shared by the handlers, the
 * workers and PopulateFilterList, with -1 marking a command-line filter whose combo position is
 * still to be found. Edits go into the bound table, and save, import, export and language choice
 * all pass through LanguageData.
 */
using System;
using System.Threading;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanguageForm
{
	///-------------------------------------------------------------------------
	/// public class LanguageForm
	///
	/// Public class for language translation form
	///
	///-------------------------------------------------------------------------
	public class LanguageForm: System.Windows.Forms.Form
	{
		/// <summary>
		/// True only after SetCallbackEvent has added a handler; SaveMenuOnClick raises OnCallback
		/// only when this is set, so the event is never raised without a subscriber.
		/// </summary>
		private bool m_LaunchCallback;
		/// <summary>
		/// Keeps OnFindMenu to one open find form at a time; it is set when the form is shown and
		/// cleared by OnFindFormClose.
		/// </summary>
		private bool m_bFindFormOn;
		/// <summary>
		/// One please-wait dialog is reused for every load: each launcher shows it modally and each
		/// finished callback closes it.
		/// </summary>
		private ValtaVan.PleaseWaitForm.PleaseWaitForm m_PleaseWaitForm;
		/// <summary>
		/// Position of the level-1 choice in m_toolStripLanguage, with 0 for SHOW_ALL and -1 while
		/// a command-line filter waits for PopulateFilterList to find its position.
		/// </summary>
		private int m_nLanguageFilterIndex;
		/// <summary>
		/// Level-1 text handed to both worker threads; it holds either SHOW_ALL or one of the
		/// level-1 filter names.
		/// </summary>
		private string m_szLevel1SearchFilter;
		/// <summary>
		/// Level-2 counterpart of the index and text above, filled by the level-2 combo handler and
		/// read by the next full reload.
		/// </summary>
		private int m_nLevel2SearchFilterIndex;
		private string m_szLevel2SearchFilter;
		/// <summary>
		/// Filters taken from the first command-line argument; RunCreateDataTableThread copies them
		/// into the search filters once and then empties them.
		/// </summary>
		private string m_szLevel1Filter;
		private string m_szLevel2Filter;
		/// <summary>
		/// Worker for the full reload; the thread is replaced and its two events are reset on every
		/// call to m_EventProcessing.
		/// </summary>
		private System.Threading.Thread m_CreateDataTableThread;
		private System.Threading.ManualResetEvent m_CreateDataTableManualResetEvent;
		private System.Threading.ManualResetEvent m_AbortCreateDataTableThread;
		/// <summary>
		/// Wraps CreateDataTableThreadCallback and is public, like CreateDataTable, which is what
		/// the form exposes to the worker object it is handed to.
		/// </summary>
		public CreateDataTableThreadFinished mCreateDataTableThreadFinished;
		/// <summary>
		/// Worker and events for rebuilding only the level-2 list, following the same pattern as
		/// the full reload.
		/// </summary>
		private System.Threading.Thread m_CreateLevel2FilterThread;
		private System.Threading.ManualResetEvent m_CreateLevel2FilterManualResetEvent;
		private System.Threading.ManualResetEvent m_AbortCreateLevel2FilterThread;
		public CreateLevel2FilterThreadFinished mCreateLevel2FilterThreadFinished;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Bound to LanguageData's DataTable after each load; SaveMenuOnClick reads its DataSource
		/// back as the table to write.
		/// </summary>
		private System.Windows.Forms.DataGridView m_dataGridViewTranslations;
		private System.Windows.Forms.SaveFileDialog m_SaveFileDialog;
		private System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
		private System.Windows.Forms.ToolStripSplitButton m_toolStripSplitButtonFile;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemImport;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemExport;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemSave;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemExit;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator1;
		private System.Windows.Forms.ToolStripSplitButton m_toolStripDropDownLanguage;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator2;
		private System.Windows.Forms.ToolStripLabel m_toolStripLabelLevel1Filter;
		private System.Windows.Forms.ToolStripComboBox m_toolStripLanguage;
		private System.Windows.Forms.ToolStripLabel m_toolStripLabelLevel2Filter;
		private System.Windows.Forms.ToolStripComboBox m_toolStripLevel2Filter;
		private System.Windows.Forms.ToolStripButton m_toolStripButtonApply;
		private System.Windows.Forms.ToolStrip m_toolStrip;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton m_toolStripButtonFind;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemNewLanguage;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator5;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton m_toolStripButtonEdit;

		// Public constructor
		public LanguageForm( string[] args )
		{			
			// Construction failures are logged and not rethrown.
			try
			{				
				InitializeComponent();
				IntPtr hLanguageDropDown = m_toolStripDropDownLanguage.DropDown.Handle;	// under Mono a drop-down window first made inside the please-wait dialog never shows

				m_szLevel1Filter = string.Empty;
				m_szLevel2Filter = string.Empty;

				// The first argument preselects filters as level1.level2. For example, Menu.File
				// gives level 1 Menu and level 2 File, Menu alone sets only level 1, and any parts
				// after the second dot are ignored.
				if( args.Length > 0 )
				{
					m_szLevel1Filter = args[ 0 ].Split( '.' )[ 0 ];
					if( args[ 0 ].Split( '.' ).Length > 1 )
						m_szLevel2Filter = args[ 0 ].Split( '.' )[ 1 ];
				}

				// No save callback exists until SetCallbackEvent is called, and no find form is
				// open yet.
				m_LaunchCallback = false;
				m_bFindFormOn    = false;

				// Create the events for the thread that creates the data table
				m_CreateDataTableManualResetEvent = new ManualResetEvent( false );
				m_AbortCreateDataTableThread      = new ManualResetEvent( false );

				// Create delegate for the thread to call the callback to update the form when the create data table thread is finished
				mCreateDataTableThreadFinished = new CreateDataTableThreadFinished(CreateDataTableThreadCallback);

				// Create the events for the thread that creates the level 2 filter
				m_CreateLevel2FilterManualResetEvent = new ManualResetEvent( false );
				m_AbortCreateLevel2FilterThread      = new ManualResetEvent( false );

				// Create delegate for the thread to call the callback to update the form when the level 2 filter thread is finished
				mCreateLevel2FilterThreadFinished = new CreateLevel2FilterThreadFinished(CreateLevel2FilterThreadCallback);

				// Created once and reused, because a form closed after ShowDialog is hidden rather
				// than disposed and can be shown modally again.
				m_PleaseWaitForm = new ValtaVan.PleaseWaitForm.PleaseWaitForm();
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "LanguageFormConstructor", e );
			}
		}
		
		///---------------------------------------------------------------------
		/// private void OnLoad( object sender, System.EventArgs e )
		///
		/// Fires when form is loaded.
		///---------------------------------------------------------------------
		private void OnLoad( object sender, System.EventArgs e )
		{
			try
			{
				// Each combo is seeded with SHOW_ALL alone at index 0. Setting SelectedIndex to 0
				// raises SelectedIndexChanged, but m_nLanguageFilterIndex still has its default 0,
				// so the level-1 handler returns early instead of starting a level-2 load.
				m_toolStripLanguage.Items.Clear();
				m_toolStripLanguage.Items.Add( "SHOW_ALL" );
				m_toolStripLanguage.SelectedIndex = 0;
				m_toolStripLevel2Filter.Items.Clear();
				m_toolStripLevel2Filter.Items.Add( "SHOW_ALL" );
				m_toolStripLevel2Filter.SelectedIndex = 0;


				// Starts with no filter chosen; if a command-line filter was given,
				// RunCreateDataTableThread replaces these before the first load.
				m_szLevel1SearchFilter		  = "SHOW_ALL";
				m_nLanguageFilterIndex        = 0;
				m_szLevel2SearchFilter		  = "SHOW_ALL";
				m_nLevel2SearchFilterIndex    = 0;
				// The first load runs inside Load and blocks until the worker's callback closes
				// the please-wait dialog.
				m_EventProcessing( sender, e );
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnLoad", ex );
			}
		}

		///---------------------------------------------------------------------
		/// private void m_EventProcessing( object sender, System.EventArgs e )
		///
		/// This function fetches the translations into the grid
		///---------------------------------------------------------------------
		private void m_EventProcessing( object sender, System.EventArgs ea )
		{
			try
			{
				// The grid is unbound before Rows.Clear because a data-bound DataGridView does not
				// allow its rows to be cleared directly.
				m_dataGridViewTranslations.DataSource = null;
				m_dataGridViewTranslations.Rows.Clear();

				// Both events start unsignaled for the new worker; they are the ones handed to the
				// worker object built in RunCreateDataTableThread.
				m_CreateDataTableManualResetEvent.Reset();
				m_AbortCreateDataTableThread.Reset();

				// Create a new thread for fetching the translations
				m_CreateDataTableThread = new Thread( new ThreadStart( RunCreateDataTableThread ) );
				// The thread starts before ShowDialog because ShowDialog blocks this handler until
				// CreateDataTableThreadCallback closes the dialog.
				m_CreateDataTableThread.Name = "CreateDataTableThread";
				m_CreateDataTableThread.Start();

				// Show modal dialog to "Please Wait..."
				m_PleaseWaitForm.ShowDialog();
				
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "EventProcessing", e );			
			}		
		}

		///---------------------------------------------------------------------
		/// private void RunCreateDataTableThread()
		///
		/// This function runs the CreateDataTableThread
		///---------------------------------------------------------------------
		private void RunCreateDataTableThread()
		{
			try
			{
				// A pending command-line filter overrides the current selection once; the -1 index
				// tells PopulateFilterList to look up its combo position by name.
				if( ! string.IsNullOrEmpty( m_szLevel1Filter ) )
				{
					m_szLevel1SearchFilter     = m_szLevel1Filter;
					m_nLanguageFilterIndex = -1;
				}

				if( ! string.IsNullOrEmpty( m_szLevel2Filter ) )
				{
					m_szLevel2SearchFilter   = m_szLevel2Filter;
					m_nLevel2SearchFilterIndex = -1;
				}


				// The worker object gets both events, this form and the two search strings, and
				// Run executes on this background thread.
				BrariVel.CreateDataTable.CreateDataTableThread createTranslatorCacheThread = new BrariVel.CreateDataTable.CreateDataTableThread( m_CreateDataTableManualResetEvent, m_AbortCreateDataTableThread,
					this, m_szLevel1SearchFilter, m_szLevel2SearchFilter );
				createTranslatorCacheThread.Run();

				// Cleared after the run so that later Apply clicks use the combo selections and
				// not the command-line filters.
				m_szLevel1Filter = string.Empty;
				m_szLevel2Filter = string.Empty;

			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "FetchTranslations", e );
			}
		}


		///---------------------------------------------------------------------
		/// private void CreateDataTableThreadCallback()
		///
		/// Callback functrion called by CreateDataTableThread when it is finished.
		/// Updates the the GUI based upon the fetched translations.
		///---------------------------------------------------------------------
		private void CreateDataTableThreadCallback()
		{
			try
			{
				// Clear the tool strip items
				m_toolStripDropDownLanguage.DropDownItems.Clear();
				// All three lists are emptied here because PopulateFilterList only appends to
				// them.
				m_toolStripLanguage.Items.Clear();
				m_toolStripLevel2Filter.Items.Clear();

				// The grid binds straight to the shared table, so cell edits change that table and
				// Save writes it back.
				m_dataGridViewTranslations.DataSource = CALVERENCommon.LanguageData.LanguageData.Instance.DataTable;

				// Columns are unfrozen and set to NotSortable, so clicking a header never reorders
				// the rows.
				foreach( DataGridViewColumn dataColumn in m_dataGridViewTranslations.Columns )
				{
					dataColumn.Frozen = false;				
					dataColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				}

				// Update the window title
				this.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName( "TranslatorMaintenanceTitle", "Translator maintenance - " ) + CALVERENCommon.LanguageData.LanguageData.Instance.CurrentLanguage;

				// Rebuilds the combos from the lists LanguageData holds after the load and
				// restores the chosen selections.
				PopulateFilterList();

				// Close the please wait dialog, if it is still opened
				m_PleaseWaitForm.Close();

			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "CreateDataTableThreadCallback", e );
			}
		}

		///---------------------------------------------------------------------
		/// public void CreateDataTable( string szLevel1Filter, string szLevel2Filter )
		///
		/// Creates the data table for the given filters
		///---------------------------------------------------------------------
		public void CreateDataTable( string szLevel1Filter, string szLevel2Filter )
		{
			try
			{
				// Runs on whichever thread calls it; exceptions from LanguageData are logged here
				// and never reach the caller.
				CALVERENCommon.LanguageData.LanguageData.Instance.CreateDataTable( szLevel1Filter, szLevel2Filter );

			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "CreateDataTable", e );			
			}		
		}


		///---------------------------------------------------------------------
		/// private void LauchCreateLevel2FilterThread()
		///
		/// This function launches the CreateLevel2FilterThread
		///---------------------------------------------------------------------
		private void LauchCreateLevel2FilterThread()
		{
			try
			{
				// Mirrors m_EventProcessing: reset both events, start the worker, then block on
				// the modal dialog that CreateLevel2FilterThreadCallback closes.
				m_CreateLevel2FilterManualResetEvent.Reset();
				m_AbortCreateLevel2FilterThread.Reset();

				// Create a new thread for populating the level 2 filter list
				m_CreateLevel2FilterThread = new Thread( new ThreadStart( RunCreateLevel2FilterThread ) );
				m_CreateLevel2FilterThread.Name = "CreateLevel2FilterThread";
				m_CreateLevel2FilterThread.Start();

				// Show modal dialog to "Please Wait..."
				m_PleaseWaitForm.ShowDialog();
				
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "LauchCreateLevel2FilterThread", e );			
			}	
		}


		///---------------------------------------------------------------------
		/// private void RunCreateLevel2FilterThread()
		///
		/// This function runs the CreateLevel2FilterThread
		///---------------------------------------------------------------------
		private void RunCreateLevel2FilterThread()
		{
			try
			{
				// Only the level-1 search string is handed over, taken from the current level-1
				// combo choice.
				BrariVel.CreateLevel2Filter.CreateLevel2FilterThread createLevel2FilterThread 
					= new BrariVel.CreateLevel2Filter.CreateLevel2FilterThread( m_CreateLevel2FilterManualResetEvent, 
					m_AbortCreateLevel2FilterThread, 
					this,
					m_szLevel1SearchFilter );

				createLevel2FilterThread.Run();
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "FetchLanguagePairs", e );
			}
		}


		///---------------------------------------------------------------------
		/// private void CreateLevel2FilterThreadCallback()
		///
		/// Callback functrion called by CreateLevel2FilterThread when it is finished.
		/// Updates the the GUI based upon the fetched level 2 filters.
		///---------------------------------------------------------------------
		private void CreateLevel2FilterThreadCallback()
		{
			try
			{
				// Clear the tool strip items
				m_toolStripLevel2Filter.Items.Clear();
				// SHOW_ALL is put back at index 0 and selected. This raises the level-2 handler
				// and resets m_szLevel2SearchFilter to SHOW_ALL, so a level-2 choice never carries
				// over a level-1 change.
				m_toolStripLevel2Filter.Items.Add( "SHOW_ALL" );
				m_toolStripLevel2Filter.SelectedIndex = 0;
				//
				// Iterate through the level 2 filter list and populate the tool strip items
				//
				for( int i = 0; i < CALVERENCommon.LanguageData.LanguageData.Instance.Level2FilterCount; i++ )
				{
					// Filter i lands at combo index i+1 because SHOW_ALL holds index 0.
					string strFilter = CALVERENCommon.LanguageData.LanguageData.Instance.Level2FilterAtIndex( i );
					m_toolStripLevel2Filter.Items.Add( strFilter );
				}


				// Close the please wait dialog, if it is still opened
				m_PleaseWaitForm.Close();
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "FetchLanguagePairsThreadCallback", e );
			}
		}


		///---------------------------------------------------------------------
		/// public void CreateLevel2Filter( string szLevel1Filter )
		///
		/// This function Creates the Level2Filter
		///---------------------------------------------------------------------
		public void CreateLevel2Filter( string szLevel1Filter )
		{
			try
			{
				CALVERENCommon.LanguageData.LanguageData.Instance.CreateLevel2Filter( szLevel1Filter );

			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "CreateLevel2FilterCache", e );			
			}		
		}

		///---------------------------------------------------------------------
		/// public void SetCallbackEvent( CallbackEventHandler callbackEvent )
		///
		/// Sets the CallbackEvent
		///---------------------------------------------------------------------
		public void SetCallbackEvent( BrariVel.LanguageEvent.CallbackEventHandler callbackEvent )
		{
			try
			{
				// Each call adds another subscriber, so registering the same handler twice makes
				// it run twice per save.
				m_LaunchCallback = true;
				OnCallback += new BrariVel.LanguageEvent.CallbackEventHandler( callbackEvent );  
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "SetCallbackEvent", e );			
			}		
		}

		///---------------------------------------------------------------------
		/// private void ImportSpreadsheetOnClick( object sender, System.EventArgs e )
		///
		/// This function fires when a user wants to import a spreadsheet with
		/// the language data.
		///---------------------------------------------------------------------
		private void ImportSpreadsheetOnClick( object sender, System.EventArgs e )
		{
			try
			{
				DialogResult result = m_OpenFileDialog.ShowDialog();

				if( result == DialogResult.OK )
				{
					// Reset the filter boxes
					m_szLevel1SearchFilter	  = "SHOW_ALL";
					m_nLanguageFilterIndex     = 0;
					m_szLevel2SearchFilter	  = "SHOW_ALL";
					m_nLevel2SearchFilterIndex    = 0;

					// The spreadsheet is read into LanguageData and written to XML at once, so an
					// import is stored before the grid reloads.
					CALVERENCommon.LanguageData.LanguageData.Instance.ReadXLS( m_OpenFileDialog.FileName );
					CALVERENCommon.LanguageData.LanguageData.Instance.WriteXML();
					
					m_EventProcessing( sender, e );	
				}

			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "ImportSpreadsheetOnClick", ex );			
			}		
		}

		///---------------------------------------------------------------------
		/// private void ExportSpreadsheetOnClick( object sender, System.EventArgs e )
		///
		/// This function fires when a user wants to export the language data to
		/// a spreadsheet.
		///---------------------------------------------------------------------
		private void ExportSpreadsheetOnClick( object sender, System.EventArgs e )
		{
			try
			{
				DialogResult result = m_SaveFileDialog.ShowDialog();

				if( result == DialogResult.OK )
				{	
					// SaveFileDialog asks before overwriting by default, so an existing file is
					// deleted only after the user confirmed it, and WriteXLS never meets an
					// existing file at that path.
					if( System.IO.File.Exists( m_SaveFileDialog.FileName ) )
						System.IO.File.Delete( m_SaveFileDialog.FileName );

					CALVERENCommon.LanguageData.LanguageData.Instance.WriteXLS( m_SaveFileDialog.FileName );
				}
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "ExportSpreadsheetOnClick", ex );			
			}		
		}

		///---------------------------------------------------------------------
		/// private void SaveMenuOnClick( object sender, System.EventArgs e )
		///
		/// Handles the "Save" menu click
		///---------------------------------------------------------------------
		private void SaveMenuOnClick( object sender, System.EventArgs e )
		{
			try
			{
				// The grid's bound table, with its cell edits, is handed back to LanguageData
				// before writing.
				CALVERENCommon.LanguageData.LanguageData.Instance.DataTable =  m_dataGridViewTranslations.DataSource as System.Data.DataTable;
				CALVERENCommon.LanguageData.LanguageData.Instance.WriteXML();

				// OnCallback has a subscriber only when m_LaunchCallback is true, so this check
				// keeps the raise from running with no handler.
				if( m_LaunchCallback )
					OnCallback( this, new System.EventArgs() );					
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "SaveMenuOnClick", ex );			
			}
		}

		///---------------------------------------------------------------------
		/// private void ExitOnClick( object sender, System.EventArgs e )
		///
		/// Exit the program
		///---------------------------------------------------------------------
		private void ExitOnClick( object sender, System.EventArgs e )
		{
			try
			{
				Close();
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "ExitOnClick", ex );
			}		
		}

		///---------------------------------------------------------------------
		/// private void OnFormClosing( object sender, System.FormClosingEventArgs ea )
		///
		/// This function fires when the form is closing
		///---------------------------------------------------------------------
		private void OnFormClosing( object sender, System.Windows.Forms.FormClosingEventArgs ea )
		{
			try
			{			
				// The answer only decides whether to save; the close is never cancelled, and
				// answering No leaves grid edits unsaved.
				if( MessageBox.Show( CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName( "SaveChangesOnExit", "Save the changes?" ),
					CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName( "TranslatorMaintenance", "Translator maintenance" ), MessageBoxButtons.YesNo ) == DialogResult.Yes )
				{					
					SaveMenuOnClick( sender, ea );
				}			
			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnFormClosing", e );
			}		
		}

		///---------------------------------------------------------------------
		/// private void ToolStripMenuItemOnClick( object sender, System.EventArgs e )
		///
		/// This function fires when the menu item language button is clicked
		///---------------------------------------------------------------------
		private void ToolStripMenuItemOnClick( object sender, System.EventArgs e )
		{
			try
			{
				// sender is a drop-down item built in PopulateFilterList, and
				// ToolStripItem.ToString returns its Text, the language name; the choice is
				// written to XML immediately rather than at Save.
				this.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName( "TranslatorMaintenanceTitle", "Translator maintenance - " ) + sender.ToString();
				CALVERENCommon.LanguageData.LanguageData.Instance.CurrentLanguage = sender.ToString();
				CALVERENCommon.LanguageData.LanguageData.Instance.WriteXML();
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "ToolStripMenuItemOnClick", ex );
			}
		}

		///---------------------------------------------------------------------
		/// private void ChangeFocusTo_m_dataGridViewTranslations( object sender, 
		///		System.EventArgs e )
		///
		/// This function sets the focus to the form.
		///---------------------------------------------------------------------
		private void ChangeFocusTo_m_dataGridViewTranslations( object sender, 
			System.EventArgs ea )
		{
			Focus();
		}

		///---------------------------------------------------------------------
		/// private void ChangeFocusTo_m_toolStrip( object sender, System.EventArgs e )
		///
		/// This function sets the focus to the form.
		///---------------------------------------------------------------------
		private void ChangeFocusTo_m_toolStrip( object sender, System.EventArgs ea )
		{
			// Raised by MouseEnter on the tool strip; focus moves to the form itself, as it does
			// when the mouse enters the form.
			Focus();
		}

		///---------------------------------------------------------------------
		/// private void PopulateFilterList()
		///
		/// This function populates the filter combo boxes
		///---------------------------------------------------------------------
		private void PopulateFilterList()
		{
			try
			{
				//
				// Iterate through the Languages list and populate the tool strip items
				//
				for( int i = 0; i < CALVERENCommon.LanguageData.LanguageData.Instance.LanguageCount; i++ )
				{
					// Each language becomes a drop-down item wired to ToolStripMenuItemOnClick,
					// which treats the item's text as the language name.
					string strLanguage = CALVERENCommon.LanguageData.LanguageData.Instance.LanguageAtIndex( i );
					m_toolStripDropDownLanguage.DropDownItems.Add( strLanguage, null, new EventHandler( ToolStripMenuItemOnClick ) );
				}

				// SHOW_ALL is index 0, so level-1 filter i sits at combo index i+1. For example,
				// with filters Dialog and Menu and a pending Menu, the match at i 1 sets the index
				// to 2.
				m_toolStripLanguage.Items.Add( "SHOW_ALL" );

				for( int i = 0; i < CALVERENCommon.LanguageData.LanguageData.Instance.Level1FilterCount; i++ )
				{
					string strFilter = CALVERENCommon.LanguageData.LanguageData.Instance.Level1FilterAtIndex( i );

					int nComboBoxIndex = m_toolStripLanguage.Items.Add(
						strFilter );

					// The lookup runs only while the index is -1, so the first name match wins and
					// a selection already held is kept.
					if( String.Compare( strFilter, m_szLevel1SearchFilter ) == 0 && m_nLanguageFilterIndex == -1 )
						m_nLanguageFilterIndex = i+1;
				}

				// Setting this raises the level-1 handler, but m_nLanguageFilterIndex already
				// equals the new index, so no level-2 load starts. If no name matched, the index
				// stays -1 and no item is selected.
				m_toolStripLanguage.SelectedIndex = m_nLanguageFilterIndex;

				m_toolStripLevel2Filter.Items.Add( "SHOW_ALL" );
				//
				// Iterate through the Level2Filter list and populate the tool strip items
				//
				for( int i = 0; i < CALVERENCommon.LanguageData.LanguageData.Instance.Level2FilterCount; i++ )
				{
					string strFilter = CALVERENCommon.LanguageData.LanguageData.Instance.Level2FilterAtIndex( i );
					m_toolStripLevel2Filter.Items.Add( strFilter );

					// Same lookup for level 2; for example, a pending File with level-2 filters
					// Edit and File gives index 2.
					if( String.Compare( strFilter, m_szLevel2SearchFilter ) == 0 && m_nLevel2SearchFilterIndex == -1 )
						m_nLevel2SearchFilterIndex = i+1;
				}

				m_toolStripLevel2Filter.SelectedIndex = m_nLevel2SearchFilterIndex;					

			}
			catch( Exception e )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "PopulateFilterList", e );
			}
		}

		///---------------------------------------------------------------------
		/// private void m_toolStripLanguage_OnSelectedIndexChanged( object sender, System.EventArgs e )
		///
		/// This function fires when the user selects an index from m_toolStripLanguage
		/// combo box.
		///---------------------------------------------------------------------
		private void m_toolStripLanguage_OnSelectedIndexChanged( object sender, System.EventArgs e )
		{
			try
			{
				// Check for duplicate selection 
				if( m_nLanguageFilterIndex == m_toolStripLanguage.SelectedIndex )
				{
					return;
				}

				// Stored before any level-2 work so PopulateFilterList and the next Apply see this
				// choice.
				m_nLanguageFilterIndex = m_toolStripLanguage.SelectedIndex;
				m_szLevel1SearchFilter = m_toolStripLanguage.SelectedItem.ToString();

				// SHOW_ALL, compared ignoring case, cuts the level-2 list to SHOW_ALL alone
				// without a worker; any other choice loads its level-2 filters on a worker behind
				// the please-wait dialog.
				if( String.Compare( m_szLevel1SearchFilter, "SHOW_ALL", true ) == 0 )
				{ 
					m_toolStripLevel2Filter.Items.Clear();
					m_toolStripLevel2Filter.Items.Add( "SHOW_ALL" );
					m_toolStripLevel2Filter.SelectedIndex = 0;
				}
				else
				{
					LauchCreateLevel2FilterThread();
				}
				
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "m_toolStripLanguage_OnSelectedIndexChanged", ex );
			}
		}

		///---------------------------------------------------------------------
		/// private void m_toolStripLevel2Filter_OnSelectedIndexChanged( object sender, System.EventArgs e )
		///
		/// This function fires when the user makes a selection in the m_toolStripLevel2Filter
		/// combo box.
		///---------------------------------------------------------------------
		private void m_toolStripLevel2Filter_OnSelectedIndexChanged( object sender, System.EventArgs e )
		{
			try
			{
				 // Only records the choice; the grid changes when Apply runs m_EventProcessing
				 // with these values.
				 m_nLevel2SearchFilterIndex    = m_toolStripLevel2Filter.SelectedIndex;

				 m_szLevel2SearchFilter	  = m_toolStripLevel2Filter.SelectedItem.ToString();

			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "m_toolStripLevel2Filter_OnSelectedIndexChanged", ex );
			}
		}

		///---------------------------------------------------------------------
		/// private void OnWindowsMessage( object sender, System.EventArgs e )
		///
		/// This function fires when the user clicks on the apply filter button.
		///---------------------------------------------------------------------
		private void OnWindowsMessage( object sender, System.EventArgs e )
		{
			// Wired to the Apply button; it reloads the grid with the stored search filters.
			m_EventProcessing( sender, e );
		}

		///---------------------------------------------------------------------
		/// private void OnFind( object po, 
		///		BrariVel.LanguageEvent.FindEventArgs e )
		///
		/// This function fires when the user searches from the find form.
		///---------------------------------------------------------------------
		private void OnFind( object po, 
			BrariVel.LanguageEvent.FindEventArgs e )
		{
			try
			{
				// mbForwards chooses the direction; neither search wraps around, so with no match
				// ahead the current cell stays where it is.
				if( e.mbForwards )
					SearchForwards( e );
				else
					SearchBackwards( e );
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnFind", ex );
			}
		}

		///---------------------------------------------------------------------
		/// public void SearchForwards( BrariVel.LanguageEvent.FindEventArgs e )
		///
		/// This function performs a forward search thru the translations contained
		/// in m_dataGridViewTranslations
		///---------------------------------------------------------------------
		public void SearchForwards( BrariVel.LanguageEvent.FindEventArgs e )
		{
			try
			{
				// The search starts just after the current cell, so repeated finds step from one
				// match to the next.
				int nRow    = m_dataGridViewTranslations.CurrentCell.RowIndex;
				int nColumn = m_dataGridViewTranslations.CurrentCell.ColumnIndex;
				bool bFound = false;

				for( int i = nRow; i < m_dataGridViewTranslations.Rows.Count; i++ )
				{			
					if( bFound == true )
						break;

					// Example with 3 columns and the current cell at row 2, column 1: the cells
					// checked are (2,2), then (3,0), (3,1), (3,2), and so on to the last row.
					int nStartColumn = ( i == nRow ) ? nColumn + 1 : 0;

					for( int j = nStartColumn; j < m_dataGridViewTranslations.Columns.Count; j++ )
					{					
						// An mszColumn of SHOW_ALL searches every column; otherwise only the
						// column whose Name matches it, ignoring case, is searched.
						if( String.Compare( e.mszColumn, "SHOW_ALL", true ) == 0 
							|| String.Compare( e.mszColumn, m_dataGridViewTranslations.Columns[ j ].Name, true ) == 0 )
						{	
							string szCell = m_dataGridViewTranslations[ j, i ].Value.ToString();
						
							//
							// Check if cell text matches search text
							//
							if( Compare( szCell, e.mszText, e ) )							
							{
								// The match becomes the current cell, and bFound ends the outer
								// loop after this inner break.
								m_dataGridViewTranslations.CurrentCell = m_dataGridViewTranslations[ j, i ];

								bFound = true;

								break;
							}
						}
					}				
				}
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "SearchForwards ", ex );
			
			}
		}

		///---------------------------------------------------------------------
		/// public void SearchBackwards( BrariVel.LanguageEvent.FindEventArgs e )
		///
		/// This function performs a backward search thru the translations contained
		/// in m_dataGridViewTranslations
		///---------------------------------------------------------------------
		public void SearchBackwards( BrariVel.LanguageEvent.FindEventArgs e )
		{
			try
			{
				int nRow    = m_dataGridViewTranslations.CurrentCell.RowIndex;
				int nColumn = m_dataGridViewTranslations.CurrentCell.ColumnIndex;
				bool bFound = false;

				for( int i = nRow; i >= 0; i-- )
				{			
					if( bFound == true )
						break;

					// Mirror of the forward walk: on the current row it starts one column to the
					// left, on other rows at the last column. When the current column is 0 the
					// start is -1 and that row is skipped, so from (2,0) the next cell checked is
					// row 1, last column.
					int nStartColumn = ( i == nRow ) ? nColumn - 1 : m_dataGridViewTranslations.Columns.Count - 1;

					for( int j = nStartColumn; j >= 0; j-- )
					{					
						if( String.Compare( e.mszColumn, "SHOW_ALL", true ) == 0 
							|| String.Compare( e.mszColumn, m_dataGridViewTranslations.Columns[ j ].Name, true ) == 0 )
						{	
							string szCell = m_dataGridViewTranslations[ j, i ].Value.ToString();
						
							//
							// Check if cell text matches search text
							//
							if( Compare( szCell, e.mszText, e ) )							
							{
								m_dataGridViewTranslations.CurrentCell = m_dataGridViewTranslations[ j, i ];

								bFound = true;

								break;
							}
						}
					}				
				}
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "SearchBackwards", ex );
			
			}
		}		

		///---------------------------------------------------------------------
		/// public bool Compare( string szCell, string szText, 
		///		BrariVel.LanguageEvent.FindEventArgs e )
		///
		/// This function compares strings based upon the settings in e
		///---------------------------------------------------------------------
		public bool Compare( string szCell, string szText, 
			BrariVel.LanguageEvent.FindEventArgs e )
		{
			try
			{
				bool bFound = false;

				// Whole word here means the whole cell equals the text, not a word inside it. For
				// cell Open File and text file, whole word fails, while a case-insensitive
				// substring search finds it at position 5.
				if( e.mbMatchWholeWord )
				{
					if( ! e.mbMatchCase )					
					{
						// The whole-cell branches compare with the current culture, while the
						// substring branches below compare ordinally.
						bFound = ( String.Compare( szCell, szText, true ) == 0 );						
					}
					else
					{
						bFound = ( String.Compare( szCell, szText, false ) == 0 );						
					}
				}
				else
				{
					if( ! e.mbMatchCase )
					{
						bFound = ( szCell.IndexOf( szText, StringComparison.OrdinalIgnoreCase ) >= 0 );						
					}
					else
					{
						bFound = ( szCell.IndexOf( szText, StringComparison.Ordinal ) >= 0 );						
					}
				}
				
				return bFound;
			}
			catch( Exception e2 )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "Compare", e2 );
				// A failing comparison counts as no match, so the search moves on to the next
				// cell.
				return false;
			}			
				
		}

		///---------------------------------------------------------------------
		/// private void OnFindFormClose( object po, EventArgs e )
		///
		/// This function handles when the find form is closed.
		///---------------------------------------------------------------------
		private void OnFindFormClose( object po, EventArgs e )
		{
			try
			{
				m_bFindFormOn = false;
			}
			catch( Exception e2 )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnFindFormClose", e2 );
			}
		}
		
		///---------------------------------------------------------------------
		/// private void OnFindMenu( object sender, System.EventArgs e )
		///
		/// This function fires when the user clicks on find menu.
		///---------------------------------------------------------------------
		private void OnFindMenu( object sender, System.EventArgs e )
		{
			try
			{
				// The flag stops a second find form from opening; OnFindFormClose clears it
				// through the close event set below.
				if( ! m_bFindFormOn )
				{					
					m_bFindFormOn = true;
				
					BrariVel.FindForm.FindForm findForm = new BrariVel.FindForm.FindForm();
				
					// Assign delegate methods to delegate.
					findForm.SetFindEvent( new BrariVel.LanguageEvent.FindEventHandler( OnFind ) );
					findForm.SetCloseEvent( new BrariVel.LanguageEvent.CloseEventHandler( OnFindFormClose ) );
		
					// Shown modeless so the grid stays usable while the find form is open.
					findForm.Show();
				}
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnFindMenu", ex );
			}
		}


		///---------------------------------------------------------------------
		/// private void OnKeyDownHandler(object sender, System.Windows.Forms.KeyEventArgs e)
		///
		/// This function fires when the user uses the keyboard.
		///---------------------------------------------------------------------
		private void OnKeyDownHandler(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			try
			{
				//
				// Process the keyboard input if the control key is down
				//
				if( e.Control )
				{
					// F2 key shows help
					if( e.KeyCode == Keys.F2 )
					{												
						// The form's Tag string goes to the help launcher, and Ctrl+F3 shows the
						// same Tag text.
						CALVERENCommon.Utilities.Utilities.LaunchHelp( this.Tag.ToString() );

						// Marking the key handled stops it from going on to the focused control.
						e.Handled = true;
					}
					else if( e.KeyCode == Keys.F3 )
					{
						//
						// F3 key shows the form description
						//
						DialogResult result = MessageBox.Show( this.Tag.ToString(),
							CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName( "FormDescription", "Form description" ),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);

						e.Handled = true;
					}
				}
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnKeyDownHandler", ex );
			}
		}

		///---------------------------------------------------------------------
		/// private void OnNewLanguageMenu( object sender, System.EventArgs e )
		///
		/// This function handles new language menu item
		///---------------------------------------------------------------------
		private void OnNewLanguageMenu( object sender, System.EventArgs e )
		{
			try
			{
				BrariVel.NewLanguageForm.NewLanguageForm dlg = new BrariVel.NewLanguageForm.NewLanguageForm();

				// m_EventProcessing fits the dialog's CreateDataTableEventHandler, which gives the
				// dialog a way to reload this form's grid.
				dlg.SetCreateDataTableThreadEvent( new BrariVel.LanguageEvent.CreateDataTableEventHandler( m_EventProcessing ) );

				// Show the form to create a new language
				dlg.ShowDialog( this );
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnNewLanguageMenu", ex );
			}		
		}

		///-------------------------------------------------------------------
		/// private void DataGridViewCellDoubleClick Event Handler
		/// ( object sender, DataGridViewCellEventArgs e )
		///
		/// Handles double-clicking an item
		///-------------------------------------------------------------------
		private void DataGridViewCellDoubleClickEventHandler( object sender, DataGridViewCellEventArgs e )
		{
			try
			{
				// Make sure the cell is valid
				int iRow = e.RowIndex;
				int iColumn = e.ColumnIndex;

				// Header clicks report index -1, so only real cells open the editor.
				if( iRow < 0 || iColumn < 0 )
					return;

				m_dataGridViewTranslations.EndEdit();	// an in-grid edit left open would write its text over the editor's
				string szCellText = m_dataGridViewTranslations.Rows[ iRow ].Cells[ iColumn ].Value.ToString();

				BrariVel.CellEditorForm.CellEditorForm dlg = new BrariVel.CellEditorForm.CellEditorForm();
				dlg.CellText = szCellText;
			
				DialogResult result = dlg.ShowDialog();

				if( result == DialogResult.OK )
				{
					// Written only on OK; the value goes into the bound DataTable and reaches disk
					// at the next Save.
					m_dataGridViewTranslations.Rows[ iRow ].Cells[ iColumn ].Value = dlg.CellText;
				}
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "DataGridViewCellDoubleClickEventHandler", ex );			
			}
		}		

		///-------------------------------------------------------------------
		/// private void OnCellEditMenu( object sender, System.EventArgs e )
		///
		/// displays a dialog box for editing the current cell's content
		///-------------------------------------------------------------------
		private void OnCellEditMenu( object sender, System.EventArgs e )
		{
			try
			{
				// Uses the current cell, so the Edit button edits the same way as a double-click.
				int iRow	= m_dataGridViewTranslations.CurrentCell.RowIndex;
				int iColumn = m_dataGridViewTranslations.CurrentCell.ColumnIndex;

				if( iRow < 0 || iColumn < 0 )
					return;
				
				m_dataGridViewTranslations.EndEdit();	// an in-grid edit left open would write its text over the editor's
				string szCellText = m_dataGridViewTranslations.Rows[ iRow ].Cells[ iColumn ].Value.ToString();

				BrariVel.CellEditorForm.CellEditorForm dlg = new BrariVel.CellEditorForm.CellEditorForm();
				dlg.CellText = szCellText;
			
				DialogResult result = dlg.ShowDialog();

				if( result == DialogResult.OK )
				{
					m_dataGridViewTranslations.Rows[ iRow ].Cells[ iColumn ].Value = dlg.CellText;
				}
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "OnCellEditMenu", ex );			
			}		
		}		

		// Raised after the translations have been saved
		private event BrariVel.LanguageEvent.CallbackEventHandler OnCallback;

		///---------------------------------------------------------------------
		/// protected override void Dispose( bool disposing )
		///
		/// Clean up any resources being used.
		///---------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the designer components; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		///---------------------------------------------------------------------
		/// private void InitializeComponent()
		///
		/// Required method for Designer support
		///---------------------------------------------------------------------
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( LanguageForm ) );
			this.m_dataGridViewTranslations = new System.Windows.Forms.DataGridView();
			this.m_SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.m_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_toolStripDropDownLanguage = new System.Windows.Forms.ToolStripSplitButton();
			this.m_toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_toolStripLabelLevel1Filter = new System.Windows.Forms.ToolStripLabel();
			this.m_toolStripLanguage = new System.Windows.Forms.ToolStripComboBox();
			this.m_toolStripLabelLevel2Filter = new System.Windows.Forms.ToolStripLabel();
			this.m_toolStripLevel2Filter = new System.Windows.Forms.ToolStripComboBox();
			this.m_toolStrip = new System.Windows.Forms.ToolStrip();
			this.m_toolStripSplitButtonFile = new System.Windows.Forms.ToolStripSplitButton();
			this.m_toolStripMenuItemNewLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.m_toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripButtonApply = new System.Windows.Forms.ToolStripButton();
			this.m_toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
			this.m_toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.m_toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
			( ( System.ComponentModel.ISupportInitialize )( this.m_dataGridViewTranslations ) ).BeginInit();
			this.m_toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_dataGridViewTranslations
			// 
			this.m_dataGridViewTranslations.AllowUserToAddRows = false;
			this.m_dataGridViewTranslations.AllowUserToDeleteRows = false;
			this.m_dataGridViewTranslations.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
				| System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.m_dataGridViewTranslations.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.m_dataGridViewTranslations.BackgroundColor = System.Drawing.Color.GhostWhite;
			this.m_dataGridViewTranslations.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_dataGridViewTranslations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGridViewTranslations.Location = new System.Drawing.Point( 7, 32 );
			this.m_dataGridViewTranslations.MultiSelect = false;
			this.m_dataGridViewTranslations.Name = "m_dataGridViewTranslations";
			this.m_dataGridViewTranslations.Size = new System.Drawing.Size( 823, 376 );
			this.m_dataGridViewTranslations.TabIndex = 0;
			this.m_dataGridViewTranslations.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler( this.DataGridViewCellDoubleClickEventHandler );
			// 
			// m_SaveFileDialog
			// 
			this.m_SaveFileDialog.Filter = "Excel files (*.xls)|*.xls";
			this.m_SaveFileDialog.Title = "Export spreadsheet";
			// 
			// m_OpenFileDialog
			// 
			this.m_OpenFileDialog.Filter = "Excel files (*.xls)|*.xls";
			this.m_OpenFileDialog.Title = "Import spreadsheet";
			// 
			// m_toolStripSeparator1
			// 
			this.m_toolStripSeparator1.Name = "m_toolStripSeparator1";
			this.m_toolStripSeparator1.Size = new System.Drawing.Size( 6, 25 );
			// 
			// m_toolStripDropDownLanguage
			// 
			this.m_toolStripDropDownLanguage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripDropDownLanguage.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.m_toolStripDropDownLanguage.Name = "m_toolStripDropDownLanguage";
			this.m_toolStripDropDownLanguage.Size = new System.Drawing.Size( 75, 22 );
			this.m_toolStripDropDownLanguage.Text = "Language";
			this.m_toolStripDropDownLanguage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// m_toolStripSeparator2
			// 
			this.m_toolStripSeparator2.Name = "m_toolStripSeparator2";
			this.m_toolStripSeparator2.Size = new System.Drawing.Size( 6, 25 );
			// 
			// m_toolStripLabelLevel1Filter
			// 
			this.m_toolStripLabelLevel1Filter.ForeColor = System.Drawing.Color.CadetBlue;
			this.m_toolStripLabelLevel1Filter.Name = "m_toolStripLabelLevel1Filter";
			this.m_toolStripLabelLevel1Filter.Size = new System.Drawing.Size( 33, 22 );
			this.m_toolStripLabelLevel1Filter.Text = "Filter";
			// 
			// m_toolStripLanguage
			// 
			this.m_toolStripLanguage.Name = "m_toolStripLanguage";
			this.m_toolStripLanguage.Size = new System.Drawing.Size( 180, 25 );
			this.m_toolStripLanguage.SelectedIndexChanged += new System.EventHandler( this.m_toolStripLanguage_OnSelectedIndexChanged );
			// 
			// m_toolStripLabelLevel2Filter
			// 
			this.m_toolStripLabelLevel2Filter.ForeColor = System.Drawing.Color.CadetBlue;
			this.m_toolStripLabelLevel2Filter.Name = "m_toolStripLabelLevel2Filter";
			this.m_toolStripLabelLevel2Filter.Size = new System.Drawing.Size( 10, 22 );
			this.m_toolStripLabelLevel2Filter.Text = ".";
			// 
			// m_toolStripLevel2Filter
			// 
			this.m_toolStripLevel2Filter.Name = "m_toolStripLevel2Filter";
			this.m_toolStripLevel2Filter.Size = new System.Drawing.Size( 180, 25 );
			this.m_toolStripLevel2Filter.SelectedIndexChanged += new System.EventHandler( this.m_toolStripLevel2Filter_OnSelectedIndexChanged );
			// 
			// m_toolStrip
			// 
			this.m_toolStrip.BackColor = System.Drawing.Color.Honeydew;
			this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_toolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
				this.m_toolStripSplitButtonFile,
				this.m_toolStripSeparator1,
				this.m_toolStripDropDownLanguage,
				this.m_toolStripSeparator2,
				this.m_toolStripLabelLevel1Filter,
				this.m_toolStripLanguage,
				this.m_toolStripLabelLevel2Filter,
				this.m_toolStripLevel2Filter,
				this.m_toolStripButtonApply,
				this.m_toolStripSeparator4,
				this.m_toolStripButtonFind,
				this.m_toolStripSeparator6,
				this.m_toolStripButtonEdit} );
			this.m_toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.m_toolStrip.Location = new System.Drawing.Point( 0, 0 );
			this.m_toolStrip.Name = "m_toolStrip";
			this.m_toolStrip.Size = new System.Drawing.Size( 837, 25 );
			this.m_toolStrip.TabIndex = 5;
			this.m_toolStrip.MouseEnter += new System.EventHandler( this.ChangeFocusTo_m_toolStrip );
			// 
			// m_toolStripSplitButtonFile
			// 
			this.m_toolStripSplitButtonFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripSplitButtonFile.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
				this.m_toolStripMenuItemNewLanguage,
				this.m_toolStripSeparator5,
				this.m_toolStripMenuItemImport,
				this.m_toolStripMenuItemExport,
				this.m_toolStripSeparator3,
				this.m_toolStripMenuItemSave,
				this.m_toolStripMenuItemExit} );
			this.m_toolStripSplitButtonFile.Image = ( ( System.Drawing.Image )( resources.GetObject( "m_toolStripSplitButtonFile.Image" ) ) );
			this.m_toolStripSplitButtonFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripSplitButtonFile.Name = "m_toolStripSplitButtonFile";
			this.m_toolStripSplitButtonFile.Size = new System.Drawing.Size( 41, 22 );
			this.m_toolStripSplitButtonFile.Text = "File";
			this.m_toolStripSplitButtonFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// m_toolStripMenuItemNewLanguage
			// 
			this.m_toolStripMenuItemNewLanguage.Name = "m_toolStripMenuItemNewLanguage";
			this.m_toolStripMenuItemNewLanguage.Size = new System.Drawing.Size( 110, 22 );
			this.m_toolStripMenuItemNewLanguage.Text = "New";
			this.m_toolStripMenuItemNewLanguage.Click += new System.EventHandler( this.OnNewLanguageMenu );
			// 
			// m_toolStripSeparator5
			// 
			this.m_toolStripSeparator5.Name = "m_toolStripSeparator5";
			this.m_toolStripSeparator5.Size = new System.Drawing.Size( 107, 6 );
			// 
			// m_toolStripMenuItemImport
			// 
			this.m_toolStripMenuItemImport.Image = BrariVel.Properties.Resources.Import;
			this.m_toolStripMenuItemImport.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.m_toolStripMenuItemImport.Name = "m_toolStripMenuItemImport";
			this.m_toolStripMenuItemImport.Size = new System.Drawing.Size( 110, 22 );
			this.m_toolStripMenuItemImport.Text = "Import";
			this.m_toolStripMenuItemImport.Click += new System.EventHandler( this.ImportSpreadsheetOnClick );
			// 
			// m_toolStripMenuItemExport
			// 
			this.m_toolStripMenuItemExport.Image = BrariVel.Properties.Resources.Export;
			this.m_toolStripMenuItemExport.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.m_toolStripMenuItemExport.Name = "m_toolStripMenuItemExport";
			this.m_toolStripMenuItemExport.Size = new System.Drawing.Size( 110, 22 );
			this.m_toolStripMenuItemExport.Text = "Export";
			this.m_toolStripMenuItemExport.Click += new System.EventHandler( this.ExportSpreadsheetOnClick );
			// 
			// m_toolStripSeparator3
			// 
			this.m_toolStripSeparator3.Name = "m_toolStripSeparator3";
			this.m_toolStripSeparator3.Size = new System.Drawing.Size( 107, 6 );
			// 
			// m_toolStripMenuItemSave
			// 
			this.m_toolStripMenuItemSave.Image = BrariVel.Properties.Resources.Save;
			this.m_toolStripMenuItemSave.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.m_toolStripMenuItemSave.Name = "m_toolStripMenuItemSave";
			this.m_toolStripMenuItemSave.Size = new System.Drawing.Size( 110, 22 );
			this.m_toolStripMenuItemSave.Text = "Save";
			this.m_toolStripMenuItemSave.Click += new System.EventHandler( this.SaveMenuOnClick );
			// 
			// m_toolStripMenuItemExit
			// 
			this.m_toolStripMenuItemExit.Name = "m_toolStripMenuItemExit";
			this.m_toolStripMenuItemExit.Size = new System.Drawing.Size( 110, 22 );
			this.m_toolStripMenuItemExit.Text = "Exit";
			this.m_toolStripMenuItemExit.Click += new System.EventHandler( this.ExitOnClick );
			// 
			// m_toolStripButtonApply
			// 
			this.m_toolStripButtonApply.ForeColor = System.Drawing.Color.Black;
			this.m_toolStripButtonApply.Image = ( ( System.Drawing.Image )( resources.GetObject( "m_toolStripButtonApply.Image" ) ) );
			this.m_toolStripButtonApply.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.m_toolStripButtonApply.Name = "m_toolStripButtonApply";
			this.m_toolStripButtonApply.Size = new System.Drawing.Size( 58, 22 );
			this.m_toolStripButtonApply.Text = "Apply";
			this.m_toolStripButtonApply.ToolTipText = "Apply filter";
			this.m_toolStripButtonApply.Click += new System.EventHandler( this.OnWindowsMessage );
			// 
			// m_toolStripSeparator4
			// 
			this.m_toolStripSeparator4.Name = "m_toolStripSeparator4";
			this.m_toolStripSeparator4.Size = new System.Drawing.Size( 6, 25 );
			// 
			// m_toolStripButtonFind
			// 
			this.m_toolStripButtonFind.Image = ( ( System.Drawing.Image )( resources.GetObject( "m_toolStripButtonFind.Image" ) ) );
			this.m_toolStripButtonFind.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.m_toolStripButtonFind.Name = "m_toolStripButtonFind";
			this.m_toolStripButtonFind.Size = new System.Drawing.Size( 50, 22 );
			this.m_toolStripButtonFind.Text = "Find";
			this.m_toolStripButtonFind.Click += new System.EventHandler( this.OnFindMenu );
			// 
			// m_toolStripSeparator6
			// 
			this.m_toolStripSeparator6.Name = "m_toolStripSeparator6";
			this.m_toolStripSeparator6.Size = new System.Drawing.Size( 6, 25 );
			// 
			// m_toolStripButtonEdit
			// 
			this.m_toolStripButtonEdit.Image = ( ( System.Drawing.Image )( resources.GetObject( "m_toolStripButtonEdit.Image" ) ) );
			this.m_toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.m_toolStripButtonEdit.Name = "m_toolStripButtonEdit";
			this.m_toolStripButtonEdit.Size = new System.Drawing.Size( 47, 22 );
			this.m_toolStripButtonEdit.Text = "Edit";
			this.m_toolStripButtonEdit.Click += new System.EventHandler( this.OnCellEditMenu );
			// 
			// LanguageForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.MintCream;
			this.ClientSize = new System.Drawing.Size( 837, 415 );
			this.Controls.Add( this.m_toolStrip );
			this.Controls.Add( this.m_dataGridViewTranslations );
			this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.KeyPreview = true;
			this.Name = "LanguageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "Maintains the translations of the language file.";
			this.Text = "TranslatorMaintenance";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OnFormClosing );
			this.Load += new System.EventHandler( this.OnLoad );
			this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnKeyDownHandler );
			this.MouseEnter += new System.EventHandler( this.ChangeFocusTo_m_dataGridViewTranslations );
			( ( System.ComponentModel.ISupportInitialize )( this.m_dataGridViewTranslations ) ).EndInit();
			this.m_toolStrip.ResumeLayout( false );
			this.m_toolStrip.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		/// <summary>
		/// Parameterless signatures matching the two finished callbacks, so the constructor can
		/// wrap them in the public delegate fields.
		/// </summary>
		public delegate void CreateDataTableThreadFinished();
		public delegate void CreateLevel2FilterThreadFinished();
	}
}
