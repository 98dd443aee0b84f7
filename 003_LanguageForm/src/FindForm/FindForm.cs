/*
 * Always-on-top find box that does no searching itself. Each button click packs the search text,
 * chosen column, direction and match options into a FindEventArgs and passes it to every handler
 * added with SetFindEvent. Closing the box by any route raises the handlers added with
 * SetCloseEvent. The column list is filled once in the constructor, so languages added later do
 * not appear until a new form is made.
 */
using System;
using System.Windows.Forms;

namespace BrariVel.FindForm
{
	///-------------------------------------------------------------------------
	/// public class FindForm
	///
	/// Modeless find box of the translation editor: it raises the find event
	/// with what to look for, in which column and which way, and the close event
	/// when it closes
	///-------------------------------------------------------------------------
	public class FindForm: System.Windows.Forms.Form
	{
		/// <summary>
		/// Multicast: each SetFindEvent call adds another handler, so subscribing twice makes each
		/// search run twice.
		/// </summary>
		private BrariVel.LanguageEvent.FindEventHandler m_FindEvent;
		private BrariVel.LanguageEvent.CloseEventHandler m_CloseEvent;

		private System.Windows.Forms.Label m_labelFind;
		private System.Windows.Forms.TextBox m_textBoxFind;
		private System.Windows.Forms.Label m_labelColumn;
		private System.Windows.Forms.ComboBox m_comboBoxColumn;
		private System.Windows.Forms.CheckBox m_checkBoxMatchCase;
		private System.Windows.Forms.CheckBox m_checkBoxMatchWholeWord;
		private System.Windows.Forms.Button m_buttonFindPrevious;
		private System.Windows.Forms.Button m_buttonFindNext;
		private System.Windows.Forms.Button m_buttonClose;

		public FindForm()
		{
			try
			{
				InitializeComponent();

				// The columns of the translation table: SHOW_ALL for all of them, then
				// the level and tag columns and one for each language.
				m_comboBoxColumn.Items.Add( "SHOW_ALL" );
				m_comboBoxColumn.Items.Add( CALVERENCommon.LanguageData.LanguageData.szLevel1Column );
				m_comboBoxColumn.Items.Add( CALVERENCommon.LanguageData.LanguageData.szLevel2Column );
				m_comboBoxColumn.Items.Add( CALVERENCommon.LanguageData.LanguageData.szTagColumn );
				for( int i = 0; i < CALVERENCommon.LanguageData.LanguageData.Instance.LanguageCount; i++ )
					m_comboBoxColumn.Items.Add( CALVERENCommon.LanguageData.LanguageData.Instance.LanguageAtIndex( i ) );
				// Index 0 is SHOW_ALL, so a new form searches every column until the user picks
				// one.
				m_comboBoxColumn.SelectedIndex = 0;
			}
			catch( Exception e )
			{
				// A failure here is logged and the form still opens, with whatever columns were
				// added before it.
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "FindForm::FindForm", e );
			}
		}

		public void SetFindEvent( BrariVel.LanguageEvent.FindEventHandler findEvent )
		{
			m_FindEvent += findEvent;
		}

		public void SetCloseEvent( BrariVel.LanguageEvent.CloseEventHandler closeEvent )
		{
			m_CloseEvent += closeEvent;
		}

		///---------------------------------------------------------------------
		/// private void OnFindClick( object sender, EventArgs e )
		///
		/// Find next (forwards) and Find previous (backwards)
		///---------------------------------------------------------------------
		private void OnFindClick( object sender, EventArgs e )
		{
			try
			{
				BrariVel.LanguageEvent.FindEventArgs findEventArgs = new BrariVel.LanguageEvent.FindEventArgs();
				// Any sender but Find previous counts as forwards. This includes Enter, since Find
				// next is the AcceptButton.
				findEventArgs.mbForwards       = ( sender != m_buttonFindPrevious );
				// The column is passed by its shown text, e.g. SHOW_ALL or a language name, not by
				// index.
				findEventArgs.mszColumn        = m_comboBoxColumn.Text;
				findEventArgs.mszText          = m_textBoxFind.Text;
				findEventArgs.mbMatchWholeWord = m_checkBoxMatchWholeWord.Checked;
				findEventArgs.mbMatchCase      = m_checkBoxMatchCase.Checked;

				// With no handler added, a click does nothing.
				if( m_FindEvent != null )
					m_FindEvent( this, findEventArgs );
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "FindForm::OnFindClick", ex );
			}
		}

		private void OnCloseClick( object sender, EventArgs e )
		{
			Close();
		}

		/// <summary>
		/// Runs for every close: the Close button, Escape (the CancelButton) or the title bar.
		/// </summary>
		private void OnFormClosed( object sender, FormClosedEventArgs e )
		{
			try
			{
				if( m_CloseEvent != null )
					m_CloseEvent( this, EventArgs.Empty );
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "FindForm::OnFormClosed", ex );
			}
		}

		private void InitializeComponent()
		{
			this.m_labelFind = new System.Windows.Forms.Label();
			this.m_textBoxFind = new System.Windows.Forms.TextBox();
			this.m_labelColumn = new System.Windows.Forms.Label();
			this.m_comboBoxColumn = new System.Windows.Forms.ComboBox();
			this.m_checkBoxMatchCase = new System.Windows.Forms.CheckBox();
			this.m_checkBoxMatchWholeWord = new System.Windows.Forms.CheckBox();
			this.m_buttonFindPrevious = new System.Windows.Forms.Button();
			this.m_buttonFindNext = new System.Windows.Forms.Button();
			this.m_buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_labelFind
			// 
			this.m_labelFind.AutoSize = true;
			this.m_labelFind.Location = new System.Drawing.Point( 12, 15 );
			this.m_labelFind.Name = "m_labelFind";
			this.m_labelFind.Text = "Find what:";
			// 
			// m_textBoxFind
			// 
			this.m_textBoxFind.Location = new System.Drawing.Point( 88, 12 );
			this.m_textBoxFind.Name = "m_textBoxFind";
			this.m_textBoxFind.Size = new System.Drawing.Size( 260, 20 );
			this.m_textBoxFind.TabIndex = 0;
			// 
			// m_labelColumn
			// 
			this.m_labelColumn.AutoSize = true;
			this.m_labelColumn.Location = new System.Drawing.Point( 12, 44 );
			this.m_labelColumn.Name = "m_labelColumn";
			this.m_labelColumn.Text = "Look in:";
			// 
			// m_comboBoxColumn
			// 
			this.m_comboBoxColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxColumn.Location = new System.Drawing.Point( 88, 41 );
			this.m_comboBoxColumn.Name = "m_comboBoxColumn";
			this.m_comboBoxColumn.Size = new System.Drawing.Size( 260, 21 );
			this.m_comboBoxColumn.TabIndex = 1;
			// 
			// m_checkBoxMatchCase
			// 
			this.m_checkBoxMatchCase.Location = new System.Drawing.Point( 88, 70 );
			this.m_checkBoxMatchCase.Name = "m_checkBoxMatchCase";
			this.m_checkBoxMatchCase.AutoSize = true;
			this.m_checkBoxMatchCase.TabIndex = 2;
			this.m_checkBoxMatchCase.Text = "Match case";
			// 
			// m_checkBoxMatchWholeWord
			// 
			this.m_checkBoxMatchWholeWord.Location = new System.Drawing.Point( 218, 70 );
			this.m_checkBoxMatchWholeWord.Name = "m_checkBoxMatchWholeWord";
			this.m_checkBoxMatchWholeWord.AutoSize = true;
			this.m_checkBoxMatchWholeWord.TabIndex = 3;
			this.m_checkBoxMatchWholeWord.Text = "Match whole cell";
			// 
			// m_buttonFindPrevious
			// 
			this.m_buttonFindPrevious.Location = new System.Drawing.Point( 88, 98 );
			this.m_buttonFindPrevious.Name = "m_buttonFindPrevious";
			this.m_buttonFindPrevious.Size = new System.Drawing.Size( 100, 23 );
			this.m_buttonFindPrevious.TabIndex = 4;
			this.m_buttonFindPrevious.Text = "Find previous";
			this.m_buttonFindPrevious.Click += new System.EventHandler( this.OnFindClick );
			// 
			// m_buttonFindNext
			// 
			this.m_buttonFindNext.Location = new System.Drawing.Point( 193, 98 );
			this.m_buttonFindNext.Name = "m_buttonFindNext";
			this.m_buttonFindNext.Size = new System.Drawing.Size( 80, 23 );
			this.m_buttonFindNext.TabIndex = 5;
			this.m_buttonFindNext.Text = "Find next";
			this.m_buttonFindNext.Click += new System.EventHandler( this.OnFindClick );
			// 
			// m_buttonClose
			// 
			this.m_buttonClose.Location = new System.Drawing.Point( 278, 98 );
			this.m_buttonClose.Name = "m_buttonClose";
			this.m_buttonClose.Size = new System.Drawing.Size( 70, 23 );
			this.m_buttonClose.TabIndex = 6;
			this.m_buttonClose.Text = "Close";
			this.m_buttonClose.Click += new System.EventHandler( this.OnCloseClick );
			// 
			// FindForm
			// 
			this.AcceptButton = this.m_buttonFindNext;
			this.CancelButton = this.m_buttonClose;
			this.ClientSize = new System.Drawing.Size( 360, 133 );
			this.Controls.Add( this.m_labelFind );
			this.Controls.Add( this.m_textBoxFind );
			this.Controls.Add( this.m_labelColumn );
			this.Controls.Add( this.m_comboBoxColumn );
			this.Controls.Add( this.m_checkBoxMatchCase );
			this.Controls.Add( this.m_checkBoxMatchWholeWord );
			this.Controls.Add( this.m_buttonFindPrevious );
			this.Controls.Add( this.m_buttonFindNext );
			this.Controls.Add( this.m_buttonClose );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FindForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Find";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.OnFormClosed );
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
